/*
 * Takes a user name and password and checks them with MatrixMobile.SignInUser. Only a true result
 * sets DialogResult.OK and closes the form. A false result or any exception shows a message, then
 * the password is cleared and refocused while the user name is kept. Cancel closes through its
 * button's DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Asks for the user name and password at start; OK only once the server accepted them.
    /// </summary>
    public class SignIn : Form
    {
        private Label label1;
        private TextBox txtUserName;
        private Label label2;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public SignIn()
        {
            InitializeComponent();
        }

        private void SignIn_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            // Prefills the name last used, so only the password needs typing.
            txtUserName.Text = MatrixMobile.CurrentUserName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The user name is trimmed but the password is sent exactly as typed.
                if (MatrixMobile.SignInUser(txtUserName.Text.Trim(), txtPassword.Text))
                {
                    DialogResult = DialogResult.OK;
                    return;
                }
                MessageBox.Show("The user name or password is not valid.", "Sign In", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            catch (Exception ex)
            {
                // Any exception from the check is reported as an unreachable server, with its
                // message appended.
                MessageBox.Show("The server cannot be reached:\n\n" + ex.Message, "Sign In", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            txtPassword.Text = "";
            txtPassword.Focus();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtUserName = new TextBox();
            this.label2 = new Label();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new Point(8, 10);
            this.label1.Size = new Size(224, 18);
            this.label1.Text = "User Name:";
            this.txtUserName.Location = new Point(8, 30);
            this.txtUserName.Size = new Size(224, 21);
            this.txtUserName.TabIndex = 0;
            this.label2.Location = new Point(8, 60);
            this.label2.Size = new Size(224, 18);
            this.label2.Text = "Password:";
            this.txtPassword.Location = new Point(8, 80);
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(224, 21);
            this.txtPassword.TabIndex = 1;
            this.btnOK.Location = new Point(8, 116);
            this.btnOK.Size = new Size(104, 30);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Sign In";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(128, 116);
            this.btnCancel.Size = new Size(104, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(240, 156);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sign In";
            this.Load += new EventHandler(this.SignIn_Load);
            this.ResumeLayout(false);
        }
    }
}
