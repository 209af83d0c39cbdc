namespace melriTor.App.Viste;

partial class UcImmagini
{
    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Label lblTitolo;
    private System.Windows.Forms.ToolStrip barra;
    private System.Windows.Forms.ToolStripButton tsbAggiungi;
    private System.Windows.Forms.ToolStripButton tsbRimuovi;
    private System.Windows.Forms.ToolStripButton tsbApri;
    private System.Windows.Forms.SplitContainer split;
    private System.Windows.Forms.ListView lvImmagini;
    private System.Windows.Forms.ColumnHeader colNome;
    private System.Windows.Forms.ColumnHeader colTitolo;
    private System.Windows.Forms.ColumnHeader colRelazione;
    private System.Windows.Forms.ColumnHeader colCapitolo;
    private System.Windows.Forms.ColumnHeader colPercorso;
    private System.Windows.Forms.PropertyGrid pgImmagine;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lblTitolo = new System.Windows.Forms.Label();
        this.barra = new System.Windows.Forms.ToolStrip();
        this.tsbAggiungi = new System.Windows.Forms.ToolStripButton();
        this.tsbRimuovi = new System.Windows.Forms.ToolStripButton();
        this.tsbApri = new System.Windows.Forms.ToolStripButton();
        this.split = new System.Windows.Forms.SplitContainer();
        this.lvImmagini = new System.Windows.Forms.ListView();
        this.colNome = new System.Windows.Forms.ColumnHeader();
        this.colTitolo = new System.Windows.Forms.ColumnHeader();
        this.colRelazione = new System.Windows.Forms.ColumnHeader();
        this.colCapitolo = new System.Windows.Forms.ColumnHeader();
        this.colPercorso = new System.Windows.Forms.ColumnHeader();
        this.pgImmagine = new System.Windows.Forms.PropertyGrid();
        this.barra.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.split)).BeginInit();
        this.split.Panel1.SuspendLayout();
        this.split.Panel2.SuspendLayout();
        this.split.SuspendLayout();
        this.SuspendLayout();
        //
        // lblTitolo
        //
        this.lblTitolo.Dock = System.Windows.Forms.DockStyle.Top;
        this.lblTitolo.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
        this.lblTitolo.Location = new System.Drawing.Point(0, 0);
        this.lblTitolo.Name = "lblTitolo";
        this.lblTitolo.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        this.lblTitolo.Size = new System.Drawing.Size(800, 36);
        this.lblTitolo.TabIndex = 0;
        this.lblTitolo.Text = "Immagini del progetto";
        this.lblTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        //
        // barra
        //
        this.barra.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.barra.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsbAggiungi, this.tsbRimuovi, this.tsbApri });
        this.barra.Location = new System.Drawing.Point(0, 36);
        this.barra.Name = "barra";
        this.barra.Size = new System.Drawing.Size(800, 25);
        this.barra.TabIndex = 1;
        //
        // tsbAggiungi
        //
        this.tsbAggiungi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.tsbAggiungi.Name = "tsbAggiungi";
        this.tsbAggiungi.Size = new System.Drawing.Size(70, 22);
        this.tsbAggiungi.Text = "Aggiungi...";
        this.tsbAggiungi.Click += new System.EventHandler(this.tsbAggiungi_Click);
        //
        // tsbRimuovi
        //
        this.tsbRimuovi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.tsbRimuovi.Name = "tsbRimuovi";
        this.tsbRimuovi.Size = new System.Drawing.Size(56, 22);
        this.tsbRimuovi.Text = "Rimuovi";
        this.tsbRimuovi.Click += new System.EventHandler(this.tsbRimuovi_Click);
        //
        // tsbApri
        //
        this.tsbApri.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.tsbApri.Name = "tsbApri";
        this.tsbApri.Size = new System.Drawing.Size(34, 22);
        this.tsbApri.Text = "Apri";
        this.tsbApri.Click += new System.EventHandler(this.tsbApri_Click);
        //
        // split
        //
        this.split.Dock = System.Windows.Forms.DockStyle.Fill;
        this.split.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
        this.split.Location = new System.Drawing.Point(0, 61);
        this.split.Name = "split";
        //
        // split.Panel1
        //
        this.split.Panel1.Controls.Add(this.lvImmagini);
        //
        // split.Panel2
        //
        this.split.Panel2.Controls.Add(this.pgImmagine);
        this.split.Size = new System.Drawing.Size(800, 439);
        this.split.SplitterDistance = 520;
        this.split.TabIndex = 2;
        //
        // lvImmagini
        //
        this.lvImmagini.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colNome, this.colTitolo, this.colRelazione, this.colCapitolo, this.colPercorso });
        this.lvImmagini.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvImmagini.FullRowSelect = true;
        this.lvImmagini.HideSelection = false;
        this.lvImmagini.Location = new System.Drawing.Point(0, 0);
        this.lvImmagini.Name = "lvImmagini";
        this.lvImmagini.Size = new System.Drawing.Size(520, 439);
        this.lvImmagini.TabIndex = 0;
        this.lvImmagini.UseCompatibleStateImageBehavior = false;
        this.lvImmagini.View = System.Windows.Forms.View.Details;
        this.lvImmagini.SelectedIndexChanged += new System.EventHandler(this.lvImmagini_SelectedIndexChanged);
        //
        // colNome
        //
        this.colNome.Text = "File";
        this.colNome.Width = 140;
        //
        // colTitolo
        //
        this.colTitolo.Text = "Titolo";
        this.colTitolo.Width = 180;
        //
        // colRelazione
        //
        this.colRelazione.Text = "Relazione";
        this.colRelazione.Width = 80;
        //
        // colCapitolo
        //
        this.colCapitolo.Text = "Capitolo";
        this.colCapitolo.Width = 120;
        //
        // colPercorso
        //
        this.colPercorso.Text = "Percorso";
        this.colPercorso.Width = 300;
        //
        // pgImmagine
        //
        this.pgImmagine.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pgImmagine.Location = new System.Drawing.Point(0, 0);
        this.pgImmagine.Name = "pgImmagine";
        this.pgImmagine.Size = new System.Drawing.Size(276, 439);
        this.pgImmagine.TabIndex = 0;
        this.pgImmagine.ToolbarVisible = false;
        this.pgImmagine.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgImmagine_PropertyValueChanged);
        //
        // UcImmagini
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.split);
        this.Controls.Add(this.barra);
        this.Controls.Add(this.lblTitolo);
        this.Name = "UcImmagini";
        this.Size = new System.Drawing.Size(800, 500);
        this.barra.ResumeLayout(false);
        this.barra.PerformLayout();
        this.split.Panel1.ResumeLayout(false);
        this.split.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.split)).EndInit();
        this.split.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
