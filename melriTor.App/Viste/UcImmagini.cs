/*
 * Shows the project's images in a list and edits the selected one in a property grid. Each row's
 * Tag holds the ImmagineProgetto object itself. Removing, opening and editing act on that object,
 * and every change marks the project modified through StatoApp and rebuilds the list with
 * Aggiorna. Collega must be called before the toolbar is used, since the handlers dereference
 * _stato without a check.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melriTor.App.Servizi;
using melriTor.Core.Progetto;

namespace melriTor.App.Viste;

/// <summary>
/// Immagini del progetto: file con titolo, relazione e capitolo in cui vanno inserite.
/// </summary>
public partial class UcImmagini : UserControl, IVista
{
    private StatoApp? _stato;

    public UcImmagini() => InitializeComponent();

    public void Collega(StatoApp stato) => _stato = stato;

    public void Aggiorna()
    {
        // Before Collega is called there is nothing to show, so the list stays as it is.
        if (_stato == null) return;
        lvImmagini.BeginUpdate();
        lvImmagini.Items.Clear();
        foreach (ImmagineProgetto i in _stato.Progetto.Immagini)
        {
            var item = new ListViewItem(i.Nome) { Tag = i };
            item.SubItems.Add(i.Titolo);
            item.SubItems.Add(i.Relazione?.ToString() ?? "");
            item.SubItems.Add(i.Capitolo);
            item.SubItems.Add(i.Percorso);
            // A row is drawn in red when its file no longer exists at the stored path.
            if (!File.Exists(i.Percorso)) item.ForeColor = Color.Firebrick;
            lvImmagini.Items.Add(item);
        }
        lvImmagini.EndUpdate();
    }

    private void tsbAggiungi_Click(object sender, EventArgs e)
    {
        using var dlg = new OpenFileDialog { Multiselect = true, Filter = "Immagini|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.emf;*.wmf|Tutti i file|*.*" };
        if (dlg.ShowDialog(this) != DialogResult.OK) return;
        // Paths already in the project are skipped, compared without case, so choosing the same
        // file again does not add it twice.
        foreach (string f in dlg.FileNames.Where(f => !_stato!.Progetto.Immagini.Any(i => string.Equals(i.Percorso, f, StringComparison.OrdinalIgnoreCase))))
        {
            _stato!.Progetto.Immagini.Add(new ImmagineProgetto
            {
                Nome = Path.GetFileName(f),
                Titolo = Path.GetFileNameWithoutExtension(f),
                Percorso = f,
                Cartella = Path.GetDirectoryName(f) ?? ""
            });
        }
        // The project is marked modified even when every chosen file was already present.
        _stato!.SegnaModificato();
        Aggiorna();
    }

    private void tsbRimuovi_Click(object sender, EventArgs e)
    {
        foreach (ListViewItem item in lvImmagini.SelectedItems)
        {
            // Removal uses the object reference from the Tag, not the row index, so it does not
            // depend on the list order.
            if (item.Tag is ImmagineProgetto i) _stato!.Progetto.Immagini.Remove(i);
        }
        _stato!.SegnaModificato();
        Aggiorna();
    }

    private void tsbApri_Click(object sender, EventArgs e)
    {
        // Works only when exactly one row is selected.
        if (lvImmagini.SelectedItems.Count != 1 || lvImmagini.SelectedItems[0].Tag is not ImmagineProgetto i) return;
        if (!File.Exists(i.Percorso))
        {
            _stato!.Messaggi.Avviso($"File non trovato: {i.Percorso}");
            return;
        }
        Desktop.Apri(i.Percorso);
    }

    private void lvImmagini_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A multiple selection or an empty selection clears the grid.
        pgImmagine.SelectedObject = lvImmagini.SelectedItems.Count == 1 ? lvImmagini.SelectedItems[0].Tag : null;
    }

    private void pgImmagine_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
        // The edited object is saved before Aggiorna rebuilds every row. Its row is then selected
        // again by reference, so the grid keeps showing it.
        var selezionato = pgImmagine.SelectedObject;
        _stato!.SegnaModificato();
        Aggiorna();
        foreach (ListViewItem item in lvImmagini.Items) item.Selected = item.Tag == selezionato;
    }
}
