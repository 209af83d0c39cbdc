/*
 * Shows the project's general data in a property grid and edits the general report footer, writing
 * both back to the shared state and marking it modified. Collega must run before Aggiorna; until
 * then, refreshes and edits do nothing.
 */
using System;
using System.Windows.Forms;
using melriTor.App.Servizi;

namespace melriTor.App.Viste;

/// <summary>
/// Dati generali del progetto relazionale e piè di pagina generale delle relazioni.
/// </summary>
public partial class UcDatiProgetto : UserControl, IVista
{
    private StatoApp? _stato;

    public UcDatiProgetto() => InitializeComponent();

    public void Collega(StatoApp stato) => _stato = stato;

    public void Aggiorna()
    {
        if (_stato == null) return;
        // Reassigning only when the object changed avoids rebuilding the grid on every refresh.
        if (!ReferenceEquals(pgDati.SelectedObject, _stato.Progetto.Dati)) pgDati.SelectedObject = _stato.Progetto.Dati;
        txtPiePagina.Text = _stato.Progetto.PiePaginaGenerale;
    }

    private void pgDati_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) => _stato?.SegnaModificato();

    private void txtPiePagina_TextChanged(object sender, EventArgs e)
    {
        // Aggiorna setting the text also fires this handler; the equality check keeps a refresh
        // from marking the project modified.
        if (_stato == null || _stato.Progetto.PiePaginaGenerale == txtPiePagina.Text) return;
        _stato.Progetto.PiePaginaGenerale = txtPiePagina.Text;
        _stato.SegnaModificato();
    }
}
