namespace melriTor.App.Viste;

partial class UcRelazione
{
    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Label lblTitolo;
    private System.Windows.Forms.ToolStrip barra;
    private System.Windows.Forms.ToolStripButton btnAnteprima;
    private System.Windows.Forms.SplitContainer split;
    private System.Windows.Forms.PropertyGrid pgImpostazioni;
    private System.Windows.Forms.ListView lvVariabili;
    private System.Windows.Forms.ColumnHeader colVariabile;
    private System.Windows.Forms.ColumnHeader colValore;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lblTitolo = new System.Windows.Forms.Label();
        this.barra = new System.Windows.Forms.ToolStrip();
        this.btnAnteprima = new System.Windows.Forms.ToolStripButton();
        this.split = new System.Windows.Forms.SplitContainer();
        this.pgImpostazioni = new System.Windows.Forms.PropertyGrid();
        this.lvVariabili = new System.Windows.Forms.ListView();
        this.colVariabile = new System.Windows.Forms.ColumnHeader();
        this.colValore = new System.Windows.Forms.ColumnHeader();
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
        this.lblTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        //
        // barra
        //
        this.barra.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.barra.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnAnteprima });
        this.barra.Location = new System.Drawing.Point(0, 36);
        this.barra.Name = "barra";
        this.barra.Size = new System.Drawing.Size(800, 25);
        this.barra.TabIndex = 1;
        //
        // btnAnteprima
        //
        this.btnAnteprima.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.btnAnteprima.Name = "btnAnteprima";
        this.btnAnteprima.Size = new System.Drawing.Size(70, 22);
        this.btnAnteprima.Text = "Anteprima";
        this.btnAnteprima.Click += new System.EventHandler(this.btnAnteprima_Click);
        //
        // split
        //
        this.split.Dock = System.Windows.Forms.DockStyle.Fill;
        this.split.Location = new System.Drawing.Point(0, 61);
        this.split.Name = "split";
        //
        // split.Panel1
        //
        this.split.Panel1.Controls.Add(this.pgImpostazioni);
        //
        // split.Panel2
        //
        this.split.Panel2.Controls.Add(this.lvVariabili);
        this.split.Size = new System.Drawing.Size(800, 439);
        this.split.SplitterDistance = 380;
        this.split.TabIndex = 2;
        //
        // pgImpostazioni
        //
        this.pgImpostazioni.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pgImpostazioni.Location = new System.Drawing.Point(0, 0);
        this.pgImpostazioni.Name = "pgImpostazioni";
        this.pgImpostazioni.Size = new System.Drawing.Size(380, 439);
        this.pgImpostazioni.TabIndex = 0;
        this.pgImpostazioni.ToolbarVisible = false;
        this.pgImpostazioni.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgImpostazioni_PropertyValueChanged);
        //
        // lvVariabili
        //
        this.lvVariabili.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colVariabile, this.colValore });
        this.lvVariabili.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvVariabili.FullRowSelect = true;
        this.lvVariabili.Location = new System.Drawing.Point(0, 0);
        this.lvVariabili.Name = "lvVariabili";
        this.lvVariabili.Size = new System.Drawing.Size(416, 439);
        this.lvVariabili.TabIndex = 0;
        this.lvVariabili.UseCompatibleStateImageBehavior = false;
        this.lvVariabili.View = System.Windows.Forms.View.Details;
        //
        // colVariabile
        //
        this.colVariabile.Text = "Variabile del modello";
        this.colVariabile.Width = 200;
        //
        // colValore
        //
        this.colValore.Text = "Valore";
        this.colValore.Width = 200;
        //
        // UcRelazione
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.split);
        this.Controls.Add(this.barra);
        this.Controls.Add(this.lblTitolo);
        this.Name = "UcRelazione";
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
