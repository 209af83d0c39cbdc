/*
 * Drives the main window: a tree on the left chooses which view fills the central panel, and a
 * list at the bottom shows each message raised through MessaggioAggiunto. Each leaf node carries a
 * string key in its Tag, and selecting it runs MostraVista. MostraVista builds the view once
 * through CreaVista, caches it in _viste and refreshes it on every show. Menu items and toolbar
 * buttons share the same click handlers, and most of them go through SelezionaNodo, so the tree
 * selection and the visible view stay in step. ProgettoCambiato from StatoApp triggers
 * AggiornaTutto, which rewrites the title, the folder label and the visible view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using melriTor.App.Dialoghi;
using melriTor.App.Servizi;
using melriTor.App.Viste;
using melriTor.Core.Diagnostica;
using melriTor.Core.Progetto;
using melriTor.Report;

namespace melriTor.App;

/// <summary>Finestra principale: navigatore ad albero, vista contestuale e console
/// dei messaggi unificata.</summary>
public partial class FrmMain : Form
{
    /// <summary>
    /// Each key does three jobs: it is the node Name that Find searches, the node Tag read in
    /// AfterSelect, and the key of the _viste cache. K_REL is only a prefix, completed with a
    /// TipoRelazione name.
    /// </summary>
    private const string K_HOME = "home";
    private const string K_DATI = "dati";
    private const string K_CDS = "cds";
    private const string K_REL = "rel:";
    private const string K_IMMAGINI = "immagini";
    private const string K_ALLEGATI = "allegati";
    private const string K_MATERIALI = "materiali";
    private const string K_R102 = "r102";

    /// <summary>
    /// The single app state, handed to every IVista through Collega; its events feed the message
    /// list and the global refresh.
    /// </summary>
    private readonly StatoApp _stato = new();
    /// <summary>
    /// Views built so far, keyed like the tree nodes. Each view is kept after it leaves pnlVista,
    /// so its controls and their contents survive switching away and back.
    /// </summary>
    private readonly Dictionary<string, Control> _viste = new();

    public FrmMain() => InitializeComponent();

    /// <summary>
    /// Subscribes to the state events before building the tree and showing the home view, so
    /// messages and project changes raised from then on already reach the window.
    /// </summary>
    private void FrmMain_Load(object? sender, EventArgs e)
    {
        _stato.Messaggi.MessaggioAggiunto += (_, m) => AggiungiMessaggio(m);
        _stato.ProgettoCambiato += (_, _) => AggiornaTutto();
        CostruisciNavigatore();
        AggiornaTutto();
        MostraVista(K_HOME);
    }

    // ----------------------------------------------------------------------
    // Navigatore
    // ----------------------------------------------------------------------

    private void CostruisciNavigatore()
    {
        // BeginUpdate and EndUpdate stop the tree from repainting after each node added below.
        tvNavigatore.BeginUpdate();
        tvNavigatore.Nodes.Clear();
        tvNavigatore.Nodes.Add(K_HOME, "Inizio").Tag = K_HOME;

        // Group nodes get a Name but no Tag, so selecting one leaves the current view in place.
        var grpProg = tvNavigatore.Nodes.Add("grp_prog", "Progetto");
        grpProg.Nodes.Add(K_DATI, "Dati generali").Tag = K_DATI;
        grpProg.Nodes.Add(K_CDS, "File di stampa CDS").Tag = K_CDS;

        var grpRel = tvNavigatore.Nodes.Add("grp_rel", "Relazioni");
        AggiungiRelazione(grpRel, TipoRelazione.RTI, "Relazione generale (RTI)");
        AggiungiRelazione(grpRel, TipoRelazione.RM, "Relazione materiali (RM)");
        AggiungiRelazione(grpRel, TipoRelazione.RGF, "Geotecnica e fondazioni (RGF)");
        AggiungiRelazione(grpRel, TipoRelazione.R102, "Relazione p.to 10.2");
        AggiungiRelazione(grpRel, TipoRelazione.RCDS, "Tabulati di calcolo");
        AggiungiRelazione(grpRel, TipoRelazione.R8, "Edifici esistenti (cap. 8)");
        AggiungiRelazione(grpRel, TipoRelazione.RBLazio, "Scheda tecnica Allegato B");

        var grpStr = tvNavigatore.Nodes.Add("grp_str", "Strumenti");
        grpStr.Nodes.Add(K_IMMAGINI, "Immagini").Tag = K_IMMAGINI;
        grpStr.Nodes.Add(K_ALLEGATI, "Allegati").Tag = K_ALLEGATI;
        grpStr.Nodes.Add(K_MATERIALI, "Dettaglio materiali").Tag = K_MATERIALI;
        grpStr.Nodes.Add(K_R102, "Procedura p.to F - 10.2").Tag = K_R102;

        tvNavigatore.ExpandAll();
        tvNavigatore.EndUpdate();
    }

    /// <summary>
    /// Builds the key from the enum name: TipoRelazione.RM gives "rel:RM", which CreaVista later
    /// splits back into the enum value.
    /// </summary>
    private static void AggiungiRelazione(TreeNode padre, TipoRelazione tipo, string testo)
    {
        var chiave = K_REL + tipo;
        padre.Nodes.Add(chiave, testo).Tag = chiave;
    }

    private void tvNavigatore_AfterSelect(object? sender, TreeViewEventArgs e)
    {
        // The Tag is null for group nodes, so only leaf nodes switch the view.
        if (e.Node?.Tag is string chiave)
            MostraVista(chiave);
    }

    private void SelezionaNodo(string chiave)
    {
        // Searches all levels by node Name. Setting SelectedNode raises AfterSelect, which shows
        // the view; a key with no node still gets its view shown directly.
        var nodo = tvNavigatore.Nodes.Find(chiave, true).FirstOrDefault();
        if (nodo is not null)
            tvNavigatore.SelectedNode = nodo;
        else
            MostraVista(chiave);
    }

    /// <summary>Crea la vista corrispondente alla chiave.</summary>
    private Control? CreaVista(string chiave)
    {
        // The fixed keys are tested before the prefix case. For "rel:RGF", slicing after the
        // 4-character prefix leaves "RGF" for Enum.Parse. A key that matches nothing gives null,
        // so no view is created.
        Control? vista = chiave switch
        {
            K_HOME => new UcInizio(),
            K_DATI => new UcDatiProgetto(),
            K_CDS => new UcFileCds(),
            K_IMMAGINI => new UcImmagini(),
            K_ALLEGATI => new UcAllegati(),
            K_MATERIALI => new UcMateriali(),
            K_R102 => new UcR102(),
            _ when chiave.StartsWith(K_REL) => new UcRelazione(Enum.Parse<TipoRelazione>(chiave[K_REL.Length..])),
            _ => null
        };
        if (vista is null)
            return null;
        // Views that implement IVista are bound to the shared state before they are first
        // displayed; any other view is only docked.
        vista.Dock = DockStyle.Fill;
        (vista as IVista)?.Collega(_stato);
        // This handler is hooked only once, because the home view is created a single time and
        // then reused from the cache.
        if (vista is UcInizio inizio)
            inizio.AzioneRichiesta += Inizio_AzioneRichiesta;
        return vista;
    }

    private void MostraVista(string chiave)
    {
        // On a cache miss the view is built and stored. An unknown key returns before the panel is
        // touched, so the current view stays on screen.
        if (!_viste.TryGetValue(chiave, out var vista))
        {
            vista = CreaVista(chiave);
            if (vista is null)
                return;
            _viste[chiave] = vista;
        }
        // Clear only detaches the previous view, which stays in _viste for reuse. Aggiorna runs on
        // every show, whether the view is cached or new, so a view shown again after project
        // changes displays current data.
        pnlVista.SuspendLayout();
        pnlVista.Controls.Clear();
        pnlVista.Controls.Add(vista);
        pnlVista.ResumeLayout();
        (vista as IVista)?.Aggiorna();
    }

    /// <summary>
    /// Runs on load, after each save and on each ProgettoCambiato. Only the view inside pnlVista is
    /// refreshed; hidden cached views refresh when MostraVista shows them again.
    /// </summary>
    private void AggiornaTutto()
    {
        var p = _stato.Progetto;
        // A project without Percorso shows "nuovo progetto" in the title until its first save;
        // otherwise only the file name is shown, not the full path.
        var nome = string.IsNullOrEmpty(p.Percorso) ? "nuovo progetto" : Path.GetFileName(p.Percorso);
        Text = $"melriTor 2.0 — {nome}";
        tslCds.Text = _stato.Cds is not null
            ? $"Cartella CDS: {_stato.Cds.Percorso}"
            : "Cartella CDS: nessuna";
        foreach (var c in pnlVista.Controls.OfType<IVista>())
            c.Aggiorna();
    }

    private void Inizio_AzioneRichiesta(object? sender, string azione)
    {
        // Routes the home view's actions to the same handlers as the menu; an unknown action
        // string is ignored.
        switch (azione)
        {
            case "nuovo": mnuFileNuovo_Click(sender, EventArgs.Empty); break;
            case "apri": mnuFileApri_Click(sender, EventArgs.Empty); break;
            case K_CDS: mnuFileCartellaCds_Click(sender, EventArgs.Empty); break;
        }
    }

    // ----------------------------------------------------------------------
    // Console messaggi
    // ----------------------------------------------------------------------

    private void AggiungiMessaggio(Messaggio m)
    {
        // Messages may arrive from a non-UI thread. BeginInvoke queues the same call on the UI
        // thread without waiting for it to run.
        if (InvokeRequired)
        {
            BeginInvoke(() => AggiungiMessaggio(m));
            return;
        }
        var item = new ListViewItem(m.Livello.ToString());
        // When the suggestion is non-empty, it is appended after a dash in the same column rather
        // than in a column of its own.
        item.SubItems.Add(m.Suggerimento.Length > 0 ? $"{m.Testo} — {m.Suggerimento}" : m.Testo);
        item.SubItems.Add(m.Origine);
        // Formats the time as 24-hour time with no date, which fits the narrow Ora column.
        item.SubItems.Add(m.Ora.ToString("HH:mm:ss"));
        item.ForeColor = m.Livello switch
        {
            LivelloMessaggio.Errore => System.Drawing.Color.Firebrick,
            LivelloMessaggio.Avviso => System.Drawing.Color.DarkOrange,
            _ => System.Drawing.SystemColors.WindowText
        };
        lvMessaggi.Items.Add(item);
        // Scrolls the list so the newest row stays visible.
        item.EnsureVisible();
        // The status bar always echoes the latest message text, even after the list has been
        // cleared.
        tslStato.Text = m.Testo;
    }

    private void tsbSvuotaMessaggi_Click(object? sender, EventArgs e)
    {
        // Empties both the list and the messages stored in StatoApp, so the two stay in step.
        lvMessaggi.Items.Clear();
        _stato.Messaggi.Svuota();
    }

    // ----------------------------------------------------------------------
    // Menu File
    // ----------------------------------------------------------------------

    private bool ConfermaChiusuraProgetto()
    {
        // Returns true when the current project may be discarded: it is unmodified, the user
        // answered No, or the user answered Yes and the save succeeded. Cancel, or a save that
        // fails or is cancelled, keeps the project open.
        if (!_stato.Progetto.Modificato)
            return true;
        var r = MessageBox.Show(this, "Il progetto è stato modificato. Salvare le modifiche?", "melriTor",
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        return r switch
        {
            DialogResult.Cancel => false,
            DialogResult.Yes => Salva(false),
            _ => true
        };
    }

    private void mnuFileNuovo_Click(object? sender, EventArgs e)
    {
        if (!ConfermaChiusuraProgetto())
            return;
        _stato.NuovoProgetto();
        SelezionaNodo(K_DATI);
    }

    private void mnuFileApri_Click(object? sender, EventArgs e)
    {
        if (!ConfermaChiusuraProgetto())
            return;
        using var dlg = new OpenFileDialog
        {
            Filter = "Progetti melriTor (*.krel)|*.krel|Tutti i file (*.*)|*.*",
            Title = "Apri progetto"
        };
        if (dlg.ShowDialog(this) != DialogResult.OK)
            return;
        try
        {
            // Open failures are written to the message list with the file as origin, not shown in
            // a dialog.
            _stato.ApriProgetto(dlg.FileName);
            SelezionaNodo(K_DATI);
        }
        catch (Exception ex)
        {
            _stato.Messaggi.Errore($"Impossibile aprire il progetto: {ex.Message}", origine: dlg.FileName);
        }
    }

    private void mnuFileSalva_Click(object? sender, EventArgs e) => Salva(false);
    private void mnuFileSalvaCome_Click(object? sender, EventArgs e) => Salva(true);

    /// <summary>
    /// Returns false when the dialog is dismissed or saving throws. ConfermaChiusuraProgetto relies
    /// on that result to keep an unsaved project open.
    /// </summary>
    private bool Salva(bool chiediNome)
    {
        var p = _stato.Progetto;
        var percorso = p.Percorso;
        // The dialog appears for Save As and for a project that was never saved. For example, an
        // untitled project proposes "progetto" with the krel extension, starting in CartellaCds
        // only if that folder exists.
        if (chiediNome || string.IsNullOrEmpty(percorso))
        {
            using var dlg = new SaveFileDialog
            {
                Filter = "Progetti melriTor (*.krel)|*.krel",
                DefaultExt = "krel",
                FileName = string.IsNullOrEmpty(p.Dati.Titolo) ? "progetto" : p.Dati.Titolo,
                InitialDirectory = Directory.Exists(p.CartellaCds) ? p.CartellaCds : ""
            };
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return false;
            percorso = dlg.FileName;
        }
        try
        {
            // The current Cds data are passed along with the project. AggiornaTutto then puts the
            // new file name in the title.
            p.Salva(percorso, _stato.Cds);
            _stato.Messaggi.Info($"Progetto salvato: {percorso}");
            AggiornaTutto();
            return true;
        }
        catch (Exception ex)
        {
            _stato.Messaggi.Errore($"Errore nel salvataggio: {ex.Message}", origine: percorso);
            return false;
        }
    }

    private void mnuFileCartellaCds_Click(object? sender, EventArgs e)
    {
        using var dlg = new FolderBrowserDialog
        {
            Description = "Seleziona la cartella del progetto CDS (con le stampe STAMPAn.rtf)",
            SelectedPath = _stato.Progetto.CartellaCds
        };
        if (dlg.ShowDialog(this) != DialogResult.OK)
            return;
        try
        {
            // One call sets the folder, reads its data and detects images; after that, the window
            // switches to the Cds view.
            _stato.ImpostaCartellaCds(dlg.SelectedPath, leggiDati: true, rilevaImmagini: true);
            SelezionaNodo(K_CDS);
        }
        catch (Exception ex)
        {
            _stato.Messaggi.Errore($"Cartella CDS non valida: {ex.Message}", origine: dlg.SelectedPath);
        }
    }

    private void mnuFileEsci_Click(object? sender, EventArgs e) => Close();

    private void FrmMain_FormClosing(object? sender, FormClosingEventArgs e)
    {
        // Also reached through Esci, because it calls Close. Cancelling the prompt, or a save that
        // fails, keeps the window open.
        if (!ConfermaChiusuraProgetto())
            e.Cancel = true;
    }

    private void mnuProgettoDati_Click(object? sender, EventArgs e) => SelezionaNodo(K_DATI);
    private void mnuProgettoFileCds_Click(object? sender, EventArgs e) => SelezionaNodo(K_CDS);

    private void mnuProgettoLeggiCds_Click(object? sender, EventArgs e)
    {
        // Selecting the node first ensures the view exists in _viste, so the lookup below finds it
        // even on first use.
        SelezionaNodo(K_CDS);
        if (_viste.TryGetValue(K_CDS, out var vista) && vista is UcFileCds cds)
            cds.LeggiDati();
    }

    // ----------------------------------------------------------------------
    // Relazioni e strumenti
    // ----------------------------------------------------------------------

    private void mnuRelGeneraDocx_Click(object? sender, EventArgs e) => Genera(FormatoUscita.Docx);
    private void mnuRelGeneraPdf_Click(object? sender, EventArgs e) => Genera(FormatoUscita.Pdf);

    private void Genera(FormatoUscita formato)
    {
        // The finally block restores the cursor even if generation throws.
        Cursor = Cursors.WaitCursor;
        tslStato.Text = "Generazione relazioni in corso...";
        try
        {
            var gen = new GeneratoreRelazioni(_stato);
            // Offers to open the output folder only when at least one report was produced.
            var generate = gen.GeneraSelezionate(formato);
            tslStato.Text = $"Generate {generate.Count} relazioni in {gen.CartellaUscita}";
            if (generate.Count > 0 && MessageBox.Show(this,
                    $"Generate {generate.Count} relazioni.\nAprire la cartella?",
                    "melriTor", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                Desktop.Apri(gen.CartellaUscita);
            }
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private void mnuRelImpostazioni_Click(object? sender, EventArgs e)
    {
        using var frm = new FrmImpostazioniStampa(_stato.Progetto);
        // Only OK marks the project as modified, so Cancel leaves the later save prompt unchanged.
        if (frm.ShowDialog(this) == DialogResult.OK)
            _stato.SegnaModificato();
    }

    private void mnuStrImmagini_Click(object? sender, EventArgs e) => SelezionaNodo(K_IMMAGINI);
    private void mnuStrAllegati_Click(object? sender, EventArgs e) => SelezionaNodo(K_ALLEGATI);
    private void mnuStrMateriali_Click(object? sender, EventArgs e) => SelezionaNodo(K_MATERIALI);
    private void mnuStrR102_Click(object? sender, EventArgs e) => SelezionaNodo(K_R102);

    // ----------------------------------------------------------------------
    // Aiuto
    // ----------------------------------------------------------------------

    private void mnuAiutoGuida_Click(object? sender, EventArgs e)
    {
        // Looks for the help file under the executable's folder. When the file is missing, a
        // warning goes to the message list instead of a dialog.
        var chm = Path.Combine(AppContext.BaseDirectory, "Risorse", "helpRelazioni.chm");
        if (File.Exists(chm))
            Help.ShowHelp(this, chm);
        else
            _stato.Messaggi.Avviso("Guida non disponibile.", origine: "helpRelazioni.chm");
    }

    /// <summary>
    /// Both web links go through ApriUrl, so a failed launch ends up in the message list.
    /// </summary>
    private void mnuAiutoAggiornamenti_Click(object? sender, EventArgs e) =>
        ApriUrl("https://www.studio-esempio.example/sw/index.php?mode=agg&sw=relazioni");

    private void mnuAiutoAssistenza_Click(object? sender, EventArgs e) =>
        ApriUrl("https://www.studio-esempio.example/sw/index.php?sw=relazioni&mode=assistenza&type=contatti");

    private void mnuAiutoAccount_Click(object? sender, EventArgs e)
    {
        using var frm = new FrmLogin();
        frm.ShowDialog(this);
    }

    private void mnuAiutoInfo_Click(object? sender, EventArgs e)
    {
        // The version shown comes from the assembly, not from the fixed text in the window title.
        var v = typeof(FrmMain).Assembly.GetName().Version;
        MessageBox.Show(this,
            $"melriTor {v}\nRedazione automatica relazioni NTC da progetti CDS\n\nStudio Esempio — www.studio-esempio.example",
            "Informazioni", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Any exception raised while opening the address becomes an error message instead of
    /// propagating.
    /// </summary>
    private void ApriUrl(string url)
    {
        try
        {
            Desktop.Apri(url);
        }
        catch (Exception ex)
        {
            _stato.Messaggi.Errore($"Impossibile aprire {url}: {ex.Message}");
        }
    }
}
