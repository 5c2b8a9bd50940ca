// Stand-in for the handheld's camera (Microsoft.WindowsMobile.Forms, not available here): taking a picture is
// choosing an image file; FileName is the chosen file, as the camera gives the file of the picture it took.
using System;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
    public class CameraCaptureDialog : IDisposable
    {
        private OpenFileDialog m_dialog = new OpenFileDialog();

        public CameraCaptureDialog()
        {
            m_dialog.Filter = "Images (*.jpg;*.jpeg;*.png;*.bmp;*.gif)|*.jpg;*.jpeg;*.png;*.bmp;*.gif|All files (*.*)|*.*";
            m_dialog.CheckFileExists = true;
        }

        public string Title { get { return m_dialog.Title; } set { m_dialog.Title = value; } }

        public string FileName { get { return m_dialog.FileName; } }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return m_dialog.ShowDialog(owner);
        }

        public void Dispose()
        {
            m_dialog.Dispose();
        }
    }
}
