/*
 * Lets the user edit the print settings of every report, plus the general footer, without touching
 * the project until OK. The constructor copies each entry of the project's Relazioni into _copie,
 * lists the copies by Tipo and selects the first one. The list selection decides which copy the
 * property grid edits. OK copies each copy back onto the project entry at the same index and
 * stores the footer text. Cancel writes nothing back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using melriTor.Core.Progetto;

namespace melriTor.App.Dialoghi;

/// <summary>
/// Impostazioni di stampa di tutte le relazioni e piè di pagina generale. Si lavora su copie:
/// OK le riporta nel progetto, Annulla lo lascia com'era.
/// </summary>
public partial class FrmImpostazioniStampa : Form
{
    private readonly ProgettoKip _progetto;
    private readonly ImpostazioniRelazione[] _copie;

    public FrmImpostazioniStampa(ProgettoKip progetto)
    {
        InitializeComponent();
        _progetto = progetto;
        // Copies keep the order of Relazioni, so index i in _copie, in the list box and in
        // btnOk_Click all refer to the same report.
        _copie = progetto.Relazioni.Select(r => Copia(r, new ImpostazioniRelazione())).ToArray();
        lstRelazioni.Items.AddRange(_copie.Select(c => (object)c.Tipo).ToArray());
        txtPiePagina.Text = progetto.PiePaginaGenerale;
        if (lstRelazioni.Items.Count > 0) lstRelazioni.SelectedIndex = 0;
    }

    /// <summary>
    /// Assigns every public property of da to a, one at a time by reflection, and returns a so the
    /// call can be used inline.
    /// </summary>
    private static ImpostazioniRelazione Copia(ImpostazioniRelazione da, ImpostazioniRelazione a)
    {
        foreach (var p in typeof(ImpostazioniRelazione).GetProperties())
            p.SetValue(a, p.GetValue(da));
        return a;
    }

    /// <summary>
    /// SelectedIndex is -1 when nothing is selected, which clears the grid instead of indexing
    /// _copie.
    /// </summary>
    private void lstRelazioni_SelectedIndexChanged(object sender, EventArgs e) =>
        pgImpostazioni.SelectedObject = lstRelazioni.SelectedIndex < 0 ? null : _copie[lstRelazioni.SelectedIndex];

    private void btnOk_Click(object sender, EventArgs e)
    {
        // Writes back by position, so Relazioni must still have the same entries in the same order
        // as when the dialog opened.
        for (int i = 0; i < _copie.Length; i++)
            Copia(_copie[i], _progetto.Relazioni[i]);
        _progetto.PiePaginaGenerale = txtPiePagina.Text;
    }
}
