using melriTor.App.Servizi;
using melriTor.Core.Cds;
using melriTor.Core.Modelli;

namespace melriTor.App.Viste;

/// <summary>
/// Vista della procedura frmR102 (punto F): individuazione dell'elemento
/// strutturale.
/// •	sinistra: tipo di elemento, piano (impalcati CDS), fili e numero
///   dell'elemento;
/// •	destra: pianta del piano e PropertyGrid del modello "trave in c.a.".
/// </summary>
public partial class UcR102 : UserControl, IVista
{
    private StatoApp? _stato;
    private readonly clTraveCA _traveCA = new();

    public UcR102()
    {
        InitializeComponent();

        cboTipoElemento.Items.AddRange(["trave in c.a.", "trave in acciaio",
            "trave in legno", "setto o asta in muratura (verifica sisma ortogonale)"]);
        cboTipoElemento.SelectedIndex = 0;   // "trave in c.a."
    }

    public void Collega(StatoApp stato) => _stato = stato;

    public void Aggiorna()
    {
        if (_stato is null) return;
        // Cleared before refilling so repeated calls do not duplicate floors; with no CDS data the
        // list stays empty.
        cboPiano.Items.Clear();
        if (_stato.Cds is not null)
            foreach (FileQuotaDxf f in _stato.Cds.Impalcati) cboPiano.Items.Add(f);
        cboPiano.DisplayMember = nameof(FileQuotaDxf.NomeFile);

        // The same instance is reassigned each time, so values edited in the grid persist.
        pgTrave.SelectedObject = _traveCA;
    }

    // ---------- azioni ----------

    private void btnCerca_Click(object? sender, EventArgs e)
    {
        _stato?.Messaggi.Avviso("Ricerca elemento non ancora portata (frmR102.cerca_elemento).", "", "R102");
    }

    private void cboPiano_SelectedIndexChanged(object? sender, EventArgs e)
    {
        // Drops the previous floor's plan when the floor changes.
        picPianta.Image = null;
    }
}
