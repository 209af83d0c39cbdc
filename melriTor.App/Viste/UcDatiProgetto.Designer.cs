namespace melriTor.App.Viste;

partial class UcDatiProgetto
{
    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Label lblTitolo;
    private System.Windows.Forms.PropertyGrid pgDati;
    private System.Windows.Forms.Panel pnlPiePagina;
    private System.Windows.Forms.TextBox txtPiePagina;
    private System.Windows.Forms.Label lblPiePagina;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lblTitolo = new System.Windows.Forms.Label();
        this.pgDati = new System.Windows.Forms.PropertyGrid();
        this.pnlPiePagina = new System.Windows.Forms.Panel();
        this.txtPiePagina = new System.Windows.Forms.TextBox();
        this.lblPiePagina = new System.Windows.Forms.Label();
        this.pnlPiePagina.SuspendLayout();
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
        this.lblTitolo.Text = "Dati generali del progetto";
        this.lblTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        //
        // pgDati
        //
        this.pgDati.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pgDati.Location = new System.Drawing.Point(0, 36);
        this.pgDati.Name = "pgDati";
        this.pgDati.PropertySort = System.Windows.Forms.PropertySort.Categorized;
        this.pgDati.Size = new System.Drawing.Size(800, 404);
        this.pgDati.TabIndex = 1;
        this.pgDati.ToolbarVisible = false;
        this.pgDati.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgDati_PropertyValueChanged);
        //
        // pnlPiePagina
        //
        this.pnlPiePagina.Controls.Add(this.txtPiePagina);
        this.pnlPiePagina.Controls.Add(this.lblPiePagina);
        this.pnlPiePagina.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlPiePagina.Location = new System.Drawing.Point(0, 440);
        this.pnlPiePagina.Name = "pnlPiePagina";
        this.pnlPiePagina.Padding = new System.Windows.Forms.Padding(8);
        this.pnlPiePagina.Size = new System.Drawing.Size(800, 60);
        this.pnlPiePagina.TabIndex = 2;
        //
        // txtPiePagina
        //
        this.txtPiePagina.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtPiePagina.Location = new System.Drawing.Point(208, 8);
        this.txtPiePagina.Name = "txtPiePagina";
        this.txtPiePagina.Size = new System.Drawing.Size(584, 23);
        this.txtPiePagina.TabIndex = 1;
        this.txtPiePagina.TextChanged += new System.EventHandler(this.txtPiePagina_TextChanged);
        //
        // lblPiePagina
        //
        this.lblPiePagina.Dock = System.Windows.Forms.DockStyle.Left;
        this.lblPiePagina.Location = new System.Drawing.Point(8, 8);
        this.lblPiePagina.Name = "lblPiePagina";
        this.lblPiePagina.Size = new System.Drawing.Size(200, 44);
        this.lblPiePagina.TabIndex = 0;
        this.lblPiePagina.Text = "Piè di pagina generale relazioni:";
        //
        // UcDatiProgetto
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.pgDati);
        this.Controls.Add(this.pnlPiePagina);
        this.Controls.Add(this.lblTitolo);
        this.Name = "UcDatiProgetto";
        this.Size = new System.Drawing.Size(800, 500);
        this.pnlPiePagina.ResumeLayout(false);
        this.pnlPiePagina.PerformLayout();
        this.ResumeLayout(false);
    }
}
