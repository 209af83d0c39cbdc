/*
 * Fills two lists from the shared state: the CDS print files (plus unrecognised files, shown
 * greyed) and the DXF floor files. The user ticks which prints to use, and the registered parser
 * is run on each ticked print. Collega must run first, because every handler reads _stato.
 * Aggiorna rebuilds both lists from that state. LeggiDati stores results in DatiCds and then calls
 * Aggiorna, so the status column reflects them.
 */
using melriTor.App.Servizi;
using melriTor.Core.Cds;
using melriTor.Core.Cds.Parser;

namespace melriTor.App.Viste;

/// <summary>File di stampa CDS: elenco stampe, lettura dati dalle stampe spuntate, elenco impalcati DXF.</summary>
public partial class UcFileCds : UserControl, IVista
{
    private StatoApp _stato = null!;
    /// <summary>
    /// True while Aggiorna fills the list, so that setting Checked on new items does not run
    /// lvStampe_ItemChecked, rewrite the exclusion list or mark the project modified.
    /// </summary>
    private bool _caricamento;

    public UcFileCds()
    {
        InitializeComponent();
    }

    public void Collega(StatoApp stato)
    {
        _stato = stato;
    }

    public void Aggiorna()
    {
        // Nothing to show until Collega has supplied the state.
        if (_stato == null)
            return;
        _caricamento = true;
        lvStampe.BeginUpdate();
        lvStampe.Items.Clear();
        lvImpalcati.Items.Clear();

        var cds = _stato.Cds;
        lblCartella.Text = cds == null ? "Nessuna cartella CDS selezionata." : cds.Percorso;

        if (cds != null)
        {
            foreach (FileStampaCds s in cds.Stampe)
            {
                var it = new ListViewItem(s.NomeFile) { Checked = s.Usa, Tag = s };
                it.SubItems.Add(s.Descrizione);
                it.SubItems.Add(s.DataModifica.ToString("dd/MM/yyyy HH:mm"));
                // Integer division rounds down: 1500 bytes shows "1 kB", and anything under 1024
                // bytes shows "0 kB".
                it.SubItems.Add((s.Dimensione / 1024).ToString("N0") + " kB");
                it.SubItems.Add(StatoLettura(s));
                lvStampe.Items.Add(it);
            }
            foreach (string f in cds.StampeNonRiconosciute)
            {
                // These rows get no Tag, so lvStampe_ItemChecked ignores them even if ticked.
                var it = new ListViewItem(Path.GetFileName(f)) { ForeColor = SystemColors.GrayText };
                it.SubItems.Add("non riconosciuto");
                lvStampe.Items.Add(it);
            }
            foreach (FileQuotaDxf d in cds.Impalcati)
            {
                var it = new ListViewItem(d.NomeFile) { Tag = d };
                it.SubItems.Add("impalcato " + d.NumeroPiano);
                lvImpalcati.Items.Add(it);
            }
        }

        lvStampe.EndUpdate();
        _caricamento = false;
    }

    /// <summary>
    /// Checks in order: data already in DatiCds for this type, then whether any parser exists, then
    /// that parser's Implementato flag.
    /// </summary>
    private string StatoLettura(FileStampaCds s)
    {
        // "letto" solo se i dati sono effettivamente disponibili (un tentativo fallito non vale)
        if (_stato.DatiCds.ContainsKey(s.Tipo))
            return "letto";
        IParserStampaCds p = RegistroParser.Per(s.Tipo);
        if (p == null)
            return "solo allegato";
        return p.Implementato ? "da leggere" : "da leggere (parser in porting)";
    }

    private void lvStampe_ItemChecked(object? sender, ItemCheckedEventArgs e)
    {
        if (_caricamento || e.Item.Tag is not FileStampaCds s)
            return;
        s.Usa = e.Item.Checked;
        List<string> esc = _stato.Progetto.StampeEscluse;
        // Removing every case-insensitive match first keeps at most one entry per path; unticking
        // then adds it back once.
        esc.RemoveAll(x => string.Equals(x, s.Percorso, StringComparison.OrdinalIgnoreCase));
        if (!s.Usa)
            esc.Add(s.Percorso);
        _stato.SegnaModificato();
    }

