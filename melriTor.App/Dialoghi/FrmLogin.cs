/*
 * Asks the account server to sign in with the entered user name and password, and shows its reply
 * in the dialog.
 */
using System;
using System.Windows.Forms;
using melriTor.App.Servizi;

namespace melriTor.App.Dialoghi;

/// <summary>Account e licenza: accesso al server degli account con utente e password.</summary>
public partial class FrmLogin : Form
{
    public FrmLogin() => InitializeComponent();

    private void btnAccedi_Click(object sender, EventArgs e)
    {
        // The user name is trimmed but the password is checked and sent exactly as typed. Focus
        // goes to the user name when it is empty, otherwise to the password.
        if (txtUtente.Text.Trim().Length == 0 || txtPassword.Text.Length == 0)
        {
            lblRisposta.Text = "Inserire utente e password.";
            (txtUtente.Text.Trim().Length == 0 ? txtUtente : txtPassword).Focus();
            return;
        }
        lblRisposta.Text = ServerAccount.Accedi(txtUtente.Text.Trim(), txtPassword.Text).Risposta;
    }
}
