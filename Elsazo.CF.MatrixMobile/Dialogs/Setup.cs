/*
 * Builds one editor per public field of ConfigurationManager.Settings by reflection, showing the
 * values held in ConfigurationManager.Current. Save first converts every editor's text back to its
 * field's type and writes nothing if any conversion fails. Only then does it set all the fields
 * and call ConfigurationManager.SaveConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Edits the settings of ConfigurationManager, one row a setting (a check box for yes/no
    /// settings); OK checks every value, then saves them all.
    /// </summary>
    public class Setup : Form
    {
        private Panel pnlSettings;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Keyed by field, so btnOK_Click knows which field and type each editor belongs to.
        /// </summary>
        private Dictionary<FieldInfo, Control> m_Editors = new Dictionary<FieldInfo, Control>();

        public Setup()
        {
            InitializeComponent();
        }

        private void Setup_Load(object sender, EventArgs e)
        {
            int y = 4;
            foreach (FieldInfo field in typeof(ConfigurationManager.Settings).GetFields())
            {
                object value = field.GetValue(ConfigurationManager.Current);
                Control editor;
                if (field.FieldType == typeof(bool))
                {
                    editor = new CheckBox { Checked = (bool)value, Text = field.Name, Location = new Point(4, y), Size = new Size(206, 20) };
                }
                else
                {
                    pnlSettings.Controls.Add(new Label { Text = field.Name + ":", Location = new Point(4, y), Size = new Size(206, 16) });
                    // A text row takes 40 pixels (16 for the label plus 24 for the box), while a
                    // check box row takes 24.
                    y += 16;
                    editor = new TextBox { Text = Convert.ToString(value), Location = new Point(4, y), Size = new Size(206, 20) };
                }
                pnlSettings.Controls.Add(editor);
                m_Editors.Add(field, editor);
                y += 24;
            }
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
            foreach (KeyValuePair<FieldInfo, Control> editor in m_Editors)
            {
                try
                {
                    // Text is converted by the field type's TypeDescriptor converter with the
                    // invariant culture, so an int field refuses "abc" and a number with a
                    // fraction must use a period.
                    values[editor.Key] = editor.Value is CheckBox ? ((CheckBox)editor.Value).Checked : TypeDescriptor.GetConverter(editor.Key.FieldType).ConvertFromInvariantString(editor.Value.Text);
                }
                catch (Exception)
                {
                    // A failure names the field, focuses its editor and leaves every setting as it
                    // was, because nothing is set until all values convert.
                    MessageBox.Show("\"" + editor.Value.Text + "\" is not a valid " + editor.Key.Name + ".", "Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    editor.Value.Focus();
                    return;
                }
            }
            foreach (KeyValuePair<FieldInfo, object> value in values)
                value.Key.SetValue(ConfigurationManager.Current, value.Value);
            // Runs only after every field of Current holds its new value.
            ConfigurationManager.SaveConfig();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.pnlSettings = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.pnlSettings.AutoScroll = true;
            this.pnlSettings.Location = new Point(0, 0);
            this.pnlSettings.Size = new Size(240, 220);
            this.btnOK.Location = new Point(4, 224);
            this.btnOK.Size = new Size(110, 34);
            this.btnOK.Text = "Save";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(126, 224);
            this.btnCancel.Size = new Size(110, 34);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.pnlSettings);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Setup";
            this.Load += new EventHandler(this.Setup_Load);
            this.ResumeLayout(false);
        }
    }
}
