namespace melriTor.App;

partial class FrmStampa1x
{
    /// <summary> Required designer variable. </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> Clean up any resources being used. </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.tlpPrincipale = new System.Windows.Forms.TableLayoutPanel();
        this.lblCartellaDoc = new System.Windows.Forms.Label();
        this.cmbCartellaDoc = new System.Windows.Forms.ComboBox();
        this.btnSfogliaDoc = new System.Windows.Forms.Button();
        this.btnCerca = new System.Windows.Forms.Button();
        this.lblKrel = new System.Windows.Forms.Label();
        this.txtKrel = new System.Windows.Forms.TextBox();
        this.btnSfogliaKrel = new System.Windows.Forms.Button();
        this.lblUscita = new System.Windows.Forms.Label();
        this.txtUscita = new System.Windows.Forms.TextBox();
        this.btnSfogliaUscita = new System.Windows.Forms.Button();
        this.lvRelazioni = new System.Windows.Forms.ListView();
        this.colNome = new System.Windows.Forms.ColumnHeader();
        this.colDescrizione = new System.Windows.Forms.ColumnHeader();
        this.colTitolo = new System.Windows.Forms.ColumnHeader();
        this.colData = new System.Windows.Forms.ColumnHeader();
        this.colNota = new System.Windows.Forms.ColumnHeader();
        this.flpComandi = new System.Windows.Forms.FlowLayoutPanel();
        this.btnStampa = new System.Windows.Forms.Button();
        this.btnApriCartella = new System.Windows.Forms.Button();
        this.chkApriAlTermine = new System.Windows.Forms.CheckBox();
        this.chkAggiornaSommario = new System.Windows.Forms.CheckBox();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.btnNessuna = new System.Windows.Forms.Button();
        this.btnTutte = new System.Windows.Forms.Button();
        this.txtMessaggi = new System.Windows.Forms.TextBox();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.lblStato = new System.Windows.Forms.ToolStripStatusLabel();
        this.barraProgresso = new System.Windows.Forms.ToolStripProgressBar();
        this.dlgCartella = new System.Windows.Forms.FolderBrowserDialog();
        this.dlgKrel = new System.Windows.Forms.OpenFileDialog();
        this.tlpPrincipale.SuspendLayout();
        this.flpComandi.SuspendLayout();
        this.statusStrip.SuspendLayout();
        this.SuspendLayout();
        //
        // tlpPrincipale
        //
        this.tlpPrincipale.ColumnCount = 4;
        this.tlpPrincipale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());              // 0 etichetta
        this.tlpPrincipale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F)); // 1 campo
        this.tlpPrincipale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());              // 2 Sfoglia
        this.tlpPrincipale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());              // 3 Cerca
        this.tlpPrincipale.Controls.Add(this.lblCartellaDoc, 0, 0);
        this.tlpPrincipale.Controls.Add(this.cmbCartellaDoc, 1, 0);
        this.tlpPrincipale.Controls.Add(this.btnSfogliaDoc, 2, 0);
        this.tlpPrincipale.Controls.Add(this.btnCerca, 3, 0);
        this.tlpPrincipale.Controls.Add(this.lblKrel, 0, 1);
        this.tlpPrincipale.Controls.Add(this.txtKrel, 1, 1);
        this.tlpPrincipale.Controls.Add(this.btnSfogliaKrel, 2, 1);
        this.tlpPrincipale.Controls.Add(this.lblUscita, 0, 2);
        this.tlpPrincipale.Controls.Add(this.txtUscita, 1, 2);
        this.tlpPrincipale.Controls.Add(this.btnSfogliaUscita, 2, 2);
        this.tlpPrincipale.Controls.Add(this.lvRelazioni, 0, 3);
        this.tlpPrincipale.Controls.Add(this.flpComandi, 0, 4);
        this.tlpPrincipale.Controls.Add(this.txtMessaggi, 0, 5);
        this.tlpPrincipale.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tlpPrincipale.Location = new System.Drawing.Point(0, 0);
        this.tlpPrincipale.Name = "tlpPrincipale";
        this.tlpPrincipale.Padding = new System.Windows.Forms.Padding(8);
        this.tlpPrincipale.RowCount = 6;
        this.tlpPrincipale.RowStyles.Add(new System.Windows.Forms.RowStyle());                    // cartella
        this.tlpPrincipale.RowStyles.Add(new System.Windows.Forms.RowStyle());                    // krel
        this.tlpPrincipale.RowStyles.Add(new System.Windows.Forms.RowStyle());                    // uscita
        this.tlpPrincipale.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F)); // elenco
        this.tlpPrincipale.RowStyles.Add(new System.Windows.Forms.RowStyle());                    // comandi
        this.tlpPrincipale.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F)); // messaggi
        this.tlpPrincipale.Size = new System.Drawing.Size(884, 539);
        this.tlpPrincipale.TabIndex = 0;
        //
        // lblCartellaDoc
        //
        this.lblCartellaDoc.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblCartellaDoc.AutoSize = true;
        this.lblCartellaDoc.Name = "lblCartellaDoc";
        this.lblCartellaDoc.Text = "Cartella doc melriTor 1.x:";
        //
        // cmbCartellaDoc
        //
        this.cmbCartellaDoc.Dock = System.Windows.Forms.DockStyle.Fill;
        this.cmbCartellaDoc.Name = "cmbCartellaDoc";
        this.cmbCartellaDoc.TabIndex = 1;
        this.cmbCartellaDoc.SelectedIndexChanged += new System.EventHandler(this.cmbCartellaDoc_SelectedIndexChanged);
        this.cmbCartellaDoc.Validated += new System.EventHandler(this.cmbCartellaDoc_Validated);
        //
        // btnSfogliaDoc
        //
        this.btnSfogliaDoc.AutoSize = true;
        this.btnSfogliaDoc.Name = "btnSfogliaDoc";
        this.btnSfogliaDoc.TabIndex = 2;
        this.btnSfogliaDoc.Text = "Sfoglia...";
        this.btnSfogliaDoc.Click += new System.EventHandler(this.btnSfogliaDoc_Click);
        //
        // btnCerca
        //
        this.btnCerca.AutoSize = true;
        this.btnCerca.Name = "btnCerca";
        this.btnCerca.TabIndex = 3;
        this.btnCerca.Text = "Cerca di nuovo";
        this.btnCerca.Click += new System.EventHandler(this.btnCerca_Click);
        //
        // lblKrel
        //
        this.lblKrel.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblKrel.AutoSize = true;
        this.lblKrel.Name = "lblKrel";
        this.lblKrel.Text = "Progetto .krel (facoltativo):";
        //
        // txtKrel
        //
        this.txtKrel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtKrel.Name = "txtKrel";
        this.txtKrel.TabIndex = 4;
        //
        // btnSfogliaKrel
        //
        this.btnSfogliaKrel.AutoSize = true;
        this.btnSfogliaKrel.Name = "btnSfogliaKrel";
        this.btnSfogliaKrel.TabIndex = 5;
        this.btnSfogliaKrel.Text = "Sfoglia...";
        this.btnSfogliaKrel.Click += new System.EventHandler(this.btnSfogliaKrel_Click);
        //
        // lblUscita
        //
        this.lblUscita.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblUscita.AutoSize = true;
        this.lblUscita.Name = "lblUscita";
        this.lblUscita.Text = "Cartella di uscita:";
        //
        // txtUscita
        //
        this.txtUscita.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtUscita.Name = "txtUscita";
        this.txtUscita.TabIndex = 6;
        //
        // btnSfogliaUscita
        //
        this.btnSfogliaUscita.AutoSize = true;
        this.btnSfogliaUscita.Name = "btnSfogliaUscita";
        this.btnSfogliaUscita.TabIndex = 7;
        this.btnSfogliaUscita.Text = "Sfoglia...";
        this.btnSfogliaUscita.Click += new System.EventHandler(this.btnSfogliaUscita_Click);
        //
        // lvRelazioni
        //
        this.lvRelazioni.CheckBoxes = true;
        this.lvRelazioni.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNome, this.colDescrizione, this.colTitolo, this.colData, this.colNota});
        this.tlpPrincipale.SetColumnSpan(this.lvRelazioni, 4);
        this.lvRelazioni.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvRelazioni.FullRowSelect = true;
        this.lvRelazioni.Name = "lvRelazioni";
        this.lvRelazioni.TabIndex = 8;
        this.lvRelazioni.View = System.Windows.Forms.View.Details;
        this.lvRelazioni.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvRelazioni_ItemChecked);
        //
        // colNome
        //
        this.colNome.Text = "Relazione";
        this.colNome.Width = 90;
        //
        // colDescrizione
        //
        this.colDescrizione.Text = "Descrizione";
        this.colDescrizione.Width = 230;
        //
        // colTitolo
        //
        this.colTitolo.Text = "Titolo";
        this.colTitolo.Width = 280;
        //
        // colData
        //
        this.colData.Text = "Compilata il";
        this.colData.Width = 120;
        //
        // colNota
        //
        this.colNota.Text = "Note";
        this.colNota.Width = 140;
        //
        // flpComandi
        //
        this.flpComandi.AutoSize = true;
        this.tlpPrincipale.SetColumnSpan(this.flpComandi, 4);
        this.flpComandi.Controls.Add(this.btnStampa);
        this.flpComandi.Controls.Add(this.btnApriCartella);
        this.flpComandi.Controls.Add(this.chkApriAlTermine);
        this.flpComandi.Controls.Add(this.chkAggiornaSommario);
        this.flpComandi.Controls.Add(this.btnNessuna);
        this.flpComandi.Controls.Add(this.btnTutte);
        this.flpComandi.Dock = System.Windows.Forms.DockStyle.Fill;
        this.flpComandi.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
        this.flpComandi.Name = "flpComandi";
        //
        // btnStampa
        //
        this.btnStampa.AutoSize = true;
        this.btnStampa.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
        this.btnStampa.Name = "btnStampa";
        this.btnStampa.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
        this.btnStampa.TabIndex = 12;
        this.btnStampa.Text = "Stampa .docx";
        this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
        //
        // btnApriCartella
        //
        this.btnApriCartella.AutoSize = true;
        this.btnApriCartella.Name = "btnApriCartella";
        this.btnApriCartella.TabIndex = 11;
        this.btnApriCartella.Text = "Apri cartella di uscita";
        this.btnApriCartella.Click += new System.EventHandler(this.btnApriCartella_Click);
        //
        // chkApriAlTermine
        //
        this.chkApriAlTermine.AutoSize = true;
        this.chkApriAlTermine.Checked = true;
        this.chkApriAlTermine.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkApriAlTermine.Margin = new System.Windows.Forms.Padding(3, 7, 12, 3);
        this.chkApriAlTermine.Name = "chkApriAlTermine";
        this.chkApriAlTermine.TabIndex = 10;
        this.chkApriAlTermine.Text = "Apri la cartella al termine";
        //
        // chkAggiornaSommario
        //
        this.chkAggiornaSommario.AutoSize = true;
        this.chkAggiornaSommario.Checked = true;
        this.chkAggiornaSommario.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkAggiornaSommario.Margin = new System.Windows.Forms.Padding(3, 7, 12, 3);
        this.chkAggiornaSommario.Name = "chkAggiornaSommario";
        this.chkAggiornaSommario.TabIndex = 10;
        this.chkAggiornaSommario.Text = "Numeri di pagina del sommario all'apertura in Word";
        this.toolTip.SetToolTip(this.chkAggiornaSommario,
            "Attivo: Word aggiorna sommario e numeri di pagina all'apertura, ma prima chiede conferma\r\n" +
            "(\"Questo documento contiene campi che possono fare riferimento ad altri file...\": rispondere Sì).\r\n" +
            "Disattivo: nessuna richiesta; il sommario ha i titoli senza numeri di pagina,\r\n" +
            "da aggiornare in Word con clic destro sul sommario → Aggiorna campo (oppure F9).");
        //
        // btnNessuna
        //
        this.btnNessuna.AutoSize = true;
        this.btnNessuna.Name = "btnNessuna";
        this.btnNessuna.TabIndex = 9;
        this.btnNessuna.Text = "Nessuna";
        this.btnNessuna.Click += new System.EventHandler(this.btnNessuna_Click);
        //
        // btnTutte
        //
        this.btnTutte.AutoSize = true;
        this.btnTutte.Name = "btnTutte";
        this.btnTutte.TabIndex = 8;
        this.btnTutte.Text = "Seleziona tutte";
        this.btnTutte.Click += new System.EventHandler(this.btnTutte_Click);
        //
        // txtMessaggi
        //
        this.tlpPrincipale.SetColumnSpan(this.txtMessaggi, 4);
        this.txtMessaggi.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtMessaggi.Font = new System.Drawing.Font("Consolas", 9F);
        this.txtMessaggi.Multiline = true;
        this.txtMessaggi.Name = "txtMessaggi";
        this.txtMessaggi.ReadOnly = true;
        this.txtMessaggi.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.txtMessaggi.WordWrap = false;
        this.txtMessaggi.TabIndex = 13;
        //
        // statusStrip
        //
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStato, this.barraProgresso});
        this.statusStrip.Name = "statusStrip";
        //
        // lblStato
        //
        this.lblStato.Name = "lblStato";
        this.lblStato.Spring = true;
        this.lblStato.Text = "Pronto";
        this.lblStato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        //
        // barraProgresso
        //
        this.barraProgresso.Name = "barraProgresso";
        this.barraProgresso.Size = new System.Drawing.Size(160, 16);
        this.barraProgresso.Visible = false;
        //
        // dlgKrel
        //
        this.dlgKrel.Filter = "Progetto melriTor (*.krel)|*.krel|Tutti i file (*.*)|*.*";
        this.dlgKrel.Title = "Progetto melriTor";
        //
        // FrmStampa1x
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(884, 561);
        this.Controls.Add(this.tlpPrincipale);
        this.Controls.Add(this.statusStrip);
        this.MinimumSize = new System.Drawing.Size(700, 450);
        this.Name = "FrmStampa1x";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "melriTor 2.0 - Stampa relazioni compilate";
        this.Load += new System.EventHandler(this.FrmStampa1x_Load);
        this.tlpPrincipale.ResumeLayout(false);
        this.tlpPrincipale.PerformLayout();
        this.flpComandi.ResumeLayout(false);
        this.flpComandi.PerformLayout();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.TableLayoutPanel tlpPrincipale;
    private System.Windows.Forms.Label lblCartellaDoc;
    private System.Windows.Forms.ComboBox cmbCartellaDoc;
    private System.Windows.Forms.Button btnSfogliaDoc;
    private System.Windows.Forms.Button btnCerca;
    private System.Windows.Forms.Label lblKrel;
    private System.Windows.Forms.TextBox txtKrel;
    private System.Windows.Forms.Button btnSfogliaKrel;
    private System.Windows.Forms.Label lblUscita;
    private System.Windows.Forms.TextBox txtUscita;
    private System.Windows.Forms.Button btnSfogliaUscita;
    private System.Windows.Forms.ListView lvRelazioni;
    private System.Windows.Forms.ColumnHeader colNome;
    private System.Windows.Forms.ColumnHeader colDescrizione;
    private System.Windows.Forms.ColumnHeader colTitolo;
    private System.Windows.Forms.ColumnHeader colData;
    private System.Windows.Forms.ColumnHeader colNota;
    private System.Windows.Forms.FlowLayoutPanel flpComandi;
    private System.Windows.Forms.Button btnStampa;
    private System.Windows.Forms.Button btnApriCartella;
    private System.Windows.Forms.CheckBox chkApriAlTermine;
    private System.Windows.Forms.CheckBox chkAggiornaSommario;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Button btnNessuna;
    private System.Windows.Forms.Button btnTutte;
    private System.Windows.Forms.TextBox txtMessaggi;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel lblStato;
    private System.Windows.Forms.ToolStripProgressBar barraProgresso;
    private System.Windows.Forms.FolderBrowserDialog dlgCartella;
    private System.Windows.Forms.OpenFileDialog dlgKrel;
}
