namespace melriTor.App;

partial class FrmMain
{
    private System.ComponentModel.IContainer? components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        menuPrincipale = new System.Windows.Forms.MenuStrip();
        mnuFile = new System.Windows.Forms.ToolStripMenuItem();
        mnuFileNuovo = new System.Windows.Forms.ToolStripMenuItem();
        mnuFileApri = new System.Windows.Forms.ToolStripMenuItem();
        mnuFileSalva = new System.Windows.Forms.ToolStripMenuItem();
        mnuFileSalvaCome = new System.Windows.Forms.ToolStripMenuItem();
        sepFile1 = new System.Windows.Forms.ToolStripSeparator();
        mnuFileCartellaCds = new System.Windows.Forms.ToolStripMenuItem();
        sepFile2 = new System.Windows.Forms.ToolStripSeparator();
        mnuFileEsci = new System.Windows.Forms.ToolStripMenuItem();
        mnuProgetto = new System.Windows.Forms.ToolStripMenuItem();
        mnuProgettoDati = new System.Windows.Forms.ToolStripMenuItem();
        mnuProgettoFileCds = new System.Windows.Forms.ToolStripMenuItem();
        mnuProgettoLeggiCds = new System.Windows.Forms.ToolStripMenuItem();
        mnuRelazioni = new System.Windows.Forms.ToolStripMenuItem();
        mnuRelGeneraDocx = new System.Windows.Forms.ToolStripMenuItem();
        mnuRelGeneraPdf = new System.Windows.Forms.ToolStripMenuItem();
        sepRel1 = new System.Windows.Forms.ToolStripSeparator();
        mnuRelImpostazioni = new System.Windows.Forms.ToolStripMenuItem();
        mnuStrumenti = new System.Windows.Forms.ToolStripMenuItem();
        mnuStrImmagini = new System.Windows.Forms.ToolStripMenuItem();
        mnuStrAllegati = new System.Windows.Forms.ToolStripMenuItem();
        mnuStrMateriali = new System.Windows.Forms.ToolStripMenuItem();
        mnuStrR102 = new System.Windows.Forms.ToolStripMenuItem();
        mnuAiuto = new System.Windows.Forms.ToolStripMenuItem();
        mnuAiutoGuida = new System.Windows.Forms.ToolStripMenuItem();
        mnuAiutoAggiornamenti = new System.Windows.Forms.ToolStripMenuItem();
        mnuAiutoAssistenza = new System.Windows.Forms.ToolStripMenuItem();
        mnuAiutoAccount = new System.Windows.Forms.ToolStripMenuItem();
        sepAiuto1 = new System.Windows.Forms.ToolStripSeparator();
        mnuAiutoInfo = new System.Windows.Forms.ToolStripMenuItem();
        barraStrumenti = new System.Windows.Forms.ToolStrip();
        tsbNuovo = new System.Windows.Forms.ToolStripButton();
        tsbApri = new System.Windows.Forms.ToolStripButton();
        tsbSalva = new System.Windows.Forms.ToolStripButton();
        tsSep1 = new System.Windows.Forms.ToolStripSeparator();
        tsbCartellaCds = new System.Windows.Forms.ToolStripButton();
        tsbLeggiCds = new System.Windows.Forms.ToolStripButton();
        tsSep2 = new System.Windows.Forms.ToolStripSeparator();
        tsbGeneraDocx = new System.Windows.Forms.ToolStripButton();
        tsbGeneraPdf = new System.Windows.Forms.ToolStripButton();
        barraStato = new System.Windows.Forms.StatusStrip();
        tslStato = new System.Windows.Forms.ToolStripStatusLabel();
        tspProgresso = new System.Windows.Forms.ToolStripProgressBar();
        tslCds = new System.Windows.Forms.ToolStripStatusLabel();
        splitPrincipale = new System.Windows.Forms.SplitContainer();
        tvNavigatore = new System.Windows.Forms.TreeView();
        splitContenuto = new System.Windows.Forms.SplitContainer();
        pnlVista = new System.Windows.Forms.Panel();
        lvMessaggi = new System.Windows.Forms.ListView();
        colLivello = new System.Windows.Forms.ColumnHeader();
        colTesto = new System.Windows.Forms.ColumnHeader();
        colOrigine = new System.Windows.Forms.ColumnHeader();
        colOra = new System.Windows.Forms.ColumnHeader();
        barraMessaggi = new System.Windows.Forms.ToolStrip();
        tslMessaggi = new System.Windows.Forms.ToolStripLabel();
        tsbSvuotaMessaggi = new System.Windows.Forms.ToolStripButton();
        menuPrincipale.SuspendLayout();
        barraStrumenti.SuspendLayout();
        barraStato.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)splitPrincipale).BeginInit();
        splitPrincipale.Panel1.SuspendLayout();
        splitPrincipale.Panel2.SuspendLayout();
        splitPrincipale.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)splitContenuto).BeginInit();
        splitContenuto.Panel1.SuspendLayout();
        splitContenuto.Panel2.SuspendLayout();
        splitContenuto.SuspendLayout();
        barraMessaggi.SuspendLayout();
        SuspendLayout();
        // 
        // menuPrincipale
        // 
        menuPrincipale.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFile, mnuProgetto, mnuRelazioni, mnuStrumenti, mnuAiuto });
        menuPrincipale.Location = new System.Drawing.Point(0, 0);
        menuPrincipale.Name = "menuPrincipale";
        menuPrincipale.Size = new System.Drawing.Size(1184, 24);
        menuPrincipale.TabIndex = 0;
        // 
        // mnuFile
        // 
        mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFileNuovo, mnuFileApri, mnuFileSalva, mnuFileSalvaCome, sepFile1, mnuFileCartellaCds, sepFile2, mnuFileEsci });
        mnuFile.Name = "mnuFile";
        mnuFile.Size = new System.Drawing.Size(37, 20);
        mnuFile.Text = "&File";
        // 
        // mnuFileNuovo
        // 
        mnuFileNuovo.Name = "mnuFileNuovo";
        mnuFileNuovo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
        mnuFileNuovo.Size = new System.Drawing.Size(240, 22);
        mnuFileNuovo.Text = "&Nuovo progetto";
        mnuFileNuovo.Click += mnuFileNuovo_Click;
        // 
        // mnuFileApri
        // 
        mnuFileApri.Name = "mnuFileApri";
        mnuFileApri.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
        mnuFileApri.Size = new System.Drawing.Size(240, 22);
        mnuFileApri.Text = "&Apri progetto...";
        mnuFileApri.Click += mnuFileApri_Click;
        // 
        // mnuFileSalva
        // 
        mnuFileSalva.Name = "mnuFileSalva";
        mnuFileSalva.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
        mnuFileSalva.Size = new System.Drawing.Size(240, 22);
        mnuFileSalva.Text = "&Salva";
        mnuFileSalva.Click += mnuFileSalva_Click;
        // 
        // mnuFileSalvaCome
        // 
        mnuFileSalvaCome.Name = "mnuFileSalvaCome";
        mnuFileSalvaCome.Size = new System.Drawing.Size(240, 22);
        mnuFileSalvaCome.Text = "Salva &con nome...";
        mnuFileSalvaCome.Click += mnuFileSalvaCome_Click;
        // 
        // sepFile1
        // 
        sepFile1.Name = "sepFile1";
        sepFile1.Size = new System.Drawing.Size(237, 6);
        // 
        // mnuFileCartellaCds
        // 
        mnuFileCartellaCds.Name = "mnuFileCartellaCds";
        mnuFileCartellaCds.Size = new System.Drawing.Size(240, 22);
        mnuFileCartellaCds.Text = "Cartella progetto &CDS...";
        mnuFileCartellaCds.Click += mnuFileCartellaCds_Click;
        // 
        // sepFile2
        // 
        sepFile2.Name = "sepFile2";
        sepFile2.Size = new System.Drawing.Size(237, 6);
        // 
        // mnuFileEsci
        // 
        mnuFileEsci.Name = "mnuFileEsci";
        mnuFileEsci.Size = new System.Drawing.Size(240, 22);
        mnuFileEsci.Text = "&Esci";
        mnuFileEsci.Click += mnuFileEsci_Click;
        // 
        // mnuProgetto
        // 
        mnuProgetto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuProgettoDati, mnuProgettoFileCds, mnuProgettoLeggiCds });
        mnuProgetto.Name = "mnuProgetto";
        mnuProgetto.Size = new System.Drawing.Size(66, 20);
        mnuProgetto.Text = "&Progetto";
        // 
        // mnuProgettoDati
        // 
        mnuProgettoDati.Name = "mnuProgettoDati";
        mnuProgettoDati.Size = new System.Drawing.Size(220, 22);
        mnuProgettoDati.Text = "Dati generali";
        mnuProgettoDati.Click += mnuProgettoDati_Click;
        // 
        // mnuProgettoFileCds
        // 
        mnuProgettoFileCds.Name = "mnuProgettoFileCds";
        mnuProgettoFileCds.Size = new System.Drawing.Size(220, 22);
        mnuProgettoFileCds.Text = "File di stampa CDS";
        mnuProgettoFileCds.Click += mnuProgettoFileCds_Click;
        // 
        // mnuProgettoLeggiCds
        // 
        mnuProgettoLeggiCds.Name = "mnuProgettoLeggiCds";
        mnuProgettoLeggiCds.ShortcutKeys = System.Windows.Forms.Keys.F5;
        mnuProgettoLeggiCds.Size = new System.Drawing.Size(220, 22);
        mnuProgettoLeggiCds.Text = "Leggi dati CDS";
        mnuProgettoLeggiCds.Click += mnuProgettoLeggiCds_Click;
        // 
        // mnuRelazioni
        // 
        mnuRelazioni.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuRelGeneraDocx, mnuRelGeneraPdf, sepRel1, mnuRelImpostazioni });
        mnuRelazioni.Name = "mnuRelazioni";
        mnuRelazioni.Size = new System.Drawing.Size(68, 20);
        mnuRelazioni.Text = "&Relazioni";
        // 
        // mnuRelGeneraDocx
        // 
        mnuRelGeneraDocx.Name = "mnuRelGeneraDocx";
        mnuRelGeneraDocx.ShortcutKeys = System.Windows.Forms.Keys.F9;
        mnuRelGeneraDocx.Size = new System.Drawing.Size(260, 22);
        mnuRelGeneraDocx.Text = "Genera relazioni (.docx)";
        mnuRelGeneraDocx.Click += mnuRelGeneraDocx_Click;
        // 
        // mnuRelGeneraPdf
        // 
        mnuRelGeneraPdf.Name = "mnuRelGeneraPdf";
        mnuRelGeneraPdf.Size = new System.Drawing.Size(260, 22);
        mnuRelGeneraPdf.Text = "Genera relazioni (.pdf)";
        mnuRelGeneraPdf.Click += mnuRelGeneraPdf_Click;
        // 
        // sepRel1
        // 
        sepRel1.Name = "sepRel1";
        sepRel1.Size = new System.Drawing.Size(257, 6);
        // 
        // mnuRelImpostazioni
        // 
        mnuRelImpostazioni.Name = "mnuRelImpostazioni";
        mnuRelImpostazioni.Size = new System.Drawing.Size(260, 22);
        mnuRelImpostazioni.Text = "Impostazioni di stampa...";
        mnuRelImpostazioni.Click += mnuRelImpostazioni_Click;
        // 
        // mnuStrumenti
        // 
        mnuStrumenti.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuStrImmagini, mnuStrAllegati, mnuStrMateriali, mnuStrR102 });
        mnuStrumenti.Name = "mnuStrumenti";
        mnuStrumenti.Size = new System.Drawing.Size(73, 20);
        mnuStrumenti.Text = "&Strumenti";
        // 
        // mnuStrImmagini
        // 
        mnuStrImmagini.Name = "mnuStrImmagini";
        mnuStrImmagini.Size = new System.Drawing.Size(280, 22);
        mnuStrImmagini.Text = "Immagini";
        mnuStrImmagini.Click += mnuStrImmagini_Click;
        // 
        // mnuStrAllegati
        // 
        mnuStrAllegati.Name = "mnuStrAllegati";
        mnuStrAllegati.Size = new System.Drawing.Size(280, 22);
        mnuStrAllegati.Text = "Allegati";
        mnuStrAllegati.Click += mnuStrAllegati_Click;
        // 
        // mnuStrMateriali
        // 
        mnuStrMateriali.Name = "mnuStrMateriali";
        mnuStrMateriali.Size = new System.Drawing.Size(280, 22);
        mnuStrMateriali.Text = "Dettaglio materiali (RM)";
        mnuStrMateriali.Click += mnuStrMateriali_Click;
        // 
        // mnuStrR102
        // 
        mnuStrR102.Name = "mnuStrR102";
        mnuStrR102.Size = new System.Drawing.Size(280, 22);
        mnuStrR102.Text = "Procedura guidata p.to F - Rel. 10.2";
        mnuStrR102.Click += mnuStrR102_Click;
        // 
        // mnuAiuto
        // 
        mnuAiuto.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuAiutoGuida, mnuAiutoAggiornamenti, mnuAiutoAssistenza, mnuAiutoAccount, sepAiuto1, mnuAiutoInfo });
        mnuAiuto.Name = "mnuAiuto";
        mnuAiuto.Size = new System.Drawing.Size(24, 20);
        mnuAiuto.Text = "&?";
        // 
        // mnuAiutoGuida
        // 
        mnuAiutoGuida.Name = "mnuAiutoGuida";
        mnuAiutoGuida.ShortcutKeys = System.Windows.Forms.Keys.F1;
        mnuAiutoGuida.Size = new System.Drawing.Size(240, 22);
        mnuAiutoGuida.Text = "Guida";
        mnuAiutoGuida.Click += mnuAiutoGuida_Click;
        // 
        // mnuAiutoAggiornamenti
        // 
        mnuAiutoAggiornamenti.Name = "mnuAiutoAggiornamenti";
        mnuAiutoAggiornamenti.Size = new System.Drawing.Size(240, 22);
        mnuAiutoAggiornamenti.Text = "Controlla aggiornamenti";
        mnuAiutoAggiornamenti.Click += mnuAiutoAggiornamenti_Click;
        // 
        // mnuAiutoAssistenza
        // 
        mnuAiutoAssistenza.Name = "mnuAiutoAssistenza";
        mnuAiutoAssistenza.Size = new System.Drawing.Size(240, 22);
        mnuAiutoAssistenza.Text = "Assistenza / segnala un errore";
        mnuAiutoAssistenza.Click += mnuAiutoAssistenza_Click;
        // 
        // mnuAiutoAccount
        // 
        mnuAiutoAccount.Name = "mnuAiutoAccount";
        mnuAiutoAccount.Size = new System.Drawing.Size(240, 22);
        mnuAiutoAccount.Text = "Account e licenza...";
        mnuAiutoAccount.Click += mnuAiutoAccount_Click;
        // 
        // sepAiuto1
        // 
        sepAiuto1.Name = "sepAiuto1";
        sepAiuto1.Size = new System.Drawing.Size(237, 6);
        // 
        // mnuAiutoInfo
        // 
        mnuAiutoInfo.Name = "mnuAiutoInfo";
        mnuAiutoInfo.Size = new System.Drawing.Size(240, 22);
        mnuAiutoInfo.Text = "Informazioni su melriTor";
        mnuAiutoInfo.Click += mnuAiutoInfo_Click;
        // 
        // barraStrumenti
        // 
        barraStrumenti.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        barraStrumenti.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsbNuovo, tsbApri, tsbSalva, tsSep1, tsbCartellaCds, tsbLeggiCds, tsSep2, tsbGeneraDocx, tsbGeneraPdf });
        barraStrumenti.Location = new System.Drawing.Point(0, 24);
        barraStrumenti.Name = "barraStrumenti";
        barraStrumenti.Padding = new System.Windows.Forms.Padding(6, 2, 6, 2);
        barraStrumenti.Size = new System.Drawing.Size(1184, 27);
        barraStrumenti.TabIndex = 1;
        // 
        // tsbNuovo
        // 
        tsbNuovo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        tsbNuovo.Name = "tsbNuovo";
        tsbNuovo.Size = new System.Drawing.Size(47, 20);
        tsbNuovo.Text = "Nuovo";
        tsbNuovo.Click += mnuFileNuovo_Click;
        // 
        // tsbApri
        // 
        tsbApri.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        tsbApri.Name = "tsbApri";
        tsbApri.Size = new System.Drawing.Size(34, 20);
        tsbApri.Text = "Apri";
        tsbApri.Click += mnuFileApri_Click;
        // 
        // tsbSalva
        // 
        tsbSalva.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        tsbSalva.Name = "tsbSalva";
        tsbSalva.Size = new System.Drawing.Size(38, 20);
        tsbSalva.Text = "Salva";
        tsbSalva.Click += mnuFileSalva_Click;
        // 
        // tsSep1
        // 
        tsSep1.Name = "tsSep1";
        tsSep1.Size = new System.Drawing.Size(6, 23);
        // 
        // tsbCartellaCds
        // 
        tsbCartellaCds.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        tsbCartellaCds.Name = "tsbCartellaCds";
        tsbCartellaCds.Size = new System.Drawing.Size(85, 20);
        tsbCartellaCds.Text = "Cartella CDS...";
        tsbCartellaCds.Click += mnuFileCartellaCds_Click;
        // 
        // tsbLeggiCds
        // 
        tsbLeggiCds.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        tsbLeggiCds.Name = "tsbLeggiCds";
        tsbLeggiCds.Size = new System.Drawing.Size(87, 20);
        tsbLeggiCds.Text = "Leggi dati CDS";
        tsbLeggiCds.Click += mnuProgettoLeggiCds_Click;
        // 
        // tsSep2
        // 
        tsSep2.Name = "tsSep2";
        tsSep2.Size = new System.Drawing.Size(6, 23);
        // 
        // tsbGeneraDocx
        // 
        tsbGeneraDocx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        tsbGeneraDocx.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
        tsbGeneraDocx.Name = "tsbGeneraDocx";
        tsbGeneraDocx.Size = new System.Drawing.Size(93, 20);
        tsbGeneraDocx.Text = "Genera .docx";
        tsbGeneraDocx.Click += mnuRelGeneraDocx_Click;
        // 
        // tsbGeneraPdf
        // 
        tsbGeneraPdf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        tsbGeneraPdf.Name = "tsbGeneraPdf";
        tsbGeneraPdf.Size = new System.Drawing.Size(77, 20);
        tsbGeneraPdf.Text = "Genera .pdf";
        tsbGeneraPdf.Click += mnuRelGeneraPdf_Click;
        // 
        // barraStato
        // 
        barraStato.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tslStato, tspProgresso, tslCds });
        barraStato.Location = new System.Drawing.Point(0, 739);
        barraStato.Name = "barraStato";
        barraStato.Size = new System.Drawing.Size(1184, 22);
        barraStato.TabIndex = 3;
        // 
        // tslStato
        // 
        tslStato.Name = "tslStato";
        tslStato.Size = new System.Drawing.Size(1000, 17);
        tslStato.Spring = true;
        tslStato.Text = "Pronto";
        tslStato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tspProgresso
        // 
        tspProgresso.Name = "tspProgresso";
        tspProgresso.Size = new System.Drawing.Size(150, 16);
        tspProgresso.Visible = false;
        // 
        // tslCds
        // 
        tslCds.Name = "tslCds";
        tslCds.Size = new System.Drawing.Size(140, 17);
        tslCds.Text = "Cartella CDS: nessuna";
        // 
        // splitPrincipale
        // 
        splitPrincipale.Dock = System.Windows.Forms.DockStyle.Fill;
        splitPrincipale.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        splitPrincipale.Location = new System.Drawing.Point(0, 51);
        splitPrincipale.Name = "splitPrincipale";
        // 
        // splitPrincipale.Panel1
        // 
        splitPrincipale.Panel1.Controls.Add(tvNavigatore);
        // 
        // splitPrincipale.Panel2
        // 
        splitPrincipale.Panel2.Controls.Add(splitContenuto);
        splitPrincipale.Size = new System.Drawing.Size(1184, 688);
        splitPrincipale.SplitterDistance = 250;
        splitPrincipale.TabIndex = 2;
        // 
        // tvNavigatore
        // 
        tvNavigatore.BorderStyle = System.Windows.Forms.BorderStyle.None;
        tvNavigatore.Dock = System.Windows.Forms.DockStyle.Fill;
        tvNavigatore.FullRowSelect = true;
        tvNavigatore.HideSelection = false;
        tvNavigatore.ItemHeight = 24;
        tvNavigatore.Location = new System.Drawing.Point(0, 0);
        tvNavigatore.Name = "tvNavigatore";
        tvNavigatore.ShowLines = false;
        tvNavigatore.Size = new System.Drawing.Size(250, 688);
        tvNavigatore.TabIndex = 0;
        tvNavigatore.AfterSelect += tvNavigatore_AfterSelect;
        // 
        // splitContenuto
        // 
        splitContenuto.Dock = System.Windows.Forms.DockStyle.Fill;
        splitContenuto.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
        splitContenuto.Location = new System.Drawing.Point(0, 0);
        splitContenuto.Name = "splitContenuto";
        splitContenuto.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContenuto.Panel1
        // 
        splitContenuto.Panel1.Controls.Add(pnlVista);
        // 
        // splitContenuto.Panel2
        // 
        splitContenuto.Panel2.Controls.Add(lvMessaggi);
        splitContenuto.Panel2.Controls.Add(barraMessaggi);
        splitContenuto.Size = new System.Drawing.Size(930, 688);
        splitContenuto.SplitterDistance = 528;
        splitContenuto.TabIndex = 0;
        // 
        // pnlVista
        // 
        pnlVista.Dock = System.Windows.Forms.DockStyle.Fill;
        pnlVista.Location = new System.Drawing.Point(0, 0);
        pnlVista.Name = "pnlVista";
        pnlVista.Size = new System.Drawing.Size(930, 528);
        pnlVista.TabIndex = 0;
        // 
        // lvMessaggi
        // 
        lvMessaggi.BorderStyle = System.Windows.Forms.BorderStyle.None;
        lvMessaggi.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { colLivello, colTesto, colOrigine, colOra });
        lvMessaggi.Dock = System.Windows.Forms.DockStyle.Fill;
        lvMessaggi.FullRowSelect = true;
        lvMessaggi.Location = new System.Drawing.Point(0, 25);
        lvMessaggi.Name = "lvMessaggi";
        lvMessaggi.Size = new System.Drawing.Size(930, 131);
        lvMessaggi.TabIndex = 1;
        lvMessaggi.UseCompatibleStateImageBehavior = false;
        lvMessaggi.View = System.Windows.Forms.View.Details;
        // 
        // colLivello
        // 
        colLivello.Text = "Livello";
        colLivello.Width = 70;
        // 
        // colTesto
        // 
        colTesto.Text = "Messaggio";
        colTesto.Width = 620;
        // 
        // colOrigine
        // 
        colOrigine.Text = "Origine";
        colOrigine.Width = 150;
        // 
        // colOra
        // 
        colOra.Text = "Ora";
        colOra.Width = 70;
        // 
        // barraMessaggi
        // 
        barraMessaggi.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        barraMessaggi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tslMessaggi, tsbSvuotaMessaggi });
        barraMessaggi.Location = new System.Drawing.Point(0, 0);
        barraMessaggi.Name = "barraMessaggi";
        barraMessaggi.Size = new System.Drawing.Size(930, 25);
        barraMessaggi.TabIndex = 0;
        // 
        // tslMessaggi
        // 
        tslMessaggi.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
        tslMessaggi.Name = "tslMessaggi";
        tslMessaggi.Size = new System.Drawing.Size(62, 22);
        tslMessaggi.Text = "Messaggi";
        // 
        // tsbSvuotaMessaggi
        // 
        tsbSvuotaMessaggi.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        tsbSvuotaMessaggi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        tsbSvuotaMessaggi.Name = "tsbSvuotaMessaggi";
        tsbSvuotaMessaggi.Size = new System.Drawing.Size(45, 22);
        tsbSvuotaMessaggi.Text = "Svuota";
        tsbSvuotaMessaggi.Click += tsbSvuotaMessaggi_Click;
        // 
        // FrmMain
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(1184, 761);
        Controls.Add(splitPrincipale);
        Controls.Add(barraStato);
        Controls.Add(barraStrumenti);
        Controls.Add(menuPrincipale);
        MainMenuStrip = menuPrincipale;
        MinimumSize = new System.Drawing.Size(900, 600);
        Name = "FrmMain";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "melriTor 2.0";
        FormClosing += FrmMain_FormClosing;
        Load += FrmMain_Load;
        menuPrincipale.ResumeLayout(false);
        menuPrincipale.PerformLayout();
        barraStrumenti.ResumeLayout(false);
        barraStrumenti.PerformLayout();
        barraStato.ResumeLayout(false);
        barraStato.PerformLayout();
        splitPrincipale.Panel1.ResumeLayout(false);
        splitPrincipale.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)splitPrincipale).EndInit();
        splitPrincipale.ResumeLayout(false);
        splitContenuto.Panel1.ResumeLayout(false);
        splitContenuto.Panel2.ResumeLayout(false);
        splitContenuto.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)splitContenuto).EndInit();
        splitContenuto.ResumeLayout(false);
        barraMessaggi.ResumeLayout(false);
        barraMessaggi.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    private System.Windows.Forms.MenuStrip menuPrincipale;
    private System.Windows.Forms.ToolStripMenuItem mnuFile;
    private System.Windows.Forms.ToolStripMenuItem mnuFileNuovo;
    private System.Windows.Forms.ToolStripMenuItem mnuFileApri;
    private System.Windows.Forms.ToolStripMenuItem mnuFileSalva;
    private System.Windows.Forms.ToolStripMenuItem mnuFileSalvaCome;
    private System.Windows.Forms.ToolStripSeparator sepFile1;
    private System.Windows.Forms.ToolStripMenuItem mnuFileCartellaCds;
    private System.Windows.Forms.ToolStripSeparator sepFile2;
    private System.Windows.Forms.ToolStripMenuItem mnuFileEsci;
    private System.Windows.Forms.ToolStripMenuItem mnuProgetto;
    private System.Windows.Forms.ToolStripMenuItem mnuProgettoDati;
    private System.Windows.Forms.ToolStripMenuItem mnuProgettoFileCds;
    private System.Windows.Forms.ToolStripMenuItem mnuProgettoLeggiCds;
    private System.Windows.Forms.ToolStripMenuItem mnuRelazioni;
    private System.Windows.Forms.ToolStripMenuItem mnuRelGeneraDocx;
    private System.Windows.Forms.ToolStripMenuItem mnuRelGeneraPdf;
    private System.Windows.Forms.ToolStripSeparator sepRel1;
    private System.Windows.Forms.ToolStripMenuItem mnuRelImpostazioni;
    private System.Windows.Forms.ToolStripMenuItem mnuStrumenti;
    private System.Windows.Forms.ToolStripMenuItem mnuStrImmagini;
    private System.Windows.Forms.ToolStripMenuItem mnuStrAllegati;
    private System.Windows.Forms.ToolStripMenuItem mnuStrMateriali;
    private System.Windows.Forms.ToolStripMenuItem mnuStrR102;
    private System.Windows.Forms.ToolStripMenuItem mnuAiuto;
    private System.Windows.Forms.ToolStripMenuItem mnuAiutoGuida;
    private System.Windows.Forms.ToolStripMenuItem mnuAiutoAggiornamenti;
    private System.Windows.Forms.ToolStripMenuItem mnuAiutoAssistenza;
    private System.Windows.Forms.ToolStripMenuItem mnuAiutoAccount;
    private System.Windows.Forms.ToolStripSeparator sepAiuto1;
    private System.Windows.Forms.ToolStripMenuItem mnuAiutoInfo;
    private System.Windows.Forms.ToolStrip barraStrumenti;
    private System.Windows.Forms.ToolStripButton tsbNuovo;
    private System.Windows.Forms.ToolStripButton tsbApri;
    private System.Windows.Forms.ToolStripButton tsbSalva;
    private System.Windows.Forms.ToolStripSeparator tsSep1;
    private System.Windows.Forms.ToolStripButton tsbCartellaCds;
    private System.Windows.Forms.ToolStripButton tsbLeggiCds;
    private System.Windows.Forms.ToolStripSeparator tsSep2;
    private System.Windows.Forms.ToolStripButton tsbGeneraDocx;
    private System.Windows.Forms.ToolStripButton tsbGeneraPdf;
    private System.Windows.Forms.StatusStrip barraStato;
    private System.Windows.Forms.ToolStripStatusLabel tslStato;
    private System.Windows.Forms.ToolStripProgressBar tspProgresso;
    private System.Windows.Forms.ToolStripStatusLabel tslCds;
    private System.Windows.Forms.SplitContainer splitPrincipale;
    private System.Windows.Forms.TreeView tvNavigatore;
    private System.Windows.Forms.SplitContainer splitContenuto;
    private System.Windows.Forms.Panel pnlVista;
    private System.Windows.Forms.ListView lvMessaggi;
    private System.Windows.Forms.ColumnHeader colLivello;
    private System.Windows.Forms.ColumnHeader colTesto;
    private System.Windows.Forms.ColumnHeader colOrigine;
    private System.Windows.Forms.ColumnHeader colOra;
    private System.Windows.Forms.ToolStrip barraMessaggi;
    private System.Windows.Forms.ToolStripLabel tslMessaggi;
    private System.Windows.Forms.ToolStripButton tsbSvuotaMessaggi;
}
