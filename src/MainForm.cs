/*
 * Builds a window of labelled text boxes under a toolbar and turns each toolbar click into one
 * call. Open only fills in the database path. Encrypt and Decrypt read the user name, password and
 * Text boxes and write the result back into the Text box. Delete hands the entry ID, user name,
 * password and database path to Modify together with a parameterized DELETE statement. Every
 * handler reads the boxes when it is clicked, so whatever they hold at that moment is what gets
 * used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Password_Manager.Properties;

namespace Password_Manager
{
    class MainForm : Form
    {
        Security security = new Security();
        Modify modify = new Modify();

        TextBox txtUserName, txtPassword, txtText, txtDatabase, txtEntryID;

        public MainForm()
        {
            Text = "Password Manager";
            Icon = Resources.document_encrypt1;
            ClientSize = new Size(440, 270);

            // Rows sit 30 pixels apart, and the 80-pixel Text box pushes Database down to 190 (100
            // + 80 + 10). The rows start at 40 so they clear the toolbar, which docks at the top
            // by default.
            txtUserName = AddField("User name", 40, 20);
            txtPassword = AddField("Password", 70, 20);
            txtPassword.UseSystemPasswordChar = true;
            txtText = AddField("Text", 100, 80);
            txtDatabase = AddField("Database", 190, 20);
            txtEntryID = AddField("Entry ID", 220, 20);

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add("Open", Resources.document_open, btnOpen_Click);
            toolStrip.Items.Add("Encrypt", Resources.document_encrypt, btnEncrypt_Click);
            toolStrip.Items.Add("Decrypt", Resources.document_decrypt, btnDecrypt_Click);
            toolStrip.Items.Add("Delete", Resources.edit_delete, btnDelete_Click);
            Controls.Add(toolStrip);
        }

        //a label with its text box beside it, multiline when it is taller than one line
        TextBox AddField(string label, int top, int height)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, top + 3), AutoSize = true });
            // Only a height above 20 makes a box multiline, so the Text box is the only multiline
            // one here. The vertical scroll bar shows only on that box. The label sits 3 pixels
            // lower so its text lines up with the box.
            TextBox textBox = new TextBox { Multiline = height > 20, ScrollBars = ScrollBars.Vertical, Location = new Point(90, top), Size = new Size(340, height) };
            Controls.Add(textBox);
            return textBox;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Access databases (*.accdb)|*.accdb|All files (*.*)|*.*" })
            {
                // Cancelling the dialog leaves the previous path in place.
                if (dialog.ShowDialog() == DialogResult.OK)
                    txtDatabase.Text = dialog.FileName;
            }
        }

        private void btnEncrypt_Click(object sender, EventArgs e)
        {
            // The result replaces the input in the same box, so Decrypt only undoes it when the
            // password and user name are unchanged.
            txtText.Text = security.EncryptAES(txtText.Text, txtPassword.Text, txtUserName.Text);
        }

        private void btnDecrypt_Click(object sender, EventArgs e)
        {
            try
            {
                // If decryption throws, for example because the password is wrong, the assignment
                // never runs and the box keeps its text.
                txtText.Text = security.DecryptAES(txtText.Text, txtPassword.Text, txtUserName.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error: " + ex.Message);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The entry ID is passed as raw text and is bound to @DataID.
            modify.DeleteData("DELETE FROM Data WHERE DataID = @DataID", txtEntryID.Text, txtUserName.Text, txtPassword.Text, txtDatabase.Text);
        }
    }
}
