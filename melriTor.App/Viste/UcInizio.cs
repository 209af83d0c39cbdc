using System;
using System.Windows.Forms;

namespace melriTor.App.Viste;

/// <summary>
/// Pagina iniziale: le tre azioni da cui parte un lavoro (nuovo progetto, apertura di un .krel, cartella CDS),
/// eseguite dalla finestra principale.
/// </summary>
public partial class UcInizio : UserControl
{
    /// <summary>Azione scelta: "nuovo", "apri" o "cds".</summary>
    public event EventHandler<string>? AzioneRichiesta;

    public UcInizio() => InitializeComponent();

    /// <summary>
    /// Each button only raises the event. The main window carries out the action, so with no
    /// subscriber nothing happens.
    /// </summary>
    private void btnNuovo_Click(object sender, EventArgs e) => AzioneRichiesta?.Invoke(this, "nuovo");
    private void btnApri_Click(object sender, EventArgs e) => AzioneRichiesta?.Invoke(this, "apri");
    private void btnCds_Click(object sender, EventArgs e) => AzioneRichiesta?.Invoke(this, "cds");
}
