// Stand-in for the Resco AdvancedList control (not available here): a list that draws each row with the cells of its RowTemplate, filled from DataRows or a bound DataView, with selection, RowSelect and ButtonClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedList
{
    public enum SelectionMode { Single, MultiExtended }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public delegate void ButtonEventHandler(object sender, CellEventArgs e);

    public class RowEventArgs : EventArgs
    {
        private Row m_DataRow;

        internal RowEventArgs(Row row) { m_DataRow = row; }

        public Row DataRow { get { return m_DataRow; } }
    }

    // The row whose button was clicked.
    public class CellEventArgs : RowEventArgs
    {
        internal CellEventArgs(Row row) : base(row) { }
    }

    public class CellSource
    {
        public string ColumnName { get; set; }
        public string ConstantData { get; set; }
    }

    public class Mapping
    {
        private string[] m_Names;

        public Mapping(string[] names) { m_Names = names ?? new string[0]; }

        internal string[] Names { get { return m_Names; } }
    }

    public class Cell
    {
        private CellSource m_CellSource = new CellSource();
        private bool m_Visible = true;

        public CellSource CellSource { get { return m_CellSource; } }
        public string DesignName { get; set; }
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }

        internal virtual void Draw(Graphics g, Rectangle r, Row row, Color fore, Font font)
        {
            object value = m_CellSource.ConstantData ?? (m_CellSource.ColumnName == null ? null : row[m_CellSource.ColumnName]);
            CellPainter.Fill(g, r, BackColor);
            CellPainter.DrawText(g, Convert.ToString(value), font, ForeColor.IsEmpty ? fore : ForeColor, r, StringAlignment.Near, StringAlignment.Near);
        }
    }

    public class TextCell : Cell
    {
        public Font TextFont { get; set; }

        internal override void Draw(Graphics g, Rectangle r, Row row, Color fore, Font font)
        {
            base.Draw(g, r, row, fore, TextFont ?? font);
        }
    }

    public class SeparatorCell : Cell
    {
        internal override void Draw(Graphics g, Rectangle r, Row row, Color fore, Font font)
        {
            CellPainter.Fill(g, r, BackColor.IsEmpty ? fore : BackColor);
        }
    }

    public class ButtonCell : Cell
    {
        public Image ImageDefault { get; set; }
        public bool Selectable { get; set; }

        internal override void Draw(Graphics g, Rectangle r, Row row, Color fore, Font font)
        {
            if (ImageDefault != null)
                g.DrawImage(ImageDefault, r);
            else
                ControlPaint.DrawButton(g, r, ButtonState.Normal);
        }
    }

    public class RowTemplate
    {
        public List<Cell> CellTemplates { get; } = new List<Cell>();
        public int Height { get; set; } = 16;
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public class Row
    {
        private Dictionary<string, object> m_Values = new Dictionary<string, object>();
        internal int m_TemplateIndex;
        private int m_SelectedTemplateIndex;

        public Row() { }

        public Row(int templateIndex, int selectedTemplateIndex, string[] data, Mapping map)
        {
            m_TemplateIndex = templateIndex;
            m_SelectedTemplateIndex = selectedTemplateIndex;
            for (int i = 0; data != null && map != null && i < data.Length && i < map.Names.Length; i++)
                m_Values[map.Names[i]] = data[i];
        }

        public object this[string name]
        {
            get { object value; m_Values.TryGetValue(name, out value); return value; }
            internal set { m_Values[name] = value; }
        }

        public bool Selected { get; internal set; }
        public int SelectedTemplateIndex { get { return m_SelectedTemplateIndex; } }
        public int CurrentTemplateIndex { get { return Selected && m_SelectedTemplateIndex >= 0 ? m_SelectedTemplateIndex : m_TemplateIndex; } }
    }

    public class RowCollection : CollectionBase
    {
        private AdvancedList m_Owner;

        internal RowCollection(AdvancedList owner) { m_Owner = owner; }

        public Row this[int index] { get { return (Row)List[index]; } }

        public void Add(Row row) { List.Add(row); }

        internal bool Has(Row row) { return InnerList.Contains(row); }

        protected override void OnValidate(object value)
        {
            if (!(value is Row))
                throw new ArgumentException("Only a Row can be added.");
        }

        protected override void OnClearComplete() { m_Owner.RowsChanged(); }
        protected override void OnInsertComplete(int index, object value) { m_Owner.RowsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { m_Owner.RowsChanged(); }
    }

    public class AdvancedList : TemplateListControl
    {
        private RowCollection m_DataRows;
        private object m_DataSource;
        private Row m_SelectedRow;

        public AdvancedList() { m_DataRows = new RowCollection(this); }

        public event RowEventHandler RowSelect;
        public event ButtonEventHandler ButtonClick;

        public List<RowTemplate> Templates { get; } = new List<RowTemplate>();
        public RowCollection DataRows { get { return m_DataRows; } }
        public Row SelectedRow { get { return m_SelectedRow; } }
        public bool AutoSelectRow { get; set; }
        public bool MultiSelect { get; set; }
        public int SelectedTemplateIndex { get; set; }
        public SelectionMode SelectionMode { get; set; }

        // A bound DataView gives one row per record, holding every column of its table; the rows follow its changes.
        public object DataSource
        {
            get { return m_DataSource; }
            set
            {
                IBindingList old = m_DataSource as IBindingList;
                if (old != null)
                    old.ListChanged -= DataSource_ListChanged;
                m_DataSource = value;
                IBindingList list = value as IBindingList;
                if (list != null)
                    list.ListChanged += DataSource_ListChanged;
                Bind();
            }
        }

        private void DataSource_ListChanged(object sender, ListChangedEventArgs e) { Bind(); }

        private void Bind()
        {
            DataView view = m_DataSource as DataView;
            BeginUpdate();
            m_DataRows.Clear();
            if (view != null)
            {
                foreach (DataRowView record in view)
                {
                    Row row = new Row(0, SelectedTemplateIndex, null, null);
                    foreach (DataColumn column in view.Table.Columns)
                        row[column.ColumnName] = record[column.ColumnName];
                    m_DataRows.Add(row);
                }
            }
            EndUpdate();
        }

        internal void RowsChanged()
        {
            if (m_SelectedRow != null && !m_DataRows.Has(m_SelectedRow))
                m_SelectedRow = null;
            UpdateLayout();
        }

        private RowTemplate TemplateAt(int index)
        {
            return index >= 0 && index < Templates.Count ? Templates[index] : null;
        }

        private RowTemplate TemplateOf(Row row)
        {
            return TemplateAt(row.CurrentTemplateIndex) ?? TemplateAt(row.m_TemplateIndex);
        }

        protected override int ItemCount { get { return m_DataRows.Count; } }

        protected override int ItemHeight(int index)
        {
            RowTemplate template = TemplateOf(m_DataRows[index]);
            return template == null ? 0 : template.Height;
        }

        protected override void DrawItem(Graphics g, int index, Rectangle bounds)
        {
            Row row = m_DataRows[index];
            RowTemplate template = TemplateOf(row);
            // A selected row without a template of its own is shown highlighted.
            bool highlight = row.Selected && template == TemplateAt(row.m_TemplateIndex);
            Color back = highlight ? SystemColors.Highlight : template.BackColor.IsEmpty ? BackColor : template.BackColor;
            Color fore = highlight ? SystemColors.HighlightText : template.ForeColor.IsEmpty ? ForeColor : template.ForeColor;
            CellPainter.Fill(g, bounds, back);
            foreach (Cell cell in template.CellTemplates)
            {
                if (cell.Visible)
                    cell.Draw(g, CellPainter.Bounds(bounds, cell.Location, cell.Size, 0), row, fore, Font);
            }
        }

        // The row is selected before RowSelect or ButtonClick is raised, so handlers can read SelectedRow.
        protected override void ItemClicked(int index, Point location, MouseButtons button)
        {
            Row row = m_DataRows[index];
            if (button != MouseButtons.Left)
            {
                if (!row.Selected)
                    Select(row, false);
                return;
            }
            Select(row, MultiSelect);
            RowTemplate template = TemplateOf(row);
            Rectangle bounds = new Rectangle(0, 0, RowWidth, template == null ? 0 : template.Height);
            bool onButton = false;
            if (template != null)
            {
                foreach (Cell cell in template.CellTemplates)
                    onButton |= cell is ButtonCell && cell.Visible && CellPainter.Bounds(bounds, cell.Location, cell.Size, 0).Contains(location);
            }
            if (onButton)
            {
                if (ButtonClick != null)
                    ButtonClick(this, new CellEventArgs(row));
            }
            else if (RowSelect != null)
                RowSelect(this, new RowEventArgs(row));
        }

        private void Select(Row row, bool toggle)
        {
            if (toggle)
                row.Selected = !row.Selected;
            else
            {
                foreach (Row other in m_DataRows)
                    other.Selected = false;
                row.Selected = true;
            }
            m_SelectedRow = null;
            foreach (Row other in m_DataRows)
            {
                if (other.Selected && (m_SelectedRow == null || other == row))
                    m_SelectedRow = other;
            }
            UpdateLayout();
        }
    }
}
