namespace melriTor.App.Viste;

partial class UcInizio
{
    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Label lblTitolo;
    private System.Windows.Forms.Label lblDescrizione;
    private System.Windows.Forms.Button btnNuovo;
    private System.Windows.Forms.Button btnApri;
    private System.Windows.Forms.Button btnCds;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lblTitolo = new System.Windows.Forms.Label();
        this.lblDescrizione = new System.Windows.Forms.Label();
        this.btnNuovo = new System.Windows.Forms.Button();
        this.btnApri = new System.Windows.Forms.Button();
        this.btnCds = new System.Windows.Forms.Button();
        this.SuspendLayout();
        //
        // lblTitolo
        //
        this.lblTitolo.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold);
        this.lblTitolo.Location = new System.Drawing.Point(24, 24);
        this.lblTitolo.Name = "lblTitolo";
        this.lblTitolo.Size = new System.Drawing.Size(600, 36);
        this.lblTitolo.TabIndex = 0;
        this.lblTitolo.Text = "melriTor 2.0";
        //
        // lblDescrizione
        //
        this.lblDescrizione.Location = new System.Drawing.Point(24, 64);
        this.lblDescrizione.Name = "lblDescrizione";
        this.lblDescrizione.Size = new System.Drawing.Size(600, 40);
        this.lblDescrizione.TabIndex = 1;
        this.lblDescrizione.Text = "Redazione delle relazioni NTC da un progetto CDS: crea o apri un progetto, poi collega la cartella dell'analisi CDS.";
        //
        // btnNuovo
        //
        this.btnNuovo.Location = new System.Drawing.Point(24, 116);
        this.btnNuovo.Name = "btnNuovo";
        this.btnNuovo.Size = new System.Drawing.Size(220, 32);
        this.btnNuovo.TabIndex = 2;
        this.btnNuovo.Text = "Nuovo progetto";
        this.btnNuovo.Click += new System.EventHandler(this.btnNuovo_Click);
        //
        // btnApri
        //
        this.btnApri.Location = new System.Drawing.Point(24, 156);
        this.btnApri.Name = "btnApri";
        this.btnApri.Size = new System.Drawing.Size(220, 32);
        this.btnApri.TabIndex = 3;
        this.btnApri.Text = "Apri progetto (.krel)...";
        this.btnApri.Click += new System.EventHandler(this.btnApri_Click);
        //
        // btnCds
        //
        this.btnCds.Location = new System.Drawing.Point(24, 196);
        this.btnCds.Name = "btnCds";
        this.btnCds.Size = new System.Drawing.Size(220, 32);
        this.btnCds.TabIndex = 4;
        this.btnCds.Text = "Cartella progetto CDS...";
        this.btnCds.Click += new System.EventHandler(this.btnCds_Click);
        //
        // UcInizio
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.btnCds);
        this.Controls.Add(this.btnApri);
        this.Controls.Add(this.btnNuovo);
        this.Controls.Add(this.lblDescrizione);
        this.Controls.Add(this.lblTitolo);
        this.Name = "UcInizio";
        this.Size = new System.Drawing.Size(800, 500);
        this.ResumeLayout(false);
    }
}
