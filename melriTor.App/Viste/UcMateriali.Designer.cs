namespace melriTor.App.Viste;

partial class UcMateriali
{
    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Label lblTitolo;
    private System.Windows.Forms.Label lblAvviso;
    private System.Windows.Forms.ListView lvMateriali;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        if (disposing) _grassetto?.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lblTitolo = new System.Windows.Forms.Label();
        this.lblAvviso = new System.Windows.Forms.Label();
        this.lvMateriali = new System.Windows.Forms.ListView();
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
        this.lblTitolo.Text = "Dettaglio materiali (RM)";
        this.lblTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        //
        // lblAvviso
        //
        this.lblAvviso.Dock = System.Windows.Forms.DockStyle.Top;
        this.lblAvviso.Location = new System.Drawing.Point(0, 36);
        this.lblAvviso.Name = "lblAvviso";
        this.lblAvviso.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
        this.lblAvviso.Size = new System.Drawing.Size(800, 28);
        this.lblAvviso.TabIndex = 1;
        this.lblAvviso.Text = "Nessun materiale: leggere prima i dati CDS (Progetto > Leggi dati CDS, F5).";
        this.lblAvviso.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        //
        // lvMateriali
        //
        this.lvMateriali.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvMateriali.FullRowSelect = true;
        this.lvMateriali.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
        this.lvMateriali.Location = new System.Drawing.Point(0, 64);
        this.lvMateriali.Name = "lvMateriali";
        this.lvMateriali.Size = new System.Drawing.Size(800, 436);
        this.lvMateriali.TabIndex = 2;
        this.lvMateriali.UseCompatibleStateImageBehavior = false;
        this.lvMateriali.View = System.Windows.Forms.View.Details;
        //
        // UcMateriali
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.lvMateriali);
        this.Controls.Add(this.lblAvviso);
        this.Controls.Add(this.lblTitolo);
        this.Name = "UcMateriali";
        this.Size = new System.Drawing.Size(800, 500);
        this.ResumeLayout(false);
    }
}