    private void tsbCartella_Click(object? sender, EventArgs e)
    {
        using var dlg = new FolderBrowserDialog
        {
            Description = "Seleziona la cartella del progetto CDS",
            SelectedPath = _stato.Progetto.CartellaCds
        };
        if (dlg.ShowDialog(this) != DialogResult.OK)
            return;
        try
        {
            // An unusable folder surfaces as an exception, which is reported as an error message
            // instead of reaching the UI thread.
            _stato.ImpostaCartellaCds(dlg.SelectedPath);
        }
        catch (Exception ex)
        {
            _stato.Messaggi.Errore("Cartella CDS non valida: " + ex.Message);
        }
    }

    private void tsbRileggi_Click(object? sender, EventArgs e)
    {
        // Rescans by setting the same folder again; does nothing if no folder is loaded.
        if (_stato.Cds != null)
            _stato.ImpostaCartellaCds(_stato.Cds.Percorso);
    }

    private void tsbLeggi_Click(object? sender, EventArgs e)
    {
        LeggiDati();
    }

    private void tsbEsportaTesto_Click(object? sender, EventArgs e)
    {
        if (_stato?.Cds == null)
            return;
        // Each print becomes a .txt file with the same base name in this subfolder. A failure on
        // one print is logged and the loop continues with the rest.
        string dir = Path.Combine(_stato.Cds.Percorso, "melriTor", "_testo_cds");
        Directory.CreateDirectory(dir);
        this.Cursor = Cursors.WaitCursor;
        try
        {
            foreach (FileStampaCds s in _stato.Cds.Stampe)
            {
                try
                {
                    File.WriteAllText(Path.Combine(dir, Path.GetFileNameWithoutExtension(s.NomeFile) + ".txt"),
                        _stato.ConvertitoreRtf.Converti(s.Percorso));
                }
                catch (Exception ex)
                {
                    _stato.Messaggi.Errore("Esportazione testo " + s.NomeFile + ": " + ex.Message, origine: s.NomeFile);
                }
            }
            _stato.Messaggi.Info("Testo delle stampe esportato in " + dir);
            Desktop.Apri(dir);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private void lvImpalcati_SelectedIndexChanged(object? sender, EventArgs e)
    {
        picAnteprima.Image = null;
        // The image is always cleared; the placeholder text appears only when exactly one row is
        // selected.
        lblAnteprima.Text = lvImpalcati.SelectedItems.Count == 1
            ? "Anteprima DXF non ancora disponibile (fase 3)."
            : "";
    }

    /// <summary>Legge i dati dalle stampe spuntate con il parser registrato per ciascun tipo.</summary>
    public void LeggiDati()
    {
        if (_stato?.Cds == null)
        {
            _stato?.Messaggi.Avviso("Selezionare prima la cartella del progetto CDS.");
            return;
        }

        this.Cursor = Cursors.WaitCursor;
        try
        {
            // Only ticked prints are read; types with no registered parser are skipped silently.
            foreach (FileStampaCds s in _stato.Cds.Stampe.Where(x => x.Usa))
            {
                IParserStampaCds p = RegistroParser.Per(s.Tipo);
                if (p == null)
                    continue;  // allegati (dati da grafici) e stampe senza parser
                // The input parser needs the XMLDati.xml path from the resource folder set before
                // it reads.
                if (p is ParserInput pi)
                    pi.fileXML_Dati = Path.Combine(_stato.Risorse.CartellaXml, "XMLDati.xml");
                try
                {
                    string testo = _stato.ConvertitoreRtf.Converti(s.Percorso);
                    // Results are keyed by print type, so a later read of the same type replaces
                    // the earlier one. A read that throws leaves any previous entry untouched.
                    _stato.DatiCds[s.Tipo] = p.Leggi(testo, _stato.Messaggi);
                    _stato.SegnaModificato();
                    _stato.Messaggi.Info($"Convertito {s.NomeFile}: {testo.Length:N0} caratteri, {testo.Count(c => c == '\n'):N0} righe", s.NomeFile);
                }
                catch (IOException ex)
                {
                    // IOException is caught before the general case so that a locked file gets a
                    // specific hint.
                    _stato.Messaggi.Errore("Impossibile aprire " + s.NomeFile + ": " + ex.Message,
                        "Chiudere il file se è aperto in un'altra applicazione e riprovare.", s.NomeFile);
                }
                catch (Exception ex)
                {
                    _stato.Messaggi.Errore($"Errore nella lettura di {s.NomeFile}: {ex.GetType().Name} — {ex.Message}",
                        origine: s.NomeFile);
                }
            }
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
        // Refreshes the lists so the status column shows "letto" for every type now in DatiCds.
        Aggiorna();
    }
}
