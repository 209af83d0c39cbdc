namespace melriTor.App.Dialoghi;

partial class FrmImpostazioniStampa
{
    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.ListBox lstRelazioni;
    private System.Windows.Forms.PropertyGrid pgImpostazioni;
    private System.Windows.Forms.Panel pnlBasso;
    private System.Windows.Forms.Label lblPiePagina;
    private System.Windows.Forms.TextBox txtPiePagina;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnAnnulla;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lstRelazioni = new System.Windows.Forms.ListBox();
        this.pgImpostazioni = new System.Windows.Forms.PropertyGrid();
        this.pnlBasso = new System.Windows.Forms.Panel();
        this.lblPiePagina = new System.Windows.Forms.Label();
        this.txtPiePagina = new System.Windows.Forms.TextBox();
        this.btnOk = new System.Windows.Forms.Button();
        this.btnAnnulla = new System.Windows.Forms.Button();
        this.pnlBasso.SuspendLayout();
        this.SuspendLayout();
        //
        // lstRelazioni
        //
        this.lstRelazioni.Dock = System.Windows.Forms.DockStyle.Left;
        this.lstRelazioni.Location = new System.Drawing.Point(0, 0);
        this.lstRelazioni.Name = "lstRelazioni";
        this.lstRelazioni.Size = new System.Drawing.Size(140, 400);
        this.lstRelazioni.TabIndex = 0;
        this.lstRelazioni.SelectedIndexChanged += new System.EventHandler(this.lstRelazioni_SelectedIndexChanged);
        //
        // pgImpostazioni
        //
        this.pgImpostazioni.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pgImpostazioni.Location = new System.Drawing.Point(140, 0);
        this.pgImpostazioni.Name = "pgImpostazioni";
        this.pgImpostazioni.Size = new System.Drawing.Size(460, 400);
        this.pgImpostazioni.TabIndex = 1;
        this.pgImpostazioni.ToolbarVisible = false;
        //
        // pnlBasso
        //
        this.pnlBasso.Controls.Add(this.lblPiePagina);
        this.pnlBasso.Controls.Add(this.txtPiePagina);
        this.pnlBasso.Controls.Add(this.btnOk);
        this.pnlBasso.Controls.Add(this.btnAnnulla);
        this.pnlBasso.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlBasso.Location = new System.Drawing.Point(0, 400);
        this.pnlBasso.Name = "pnlBasso";
        this.pnlBasso.Size = new System.Drawing.Size(600, 80);
        this.pnlBasso.TabIndex = 2;
        //
        // lblPiePagina
        //
        this.lblPiePagina.Location = new System.Drawing.Point(8, 8);
        this.lblPiePagina.Name = "lblPiePagina";
        this.lblPiePagina.Size = new System.Drawing.Size(400, 18);
        this.lblPiePagina.TabIndex = 0;
        this.lblPiePagina.Text = "Piè di pagina generale (%%pie_pagina_generale%%):";
        //
        // txtPiePagina
        //
        this.txtPiePagina.Location = new System.Drawing.Point(8, 28);
        this.txtPiePagina.Name = "txtPiePagina";
        this.txtPiePagina.Size = new System.Drawing.Size(584, 23);
        this.txtPiePagina.TabIndex = 1;
        //
        // btnOk
        //
        this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOk.Location = new System.Drawing.Point(424, 54);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(80, 24);
        this.btnOk.TabIndex = 2;
        this.btnOk.Text = "OK";
        this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        //
        // btnAnnulla
        //
        this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnAnnulla.Location = new System.Drawing.Point(512, 54);
        this.btnAnnulla.Name = "btnAnnulla";
        this.btnAnnulla.Size = new System.Drawing.Size(80, 24);
        this.btnAnnulla.TabIndex = 3;
        this.btnAnnulla.Text = "Annulla";
        //
        // FrmImpostazioniStampa
        //
        this.AcceptButton = this.btnOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnAnnulla;
        this.ClientSize = new System.Drawing.Size(600, 480);
        this.Controls.Add(this.pgImpostazioni);
        this.Controls.Add(this.lstRelazioni);
        this.Controls.Add(this.pnlBasso);
        this.Name = "FrmImpostazioniStampa";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Impostazioni di stampa delle relazioni";
        this.pnlBasso.ResumeLayout(false);
        this.pnlBasso.PerformLayout();
        this.ResumeLayout(false);
    }
}
