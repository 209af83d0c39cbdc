namespace melriTor.App.Viste;

partial class UcFileCds
{
    private System.ComponentModel.IContainer components = null;
    private Label lblTitolo;
    private ToolStrip barra;
    private ToolStripButton tsbCartella;
    private ToolStripButton tsbRileggi;
    private ToolStripSeparator tsSep1;
    private ToolStripButton tsbLeggi;
    private ToolStripButton tsbEsportaTesto;
    private Label lblCartella;
    private SplitContainer split;
    private ListView lvStampe;
    private ColumnHeader colFile;
    private ColumnHeader colContenuto;
    private ColumnHeader colData;
    private ColumnHeader colDim;
    private ColumnHeader colStato;
    private SplitContainer splitDxf;
    private ListView lvImpalcati;
    private ColumnHeader colDxfFile;
    private ColumnHeader colDxfPiano;
    private PictureBox picAnteprima;
    private Label lblAnteprima;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        lblTitolo = new Label();
        barra = new ToolStrip();
        tsbCartella = new ToolStripButton();
        tsbRileggi = new ToolStripButton();
        tsSep1 = new ToolStripSeparator();
        tsbLeggi = new ToolStripButton();
        tsbEsportaTesto = new ToolStripButton();
        lblCartella = new Label();
        split = new SplitContainer();
        lvStampe = new ListView();
        colFile = new ColumnHeader();
        colContenuto = new ColumnHeader();
        colData = new ColumnHeader();
        colDim = new ColumnHeader();
        colStato = new ColumnHeader();
        splitDxf = new SplitContainer();
        lvImpalcati = new ListView();
        colDxfFile = new ColumnHeader();
        colDxfPiano = new ColumnHeader();
        picAnteprima = new PictureBox();
        lblAnteprima = new Label();
        barra.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)split).BeginInit();
        split.Panel1.SuspendLayout();
        split.Panel2.SuspendLayout();
        split.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)splitDxf).BeginInit();
        splitDxf.Panel1.SuspendLayout();
        splitDxf.Panel2.SuspendLayout();
        splitDxf.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)picAnteprima).BeginInit();
        SuspendLayout();
        // 
        // lblTitolo
        // 
        lblTitolo.Dock = DockStyle.Top;
        lblTitolo.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
        lblTitolo.Location = new Point(0, 0);
        lblTitolo.Name = "lblTitolo";
        lblTitolo.Padding = new Padding(8, 0, 0, 0);
        lblTitolo.Size = new Size(800, 36);
        lblTitolo.TabIndex = 0;
        lblTitolo.Text = "File di stampa CDS";
        lblTitolo.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // barra
        // 
        barra.GripStyle = ToolStripGripStyle.Hidden;
        barra.Items.AddRange(new ToolStripItem[] { tsbCartella, tsbRileggi, tsSep1, tsbLeggi, tsbEsportaTesto });
        barra.Location = new Point(0, 36);
        barra.Name = "barra";
        barra.Size = new Size(800, 25);
        barra.TabIndex = 1;
        // 
        // tsbCartella
        // 
        tsbCartella.DisplayStyle = ToolStripItemDisplayStyle.Text;
        tsbCartella.Name = "tsbCartella";
        tsbCartella.Size = new Size(110, 22);
        tsbCartella.Text = "Scegli cartella...";
        tsbCartella.Click += tsbCartella_Click;
        // 
        // tsbRileggi
        // 
        tsbRileggi.DisplayStyle = ToolStripItemDisplayStyle.Text;
        tsbRileggi.Name = "tsbRileggi";
        tsbRileggi.Size = new Size(95, 22);
        tsbRileggi.Text = "Aggiorna elenco";
        tsbRileggi.Click += tsbRileggi_Click;
        // 
        // tsSep1
        // 
        tsSep1.Name = "tsSep1";
        tsSep1.Size = new Size(6, 25);
        // 
        // tsbLeggi
        // 
        tsbLeggi.DisplayStyle = ToolStripItemDisplayStyle.Text;
        tsbLeggi.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
        tsbLeggi.Name = "tsbLeggi";
        tsbLeggi.Size = new Size(170, 22);
        tsbLeggi.Text = "Leggi dati dalle stampe spuntate";
        tsbLeggi.Click += tsbLeggi_Click;
        // 
        // tsbEsportaTesto
        // 
        tsbEsportaTesto.Alignment = ToolStripItemAlignment.Right;
        tsbEsportaTesto.DisplayStyle = ToolStripItemDisplayStyle.Text;
        tsbEsportaTesto.Name = "tsbEsportaTesto";
        tsbEsportaTesto.Size = new Size(140, 22);
        tsbEsportaTesto.Text = "Esporta testo stampe";
        tsbEsportaTesto.ToolTipText = "Salva il testo convertito di ogni stampa (verifica dei parser)";
        tsbEsportaTesto.Click += tsbEsportaTesto_Click;
        // 
        // lblCartella
        // 
        lblCartella.Dock = DockStyle.Top;
        lblCartella.ForeColor = SystemColors.GrayText;
        lblCartella.Location = new Point(0, 61);
        lblCartella.Name = "lblCartella";
        lblCartella.Padding = new Padding(8, 0, 0, 0);
        lblCartella.Size = new Size(800, 24);
        lblCartella.TabIndex = 2;
        lblCartella.Text = "Nessuna cartella CDS selezionata.";
        lblCartella.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // split: lista stampe sopra, impalcati DXF sotto
        // 
        split.Dock = DockStyle.Fill;
        split.Location = new Point(0, 85);
        split.Name = "split";
        split.Orientation = Orientation.Horizontal;
        split.Panel1.Controls.Add(lvStampe);
        split.Panel2.Controls.Add(splitDxf);
        split.Size = new Size(800, 415);
        split.SplitterDistance = 230;
        split.TabIndex = 3;
        // 
        // lvStampe
        // 
        lvStampe.CheckBoxes = true;
        lvStampe.Columns.AddRange(new ColumnHeader[] { colFile, colContenuto, colData, colDim, colStato });
        lvStampe.Dock = DockStyle.Fill;
        lvStampe.FullRowSelect = true;
        lvStampe.Location = new Point(0, 0);
        lvStampe.Name = "lvStampe";
        lvStampe.Size = new Size(800, 230);
        lvStampe.TabIndex = 0;
        lvStampe.UseCompatibleStateImageBehavior = false;
        lvStampe.View = View.Details;
        lvStampe.ItemChecked += lvStampe_ItemChecked;
        // 
        // colFile
        // 
        colFile.Text = "File";
        colFile.Width = 140;
        // 
        // colContenuto
        // 
        colContenuto.Text = "Contenuto";
        colContenuto.Width = 260;
        // 
        // colData
        // 
        colData.Text = "Data";
        colData.Width = 120;
        // 
        // colDim
        // 
        colDim.Text = "Dimensione";
        colDim.TextAlign = HorizontalAlignment.Right;
        colDim.Width = 90;
        // 
        // colStato
        // 
        colStato.Text = "Stato";
        colStato.Width = 180;
        // 
        // splitDxf: elenco impalcati a sinistra, anteprima a destra
        // 
        splitDxf.Dock = DockStyle.Fill;
        splitDxf.Location = new Point(0, 0);
        splitDxf.Name = "splitDxf";
        splitDxf.Panel1.Controls.Add(lvImpalcati);
        splitDxf.Panel2.Controls.Add(picAnteprima);
        splitDxf.Panel2.Controls.Add(lblAnteprima);
        splitDxf.Size = new Size(800, 181);
        splitDxf.SplitterDistance = 260;
        splitDxf.TabIndex = 0;
        // 
        // lvImpalcati
        // 
        lvImpalcati.Columns.AddRange(new ColumnHeader[] { colDxfFile, colDxfPiano });
        lvImpalcati.Dock = DockStyle.Fill;
        lvImpalcati.FullRowSelect = true;
        lvImpalcati.Location = new Point(0, 0);
        lvImpalcati.MultiSelect = false;
        lvImpalcati.Name = "lvImpalcati";
        lvImpalcati.Size = new Size(260, 181);
        lvImpalcati.TabIndex = 0;
        lvImpalcati.UseCompatibleStateImageBehavior = false;
        lvImpalcati.View = View.Details;
        lvImpalcati.SelectedIndexChanged += lvImpalcati_SelectedIndexChanged;
        // 
        // colDxfFile
        // 
        colDxfFile.Text = "Impalcati DXF";
        colDxfFile.Width = 130;
        // 
        // colDxfPiano
        // 
        colDxfPiano.Text = "Piano";
        colDxfPiano.Width = 100;
        // 
        // picAnteprima
        // 
        picAnteprima.BackColor = SystemColors.Window;
        picAnteprima.Dock = DockStyle.Fill;
        picAnteprima.Location = new Point(0, 20);
        picAnteprima.Name = "picAnteprima";
        picAnteprima.Size = new Size(536, 161);
        picAnteprima.SizeMode = PictureBoxSizeMode.Zoom;
        picAnteprima.TabIndex = 1;
        picAnteprima.TabStop = false;
        // 
        // lblAnteprima
        // 
        lblAnteprima.Dock = DockStyle.Top;
        lblAnteprima.ForeColor = SystemColors.GrayText;
        lblAnteprima.Location = new Point(0, 0);
        lblAnteprima.Name = "lblAnteprima";
        lblAnteprima.Size = new Size(536, 20);
        lblAnteprima.TabIndex = 0;
        // 
        // UcFileCds
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(split);
        Controls.Add(lblCartella);
        Controls.Add(barra);
        Controls.Add(lblTitolo);
        Name = "UcFileCds";
        Size = new Size(800, 500);
        barra.ResumeLayout(false);
        barra.PerformLayout();
        split.Panel1.ResumeLayout(false);
        split.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)split).EndInit();
        split.ResumeLayout(false);
        splitDxf.Panel1.ResumeLayout(false);
        splitDxf.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)splitDxf).EndInit();
        splitDxf.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)picAnteprima).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
