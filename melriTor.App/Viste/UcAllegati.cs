using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melriTor.App.Servizi;
using melriTor.Core.Progetto;

namespace melriTor.App.Viste;

/// <summary>
/// Gestione degli allegati del progetto: file con titolo ed eventuale relazione di riferimento.
/// Accetta il trascino dal sistema operativo.
/// </summary>
public partial class UcAllegati : UserControl, IVista
{
    private StatoApp? _stato;

    public UcAllegati() => InitializeComponent();

    public void Collega(StatoApp stato) => _stato = stato;

    public void Aggiorna()
    {
        if (_stato == null) return;
        lvAllegati.BeginUpdate();
        lvAllegati.Items.Clear();
        foreach (AllegatoProgetto a in _stato.Progetto.Allegati)
        {
            var item = new ListViewItem(a.Nome) { Tag = a };
            item.SubItems.Add(a.Titolo);
            item.SubItems.Add(a.Relazione?.ToString() ?? "");
            item.SubItems.Add(a.Percorso);
            // A missing file is shown in red but stays in the list.
            if (!File.Exists(a.Percorso)) item.ForeColor = Color.Firebrick;
            lvAllegati.Items.Add(item);
        }
        lvAllegati.EndUpdate();
    }

    private void AggiungiFile(System.Collections.Generic.IEnumerable<string> files)
    {
        foreach (string f in files)
        {
            // Paths already attached are skipped, ignoring case, so dropping the same file twice
            // adds it once.
            if (_stato!.Progetto.Allegati.Any(a => string.Equals(a.Percorso, f, StringComparison.OrdinalIgnoreCase))) continue;
            _stato.Progetto.Allegati.Add(new AllegatoProgetto
            {
                Nome = Path.GetFileName(f),
                Titolo = Path.GetFileNameWithoutExtension(f),
                Percorso = f
            });
        }
        // The project is marked modified even when every file was a duplicate.
        _stato!.SegnaModificato();
        Aggiorna();
    }

    private void tsbAggiungi_Click(object sender, EventArgs e)
    {
        using var dlg = new OpenFileDialog { Multiselect = true, Filter = "Tutti i file|*.*" };
        if (dlg.ShowDialog(this) == DialogResult.OK) AggiungiFile(dlg.FileNames);
    }

    private void tsbRimuovi_Click(object sender, EventArgs e)
    {
        foreach (ListViewItem item in lvAllegati.SelectedItems)
        {
            // Tag holds the attachment object itself, so removal works by reference.
            if (item.Tag is AllegatoProgetto a) _stato!.Progetto.Allegati.Remove(a);
        }
        _stato!.SegnaModificato();
        Aggiorna();
    }

    private void tsbApri_Click(object sender, EventArgs e)
    {
        if (lvAllegati.SelectedItems.Count != 1 || lvAllegati.SelectedItems[0].Tag is not AllegatoProgetto a) return;
        if (!File.Exists(a.Percorso))
        {
            _stato!.Messaggi.Avviso($"File non trovato: {a.Percorso}");
            return;
        }
        Desktop.Apri(a.Percorso);
    }

    /// <summary>Con un solo allegato selezionato ne vengono mostrate le proprieta' nel property grid.</summary>
    private void lvAllegati_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The grid is cleared when none or several attachments are selected.
        pgAllegato.SelectedObject = lvAllegati.SelectedItems.Count == 1 ? lvAllegati.SelectedItems[0].Tag : null;
    }

    private void pgAllegato_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
        // Aggiorna rebuilds every item and loses the selection, so the edited object is kept first
        // and selected again afterwards.
        var selezionato = pgAllegato.SelectedObject;
        _stato!.SegnaModificato();
        Aggiorna();
        foreach (ListViewItem item in lvAllegati.Items) item.Selected = item.Tag == selezionato;
    }

    private void lvAllegati_DragEnter(object sender, DragEventArgs e)
    {
        // Only file drops set Copy. Any other data leaves the effect at None, so the drop is
        // refused.
        if (e.Data?.GetDataPresent(DataFormats.FileDrop) == true) e.Effect = DragDropEffects.Copy;
    }

    private void lvAllegati_DragDrop(object sender, DragEventArgs e)
    {
        if (e.Data?.GetData(DataFormats.FileDrop) is string[] files) AggiungiFile(files);
    }
}
