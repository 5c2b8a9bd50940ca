/*
 * Keeps the ink in m_Ink, a white bitmap the size of the control that Ink creates on demand and
 * rebuilds on clear or resize. Mouse down starts a stroke, each move draws a segment from m_Last
 * and repaints, and mouse up may raise SignatureUpdate. GetPNGBytes and LoadPNGBytes move the
 * bitmap out and in as PNG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Elsazo.CF.Controls
{
    /// <summary>
    /// Signature pad: the signee draws with the stylus (mouse); the ink is kept on a bitmap and handed
    /// on as PNG bytes.
    /// </summary>
    public class Signature : Control
    {
        private Bitmap m_Ink;
        private Point m_Last;
        private bool m_Drawing;
        /// <summary>
        /// Set by any drawn segment or loaded image, and reset only by Clear.
        /// </summary>
        private bool m_HasSignature;

        public event EventHandler SignatureUpdate;

        public Signature()
        {
            BackColor = Color.White;
            // Double buffering, with all drawing done in OnPaint, redraws the whole bitmap without
            // flicker or a separate background erase.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        public bool HasSignature
        {
            get { return m_HasSignature; }
        }

        public void Clear()
        {
            Ink(true);
            m_HasSignature = false;
            Invalidate();
        }

        /// <summary>
        /// The PNG has the control's current size and a white background, even when nothing was
        /// drawn; the gray border is not included.
        /// </summary>
        public byte[] GetPNGBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Ink(false).Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Shows a signature saved before (PNG bytes from GetPNGBytes).
        /// </summary>
        public void LoadPNGBytes(byte[] png)
        {
            if (png == null || png.Length == 0)
                return;
            using (MemoryStream ms = new MemoryStream(png))
            using (Image img = Image.FromStream(ms))
            using (Graphics g = Graphics.FromImage(Ink(true)))
            {
                // Drawn at its own size at the top-left of a freshly cleared bitmap, so a larger
                // image is cut off and a smaller one leaves white space.
                g.DrawImage(img, 0, 0, img.Width, img.Height);
            }
            m_HasSignature = true;
            Invalidate();
        }

        private Bitmap Ink(bool clear)
        {
            // A Bitmap needs positive dimensions, so a zero-sized control still gets a 1x1 bitmap.
            // On a resize the old ink is copied to the top-left, cropped if the control shrank.
            if (clear || m_Ink == null || m_Ink.Width != Math.Max(1, Width) || m_Ink.Height != Math.Max(1, Height))
            {
                Bitmap old = m_Ink;
                m_Ink = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
                using (Graphics g = Graphics.FromImage(m_Ink))
                {
                    g.Clear(Color.White);
                    if (old != null && !clear)
                        g.DrawImage(old, 0, 0);
                }
                if (old != null)
                    old.Dispose();
            }
            return m_Ink;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_Drawing = true;
            m_Last = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!m_Drawing)
                return;
            using (Graphics g = Graphics.FromImage(Ink(false)))
            using (Pen pen = new Pen(Color.Black, 2))
            {
                g.DrawLine(pen, m_Last, e.Location);
            }
            m_Last = e.Location;
            m_HasSignature = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Raised for any press on this control while ink exists, so even a tap after signing
            // raises it again.
            if (m_Drawing && m_HasSignature && SignatureUpdate != null)
                SignatureUpdate(this, EventArgs.Empty);
            m_Drawing = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(Ink(false), 0, 0);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }
    }
}
