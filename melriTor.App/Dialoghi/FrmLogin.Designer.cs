namespace melriTor.App.Dialoghi;

partial class FrmLogin
{
    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Label lblUtente;
    private System.Windows.Forms.TextBox txtUtente;
    private System.Windows.Forms.Label lblPassword;
    private System.Windows.Forms.TextBox txtPassword;
    private System.Windows.Forms.Label lblRisposta;
    private System.Windows.Forms.Button btnAccedi;
    private System.Windows.Forms.Button btnChiudi;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lblUtente = new System.Windows.Forms.Label();
        this.txtUtente = new System.Windows.Forms.TextBox();
        this.lblPassword = new System.Windows.Forms.Label();
        this.txtPassword = new System.Windows.Forms.TextBox();
        this.lblRisposta = new System.Windows.Forms.Label();
        this.btnAccedi = new System.Windows.Forms.Button();
        this.btnChiudi = new System.Windows.Forms.Button();
        this.SuspendLayout();
        //
        // lblUtente
        //
        this.lblUtente.Location = new System.Drawing.Point(12, 16);
        this.lblUtente.Name = "lblUtente";
        this.lblUtente.Size = new System.Drawing.Size(90, 20);
        this.lblUtente.TabIndex = 0;
        this.lblUtente.Text = "Utente:";
        //
        // txtUtente
        //
        this.txtUtente.Location = new System.Drawing.Point(108, 12);
        this.txtUtente.Name = "txtUtente";
        this.txtUtente.Size = new System.Drawing.Size(260, 23);
        this.txtUtente.TabIndex = 1;
        //
        // lblPassword
        //
        this.lblPassword.Location = new System.Drawing.Point(12, 48);
        this.lblPassword.Name = "lblPassword";
        this.lblPassword.Size = new System.Drawing.Size(90, 20);
        this.lblPassword.TabIndex = 2;
        this.lblPassword.Text = "Password:";
        //
        // txtPassword
        //
        this.txtPassword.Location = new System.Drawing.Point(108, 44);
        this.txtPassword.Name = "txtPassword";
        this.txtPassword.Size = new System.Drawing.Size(260, 23);
        this.txtPassword.TabIndex = 3;
        this.txtPassword.UseSystemPasswordChar = true;
        //
        // lblRisposta
        //
        this.lblRisposta.Location = new System.Drawing.Point(12, 78);
        this.lblRisposta.Name = "lblRisposta";
        this.lblRisposta.Size = new System.Drawing.Size(356, 48);
        this.lblRisposta.TabIndex = 4;
        //
        // btnAccedi
        //
        this.btnAccedi.Location = new System.Drawing.Point(196, 132);
        this.btnAccedi.Name = "btnAccedi";
        this.btnAccedi.Size = new System.Drawing.Size(84, 26);
        this.btnAccedi.TabIndex = 5;
        this.btnAccedi.Text = "Accedi";
        this.btnAccedi.Click += new System.EventHandler(this.btnAccedi_Click);
        //
        // btnChiudi
        //
        this.btnChiudi.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnChiudi.Location = new System.Drawing.Point(284, 132);
        this.btnChiudi.Name = "btnChiudi";
        this.btnChiudi.Size = new System.Drawing.Size(84, 26);
        this.btnChiudi.TabIndex = 6;
        this.btnChiudi.Text = "Chiudi";
        //
        // FrmLogin
        //
        this.AcceptButton = this.btnAccedi;
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnChiudi;
        this.ClientSize = new System.Drawing.Size(380, 170);
        this.Controls.Add(this.lblUtente);
        this.Controls.Add(this.txtUtente);
        this.Controls.Add(this.lblPassword);
        this.Controls.Add(this.txtPassword);
        this.Controls.Add(this.lblRisposta);
        this.Controls.Add(this.btnAccedi);
        this.Controls.Add(this.btnChiudi);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FrmLogin";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Account e licenza";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
