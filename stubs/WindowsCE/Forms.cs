// Stand-in for Microsoft.WindowsCE.Forms (Windows CE shell, not available here): InputPanel keeps its Enabled flag (this desktop has no soft keyboard); Notification shows its Caption and Text in a small window while Visible, for InitialDuration seconds.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public bool Enabled { get; set; }
    }

    public class Notification : Component
    {
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        private Bubble m_Bubble;
        private bool m_Visible;
        private int m_InitialDuration;

        public Notification()
        {
            m_Timer.Tick += delegate { Visible = false; };
        }

        public string Text { get; set; }
        public string Caption { get; set; }
        public bool Critical { get; set; }
        public Icon Icon { get; set; }

        public int InitialDuration
        {
            get { return m_InitialDuration; }
            set
            {
                m_InitialDuration = value;
                if (m_Visible)
                    StartTimer();
            }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                m_Visible = value;
                m_Timer.Stop();
                if (value)
                {
                    if (m_Bubble == null || m_Bubble.IsDisposed)
                        m_Bubble = new Bubble(this);
                    m_Bubble.Popup();
                    StartTimer();
                }
                else if (m_Bubble != null && !m_Bubble.IsDisposed)
                    m_Bubble.Hide();
            }
        }

        private void StartTimer()
        {
            m_Timer.Stop();
            if (m_InitialDuration > 0)
            {
                m_Timer.Interval = m_InitialDuration * 1000;
                m_Timer.Start();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Timer.Dispose();
                if (m_Bubble != null)
                    m_Bubble.Dispose();
            }
            base.Dispose(disposing);
        }

        // A borderless top-most window at the screen's lower right corner; a click closes it.
        private class Bubble : Form
        {
            private readonly Notification m_Owner;

            public Bubble(Notification owner)
            {
                m_Owner = owner;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                Size = new Size(220, 70);
                BackColor = SystemColors.Info;
            }

            protected override bool ShowWithoutActivation { get { return true; } }

            public void Popup()
            {
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
                Show();
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                int x = 6;
                if (m_Owner.Icon != null)
                {
                    g.DrawIcon(m_Owner.Icon, new Rectangle(6, 6, 16, 16));
                    x = 28;
                }
                using (Font bold = new Font(Font, FontStyle.Bold))
                    g.DrawString(m_Owner.Caption ?? "", bold, SystemBrushes.InfoText, x, 6);
                g.DrawString(m_Owner.Text ?? "", Font, SystemBrushes.InfoText, new RectangleF(6, 26, Width - 12, Height - 30));
                g.DrawRectangle(m_Owner.Critical ? Pens.Red : SystemPens.WindowFrame, 0, 0, Width - 1, Height - 1);
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                m_Owner.Visible = false;
            }
        }
    }
}
