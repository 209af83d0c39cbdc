/*
 * Lets the user pick a folder of relazioni compiled with melriTor 1.x, lists them with check
 * boxes, and writes the checked ones as .docx files into an output folder. On load and on "Cerca
 * di nuovo", CercaCartelle fills the combo from RelazioniDoc1x.CercaCartelleDoc, and selecting the
 * first entry runs CaricaElenco. CaricaElenco fills the list, records _cartellaCaricata, and
 * proposes a .krel path and an output folder. btnStampa_Click then prints the checked entries one
 * at a time on a worker task, reading _cartellaCaricata as the source folder and logging results
 * into txtMessaggi.
 */
using melriTor.Core.Diagnostica;
using melriTor.Report.Docx;
using melriTor.Report.Docx.Stampa1x;

namespace melriTor.App;

/// <summary>
/// Stampa delle relazioni compilate con melriTor 1.x: individua la cartella <c>doc</c>
/// e stampa da lì le relazioni selezionate in .docx.
/// </summary>
public partial class FrmStampa1x : Form
{
    /// <summary>
    /// Set by ImpostaInStampa. While true, AggiornaStato returns early, so ItemChecked events
    /// during a run cannot re-enable btnStampa or overwrite the progress status.
    /// </summary>
    private bool _inStampa;
    /// <summary>
    /// True while the combo's items or selection are changed from code, so SelectedIndexChanged and
    /// Validated do not load a list halfway through the update.
    /// </summary>
    private bool _caricamento;
    /// <summary>
    /// Folder last passed to CaricaElenco, recorded even when it does not exist. Validated compares
    /// against it to skip reloads, and printing reads it as the source folder.
    /// </summary>
    private string? _cartellaCaricata;

