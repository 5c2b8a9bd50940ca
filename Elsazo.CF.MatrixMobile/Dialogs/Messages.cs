/*
 * Lists the user messages passed in, prefixing type 100001 with "Alert: ", and shows the full text
 * of the selected one. Both lists belong to the caller and are changed in place: acknowledging
 * removes the message from the messages list and appends its USER_MESSAGE_ID to the
 * acknowledgement list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Shows the user messages. Acknowledging one takes it off the list and adds its id to the
    /// acknowledgements that the next message refresh sends.
    /// </summary>
    public class Messages : Form
    {
        private ListBox lstMessages;
        private TextBox txtMessage;
        private Button btnAcknowledge;
        private Button btnClose;
        private List<MBLUserMessage> m_Messages;
        private List<int> m_AckMsgList;

        public Messages(List<MBLUserMessage> messages, List<int> ackMsgList)
        {
            InitializeComponent();
            m_Messages = messages;
            m_AckMsgList = ackMsgList;
        }

        private void Messages_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            foreach (MBLUserMessage message in m_Messages)
                lstMessages.Items.Add((message.USER_MESSAGE_TYPE_ID == 100001 ? "Alert: " : "") + message.MESSAGE_TEXT);
            if (lstMessages.Items.Count > 0)
                lstMessages.SelectedIndex = 0;
        }

        private void lstMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // List box rows and m_Messages share indexes, because both are filled in the same
            // order and rows are always removed from both together.
            txtMessage.Text = lstMessages.SelectedIndex < 0 ? "" : m_Messages[lstMessages.SelectedIndex].MESSAGE_TEXT;
            btnAcknowledge.Enabled = lstMessages.SelectedIndex >= 0;
        }

        private void btnAcknowledge_Click(object sender, EventArgs e)
        {
            int index = lstMessages.SelectedIndex;
            if (index < 0)
                return;
            m_AckMsgList.Add(m_Messages[index].USER_MESSAGE_ID);
            m_Messages.RemoveAt(index);
            lstMessages.Items.RemoveAt(index);
            // After a removal, the row that moved into the same place is selected, or the new last
            // row when the last one went; an empty list gives -1, which clears the selection.
            lstMessages.SelectedIndex = Math.Min(index, lstMessages.Items.Count - 1);
            // Called directly so the text box and the Acknowledge button follow the new selection,
            // including an emptied list.
            lstMessages_SelectedIndexChanged(sender, e);
        }

        private void InitializeComponent()
        {
            this.lstMessages = new ListBox();
            this.txtMessage = new TextBox();
            this.btnAcknowledge = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lstMessages.Location = new Point(4, 4);
            this.lstMessages.Size = new Size(232, 108);
            this.lstMessages.TabIndex = 0;
            this.lstMessages.SelectedIndexChanged += new EventHandler(this.lstMessages_SelectedIndexChanged);
            this.txtMessage.Location = new Point(4, 118);
            this.txtMessage.Multiline = true;
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = ScrollBars.Vertical;
            this.txtMessage.Size = new Size(232, 98);
            this.txtMessage.TabIndex = 1;
            this.btnAcknowledge.Enabled = false;
            this.btnAcknowledge.Location = new Point(4, 224);
            this.btnAcknowledge.Size = new Size(110, 34);
            this.btnAcknowledge.TabIndex = 2;
            this.btnAcknowledge.Text = "Acknowledge";
            this.btnAcknowledge.Click += new EventHandler(this.btnAcknowledge_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(126, 224);
            this.btnClose.Size = new Size(110, 34);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.lstMessages);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnAcknowledge);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Messages";
            this.Load += new EventHandler(this.Messages_Load);
            this.ResumeLayout(false);
        }
    }
}
