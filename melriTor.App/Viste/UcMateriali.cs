/*
 * Shows the material tables from the CDS input document held in the shared state as one grouped
 * list: one group per table, one list row per table row, with the first row of each table in bold.
 * Collega must be called before Aggiorna, which otherwise does nothing. Each Aggiorna clears
 * items, groups and columns and rebuilds them all, so it can be called again whenever the data
 * changes.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using melriTor.App.Servizi;
using melriTor.Core.Cds;

namespace melriTor.App.Viste;

/// <summary>
/// Dettaglio materiali (RM): le tabelle dei materiali lette dalla stampa di input CDS,
/// una per gruppo, con la riga d'intestazione in grassetto.
/// </summary>
public partial class UcMateriali : UserControl, IVista
{
    private StatoApp? _stato;
    private Font? _grassetto;

    public UcMateriali() => InitializeComponent();

    public void Collega(StatoApp stato) => _stato = stato;

    public void Aggiorna()
    {
        if (_stato == null) return;
        lvMateriali.BeginUpdate();
        lvMateriali.Items.Clear();
        lvMateriali.Groups.Clear();
        lvMateriali.Columns.Clear();
        // Tables are the elements whose nome attribute starts with "materiali". With no input
        // document the list stays empty and the notice label is shown.
        var tabelle = _stato.DatiCds.TryGetValue(TipoStampaCds.Input, out XmlDocument? input)
            ? input.SelectNodes("//tabella[starts-with(@nome, 'materiali')]")!.OfType<XmlElement>().ToList()
            : new();
        lblAvviso.Visible = tabelle.Count == 0;
        // The columns are shared by every group, so their count is the widest row across all
        // tables, or 0 when there are none. For example, rows of 3 and 5 cells give 5 columns.
        int colonne = tabelle.SelectMany(t => t.SelectNodes("tr")!.OfType<XmlElement>()).Select(r => r.SelectNodes("td")!.Count).DefaultIfEmpty(0).Max();
        for (int i = 0; i < colonne; i++)
            lvMateriali.Columns.Add("", 110);
        foreach (XmlElement t in tabelle)
        {
            var gruppo = lvMateriali.Groups.Add(t.GetAttribute("nome"), t.GetAttribute("titolo"));
            bool intestazione = true;
            foreach (XmlElement tr in t.SelectNodes("tr")!)
            {
                var celle = tr.SelectNodes("td")!.OfType<XmlElement>().Select(td => td.InnerText).ToArray();
                // The first cell becomes the item text and the others become subitems. A row with
                // no td gets an empty item.
                var item = new ListViewItem(celle.FirstOrDefault() ?? "", gruppo);
                foreach (string c in celle.Skip(1)) item.SubItems.Add(c);
                // The bold font is created on first use and reused for every header row. Dispose
                // releases it.
                if (intestazione) item.Font = _grassetto ??= new Font(lvMateriali.Font, FontStyle.Bold);
                intestazione = false;
                lvMateriali.Items.Add(item);
            }
        }
        lvMateriali.EndUpdate();
    }
}