    public FrmStampa1x()
    {
        InitializeComponent();
        // If extraction fails the form simply keeps its default icon.
        try { Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath); } catch { /* nessuna icona associata */ }
    }

    private void FrmStampa1x_Load(object? sender, EventArgs e)
    {
        Log("melriTor 2.0 — stampa delle relazioni compilate con melriTor 1.x (senza Office).");
        CercaCartelle();
    }

    // ===== individuazione delle cartelle =====

    private void btnCerca_Click(object? sender, EventArgs e) => CercaCartelle();

    private void CercaCartelle()
    {
        Cursor = Cursors.WaitCursor;
        try
        {
            // Messages gathered during the search are only written to the log after the search
            // returns.
            var msg = new ElencoMessaggi();
            var cartelle = RelazioniDoc1x.CercaCartelleDoc(msg);
            foreach (var m in msg.Tutti)
                Log(m.ToString());

            _caricamento = true;
            cmbCartellaDoc.Items.Clear();
            foreach (var c in cartelle)
                cmbCartellaDoc.Items.Add(c);
            _caricamento = false;

            if (cartelle.Count == 0)
            {
                Log("Cartella doc della melriTor 1.x non trovata automaticamente: selezionarla con 'Sfoglia...'.");
                Stato("Cartella doc non trovata");
                lvRelazioni.Items.Clear();
            }
            else
            {
                Log($"Cartelle doc trovate: {cartelle.Count}");
                foreach (var c in cartelle)
                    Log("  " + c);
                // Items.Clear left SelectedIndex at -1 and _caricamento is false again, so this
                // assignment raises SelectedIndexChanged even when the same folder comes first
                // again.
                cmbCartellaDoc.SelectedIndex = 0;       // carica l'elenco
            }
        }
        catch (Exception ex)
        {
            Log("Errore nella ricerca della cartella doc: " + ex.Message);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private void cmbCartellaDoc_SelectedIndexChanged(object? sender, EventArgs e)
    {
        if (!_caricamento)
            CaricaElenco(cmbCartellaDoc.Text);
    }

    private void cmbCartellaDoc_Validated(object? sender, EventArgs e)
    {
        // Validated covers a path typed by hand and fires when focus leaves the combo. Typing
        // "C:\X\DOC" after "c:\x\doc" was loaded does not reload, because the comparison ignores
        // case.
        if (!_caricamento && !string.Equals(cmbCartellaDoc.Text, _cartellaCaricata, StringComparison.OrdinalIgnoreCase))
            CaricaElenco(cmbCartellaDoc.Text);
    }

    private void btnSfogliaDoc_Click(object? sender, EventArgs e)
    {
        dlgCartella.Description = "Cartella 'doc' della melriTor 1.x (contiene RTIxml.xml, SRxml.xml, ...)";
        if (Directory.Exists(cmbCartellaDoc.Text))
            dlgCartella.SelectedPath = cmbCartellaDoc.Text;
        if (dlgCartella.ShowDialog(this) != DialogResult.OK)
            return;
        var scelta = dlgCartella.SelectedPath;
        // se ha scelto la radice della 1.x, riportiamolo alla sottocartella doc
        var sottoDoc = Path.Combine(scelta, "doc");
        // For example, choosing C:\melriTor with no relazioni directly inside but with
        // C:\melriTor\doc present selects C:\melriTor\doc.
        if (RelazioniDoc1x.Elenca(scelta).Count == 0 && Directory.Exists(sottoDoc))
            scelta = sottoDoc;

        // The flag stops Insert and SelectedItem from triggering a load. The single explicit load
        // below then also runs when the item was already selected.
        _caricamento = true;
        if (!cmbCartellaDoc.Items.Contains(scelta))
            cmbCartellaDoc.Items.Insert(0, scelta);
        cmbCartellaDoc.SelectedItem = scelta;
        _caricamento = false;
        CaricaElenco(scelta);
    }

    private void CaricaElenco(string? cartella)
    {
        // Recorded before the existence check, so a missing path still counts as loaded and
        // Validated will not retry it until the text changes.
        _cartellaCaricata = cartella;
        lvRelazioni.Items.Clear();
        if (string.IsNullOrWhiteSpace(cartella) || !Directory.Exists(cartella))
        {
            Stato("Cartella inesistente");
            return;
        }
        List<RelazioneDoc1x> relazioni;
        try
        {
            relazioni = RelazioniDoc1x.Elenca(cartella);
        }
        catch (Exception ex)
        {
            Log("Errore lettura cartella: " + ex.Message);
            return;
        }
        lvRelazioni.BeginUpdate();
        foreach (var r in relazioni)
        {
            // Tag carries the record later read by btnTutte and by printing. Only stampabile
            // entries start checked, and the tooltip shows the XML path once ShowItemToolTips is
            // enabled below.
            var item = new ListViewItem(r.Nome) { Tag = r, Checked = r.Stampabile, ToolTipText = r.FileXml };
            item.SubItems.Add(r.Descrizione);
            item.SubItems.Add(r.Titolo);
            // A default DataModifica means no date is known, so the cell stays blank.
            item.SubItems.Add(r.DataModifica == default ? "" : r.DataModifica.ToString("dd/MM/yyyy HH:mm"));
            item.SubItems.Add(r.Nota);
            if (!r.Stampabile)
                item.ForeColor = SystemColors.GrayText;       // non selezionabile
            lvRelazioni.Items.Add(item);
        }
        lvRelazioni.EndUpdate();
        lvRelazioni.ShowItemToolTips = true;

        Log($"Relazioni compilate in {cartella}: {relazioni.Count}");
        if (relazioni.Count == 0)
            Log("  Nessuna relazione XML trovata: compilare prima le relazioni con melriTor 1.x (menu Relazioni).");

        // aggancia il progetto .krel con intestazioni e ruoli (1.x lo salva nel temp)
        string? progetto = null;
        try
        {
            // If detection throws, progetto stays null and the .krel lookup below gets null.
            progetto = RelazioniDoc1x.CartellaProgetto(relazioni);
        }
        catch { /* rilevazione best-effort */ }
        var krelTrovato = RelazioniDoc1x.TrovaKrel(progetto);
        // A found .krel replaces the field only when it is empty or names a missing file, so a
        // valid user choice survives a reload.
        if (krelTrovato is not null && (txtKrel.Text.Length == 0 || !File.Exists(txtKrel.Text)))
        {
            txtKrel.Text = krelTrovato;
            Log("Progetto .krel: " + krelTrovato);
        }
        else if (progetto is not null && txtKrel.Text.Length == 0)
            Log("Cartella progetto: " + progetto + " (nessun .krel trovato; intestazioni dal temp della 1.x se presenti)");
        // The default is set only while the field is empty. With progetto "D:\Lavori\P1" it
        // becomes "D:\Lavori\P1\melriTor", and without a project it goes under Documents.
        if (txtUscita.Text.Length == 0)
        {
            var baseDir = progetto ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            txtUscita.Text = Path.Combine(baseDir, "melriTor");
        }
        AggiornaStato();
    }

    // ===== selezioni =====

    private void btnSfogliaKrel_Click(object? sender, EventArgs e)
    {
        if (File.Exists(txtKrel.Text))
            dlgKrel.InitialDirectory = Path.GetDirectoryName(txtKrel.Text);
        if (dlgKrel.ShowDialog(this) == DialogResult.OK)
            txtKrel.Text = dlgKrel.FileName;
    }

    private void btnSfogliaUscita_Click(object? sender, EventArgs e)
    {
        dlgCartella.Description = "Cartella in cui salvare le relazioni .docx";
        if (Directory.Exists(txtUscita.Text))
            dlgCartella.SelectedPath = txtUscita.Text;
        if (dlgCartella.ShowDialog(this) == DialogResult.OK)
            txtUscita.Text = dlgCartella.SelectedPath;
    }

    private void btnTutte_Click(object? sender, EventArgs e)
    {
        // Resets every entry to its Stampabile value, so non-printable entries end up unchecked.
        foreach (ListViewItem item in lvRelazioni.Items)
            item.Checked = ((RelazioneDoc1x)item.Tag!).Stampabile;
    }

    private void btnNessuna_Click(object? sender, EventArgs e)
    {
        foreach (ListViewItem item in lvRelazioni.Items)
            item.Checked = false;
    }

    private void lvRelazioni_ItemChecked(object? sender, ItemCheckedEventArgs e) => AggiornaStato();

    private void AggiornaStato()
    {
        if (_inStampa)
            return;
        var n = lvRelazioni.CheckedItems.Count;
        // The print button stays disabled while nothing is checked.
        btnStampa.Enabled = n > 0;
        Stato($"{lvRelazioni.Items.Count} relazioni, {n} selezionate");
    }

    // ===== stampa =====

    private async void btnStampa_Click(object? sender, EventArgs e)
    {
        // The selection is copied before the table is disabled, so later check changes do not
        // affect this run.
        var selezionate = lvRelazioni.CheckedItems
            .Cast<ListViewItem>()
            .Select(x => (RelazioneDoc1x)x.Tag!)
            .ToList();
        if (selezionate.Count == 0)
            return;

        // Uses the folder actually loaded, not the current combo text. Items exist only after
        // CaricaElenco found an existing folder, so the value is set here.
        var cartellaDoc = _cartellaCaricata!;
        var krel = txtKrel.Text.Trim();
        // A missing .krel is logged and dropped, and printing continues without it.
        if (krel.Length > 0 && !File.Exists(krel))
        {
            Log("Progetto .krel non trovato, ignorato: " + krel);
            krel = "";
        }
        var uscita = txtUscita.Text.Trim();
        if (uscita.Length == 0)
        {
            MessageBox.Show(this, "Indicare la cartella di uscita.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        try
        {
            Directory.CreateDirectory(uscita);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, "Impossibile creare la cartella di uscita:\n" + ex.Message, Text,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        // Settings are read on the UI thread before the loop, because the worker task below must
        // not touch controls.
        var fileExt = CartelleFileExt();
        bool aggiornaCampi = chkAggiornaSommario.Checked;
        ImpostaInStampa(true, selezionate.Count);

        var ok = 0;
        var errori = 0;
        Log("");
        Log($"Stampa di {selezionate.Count} relazioni in {uscita}");

        for (int i = 0; i < selezionate.Count; i++)
        {
            var r = selezionate[i];
            Stato($"Stampa {r.Nome} ({i + 1}/{selezionate.Count})...");
            var file = Path.Combine(uscita, NomeFile(r) + ".docx");
            var msg = new ElencoMessaggi();
            var sw = System.Diagnostics.Stopwatch.StartNew();

            // la stampa gira su un thread di lavoro: l'interfaccia resta reattiva
            var errore = await Task.Run<string?>(() =>
            {
                try
                {
                    // Options are built for each relazione from captured values. Because each task
                    // is awaited before the next starts, the relazioni are printed strictly one
                    // after another.
                    var opzioni = RelazioniDoc1x.Opzioni(r, cartellaDoc, krel.Length > 0 ? krel : null, fileExt, msg);
                    opzioni.AggiornaCampiAllApertura = aggiornaCampi;
                    new StampaRelazione1x(opzioni, msg).Stampa(r.FileXml, file);
                    return null;
                }
                catch (IOException ex) when (File.Exists(file))
                {
                    return $"il file {Path.GetFileName(file)} è aperto in un altro programma (Word?). " +
                           $"Chiuderlo e riprovare. ({ex.Message})";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            });

            // A null result from the task means the relazione printed without an exception.
            if (errore is null)
            {
                ok++;
                // Size uses integer division, so a 5000-byte file shows as 4 kB.
                Log($"  {r.Nome,-5} → {file}  ({new FileInfo(file).Length / 1024} kB, {sw.ElapsedMilliseconds} ms)");
            }
            else
            {
                errori++;
                Log($"  {r.Nome,-5} ERRORE: {errore}");
            }
            foreach (var m in msg.Tutti)
                Log("        " + m);
            // Maximum equals the selection count, so the bar is full after the last relazione.
            barraProgresso.Value = i + 1;
        }

        ImpostaInStampa(false, 0);
        Log($"Completato: {ok} stampate, {errori} con errori.");
        Stato($"Completato: {ok} stampate{(errori > 0 ? $", {errori} errori" : "")}");
        // The folder is opened only if at least one relazione printed successfully.
        if (ok > 0 && chkApriAlTermine.Checked)
            ApriCartella(uscita);
    }

    /// <summary>Nome file dal nome della relazione, con i caratteri non validi sostituiti da '_'.</summary>
    private static string NomeFile(RelazioneDoc1x r)
    {
        var nome = r.Nome;
        // For example, "R1/2" becomes "R1_2".
        foreach (var c in Path.GetInvalidFileNameChars())
            nome = nome.Replace(c, '_');
        return nome;
    }

    /// <summary>Cartelle di file esterni: Risorse\file_ext dell'applicazione, se presente.</summary>
    private static List<string> CartelleFileExt()
    {
        var cartelle = new List<string>();
        // Looked up under the application's base directory; the list stays empty when the folder
        // is missing.
        var fileExt = Path.Combine(AppContext.BaseDirectory, "Risorse", "file_ext");
        if (Directory.Exists(fileExt))
            cartelle.Add(fileExt);
        return cartelle;
    }

    private void ImpostaInStampa(bool attivo, int totale)
    {
        _inStampa = attivo;
        // Disabling the table disables every input control, including the print button; the status
        // strip stays live for progress.
        tlpPrincipale.Enabled = !attivo;
        barraProgresso.Visible = attivo;
        if (attivo)
        {
            barraProgresso.Maximum = totale;
            barraProgresso.Value = 0;
        }
        UseWaitCursor = attivo;
        // Runs after _inStampa is cleared, since AggiornaStato would otherwise return without
        // doing anything.
        if (!attivo)
            AggiornaStato();
    }

    private void btnApriCartella_Click(object? sender, EventArgs e)
    {
        var c = txtUscita.Text.Trim();
        if (Directory.Exists(c))
            ApriCartella(c);
        else
            Log("La cartella di uscita non esiste ancora: " + c);
    }

    private void ApriCartella(string c)
    {
        try
        {
            // Failures are logged rather than thrown, so an end-of-run open cannot break the
            // completed print.
            Servizi.Desktop.Apri(c);
        }
        catch (Exception ex)
        {
            Log("Impossibile aprire la cartella: " + ex.Message);
        }
    }

    private void Log(string testo)
    {
        // The newline goes only between entries, so the log never starts with a blank line, while
        // Log("") still adds an empty separator line.
        if (txtMessaggi.TextLength > 0)
            txtMessaggi.AppendText(Environment.NewLine);
        txtMessaggi.AppendText(testo);
    }

    private void Stato(string testo) => lblStato.Text = testo;
}
