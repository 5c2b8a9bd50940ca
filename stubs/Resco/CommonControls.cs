// Stand-in for the Resco CommonControls TabControl and TabPage (not available here): the WinForms tab control, each page captioned by its TabItem.
using System.ComponentModel;
using System.Drawing;

namespace Resco.Controls.CommonControls
{
    public enum ToolbarItemSizeType { Custom }

    public class TabControl : System.Windows.Forms.TabControl, ISupportInitialize
    {
        public Bitmap BmpArrowNext { get; set; }
        public Bitmap BmpArrowPrevious { get; set; }
        public int TabSpacing { get; set; }
        public Size ToolbarSize { get; set; }

        public void BeginInit() { SuspendLayout(); }

        public void EndInit() { ResumeLayout(); }
    }

    public class TabPage : System.Windows.Forms.TabPage
    {
        private TabItem m_TabItem;

        public TabPage() { m_TabItem = new TabItem(this); }

        public TabItem TabItem { get { return m_TabItem; } }
    }

    // The page's button in the tab strip; its Text is the page's caption.
    public class TabItem
    {
        private TabPage m_Page;

        internal TabItem(TabPage page) { m_Page = page; }

        public Color BackColor { get; set; }
        public Size CustomSize { get; set; }
        public Font FocusedFont { get; set; }
        public Font Font { get; set; }
        public Image ImageDefault { get; set; }
        public Image ImagePressed { get; set; }
        public ToolbarItemSizeType ItemSizeType { get; set; }
        public string Name { get; set; }
        public bool StretchImage { get; set; }
        public string Text { get { return m_Page.Text; } set { m_Page.Text = value; } }
    }
}
