// Stand-in for the Resco AdvancedTree control (not available here): a tree that draws each node with the text cells of its NodeTemplate, expandable, with multi-select, SelectedNode and SelectedCount.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedTree
{
    public enum SelectionMode { Single, MultiExtended }

    public enum Alignment { TopLeft, MiddleLeft }

    public enum FillDirection { Vertical }

    public class GradientColor
    {
        private Color[] m_Colors;

        public GradientColor(Color c1, Color c2, Color c3, Color c4, FillDirection direction)
        {
            m_Colors = new Color[] { c1, c2, c3, c4 };
        }

        internal void Fill(Graphics g, Rectangle r)
        {
            CellPainter.FillGradient(g, r, m_Colors[0], m_Colors[1], m_Colors[2], m_Colors[3], 50, true);
        }
    }

    public class CellSource
    {
        public string ColumnName { get; set; }
    }

    public class Mapping
    {
        private string[] m_Names;

        public Mapping(string[] names) { m_Names = names ?? new string[0]; }

        internal string[] Names { get { return m_Names; } }
    }

    public class TextCell
    {
        public CellSource CellSource { get; } = new CellSource();
        public string DesignName { get; set; }
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Alignment Alignment { get; set; }
        public Color SelectedBackColor { get; set; }
        public Font TextFont { get; set; }
    }

    public class NodeTemplate
    {
        public List<TextCell> CellTemplates { get; } = new List<TextCell>();
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public GradientColor GradientBackColor { get; set; }
        public int Height { get; set; } = 16;
        public string Name { get; set; }
        public bool UseTemplateBackground { get; set; }
    }

    public class Node
    {
        private Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private int m_TemplateIndex;
        private int m_SelectedTemplateIndex;
        private NodeCollection m_Nodes;
        internal NodeCollection m_Collection;
        internal bool m_Selected;
        internal bool m_Expanded;
        internal int m_Depth;

        public Node() { m_Nodes = new NodeCollection(null, this); }

        public Node(int templateIndex, int selectedTemplateIndex, Mapping map) : this()
        {
            m_TemplateIndex = templateIndex;
            m_SelectedTemplateIndex = selectedTemplateIndex;
            foreach (string name in map == null ? new string[0] : map.Names)
                m_Values[name] = null;
        }

        public object this[string name]
        {
            internal get { object value; m_Values.TryGetValue(name, out value); return value; }
            set
            {
                m_Values[name] = value;
                if (m_Collection != null)
                    m_Collection.Changed();
            }
        }

        public object Tag { get; set; }
        public bool HidePlusMinus { get; set; }
        public NodeCollection Nodes { get { return m_Nodes; } }
        public int SelectedTemplateIndex { get { return m_SelectedTemplateIndex; } }
        internal int CurrentTemplateIndex { get { return m_Selected ? m_SelectedTemplateIndex : m_TemplateIndex; } }
    }

    public class NodeCollection : CollectionBase
    {
        private AdvancedTree m_Tree;
        private Node m_Parent;

        internal NodeCollection(AdvancedTree tree, Node parent)
        {
            m_Tree = tree;
            m_Parent = parent;
        }

        public Node this[int index] { get { return (Node)List[index]; } }

        public void Add(Node node) { List.Add(node); }

        public bool Contains(Node node) { return List.Contains(node); }

        internal AdvancedTree Tree
        {
            get { return m_Tree ?? (m_Parent != null && m_Parent.m_Collection != null ? m_Parent.m_Collection.Tree : null); }
        }

        internal void Changed()
        {
            AdvancedTree tree = Tree;
            if (tree != null)
                tree.NodesChanged();
        }

        protected override void OnValidate(object value)
        {
            if (!(value is Node))
                throw new ArgumentException("Only a Node can be added.");
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((Node)value).m_Collection = this;
            Changed();
        }

        protected override void OnClearComplete() { Changed(); }
        protected override void OnRemoveComplete(int index, object value) { Changed(); }
    }

    public class AdvancedTree : TemplateListControl
    {
        private const int Indent = 16;
        private NodeCollection m_Nodes;
        private List<Node> m_Shown = new List<Node>();
        private Node m_SelectedNode;

        public AdvancedTree() { m_Nodes = new NodeCollection(this, null); }

        public NodeCollection Nodes { get { return m_Nodes; } }
        public List<NodeTemplate> Templates { get; } = new List<NodeTemplate>();
        public bool GridLines { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public Node SelectedNode { get { return m_SelectedNode; } }

        public int SelectedCount
        {
            get
            {
                int count = 0;
                foreach (Node node in All(m_Nodes))
                {
                    if (node.m_Selected)
                        count++;
                }
                return count;
            }
        }

        public void ExpandAll()
        {
            foreach (Node node in All(m_Nodes))
                node.m_Expanded = true;
            UpdateLayout();
        }

        private static IEnumerable<Node> All(NodeCollection nodes)
        {
            foreach (Node node in nodes)
            {
                yield return node;
                foreach (Node child in All(node.Nodes))
                    yield return child;
            }
        }

        internal void NodesChanged() { UpdateLayout(); }

        protected override void UpdateLayout()
        {
            if (Updating)
                return;
            m_Shown.Clear();
            AddShown(m_Nodes, 0);
            if (m_SelectedNode != null && !new List<Node>(All(m_Nodes)).Contains(m_SelectedNode))
                m_SelectedNode = FirstSelected();
            base.UpdateLayout();
        }

        private void AddShown(NodeCollection nodes, int depth)
        {
            foreach (Node node in nodes)
            {
                node.m_Depth = depth;
                m_Shown.Add(node);
                if (node.m_Expanded)
                    AddShown(node.Nodes, depth + 1);
            }
        }

        private Node FirstSelected()
        {
            foreach (Node node in All(m_Nodes))
            {
                if (node.m_Selected)
                    return node;
            }
            return null;
        }

        private NodeTemplate TemplateOf(Node node)
        {
            int index = node.CurrentTemplateIndex;
            return index >= 0 && index < Templates.Count ? Templates[index] : null;
        }

        protected override int ItemCount { get { return m_Shown.Count; } }

        protected override int ItemHeight(int index)
        {
            NodeTemplate template = TemplateOf(m_Shown[index]);
            return template == null ? 0 : template.Height;
        }

        protected override void DrawItem(Graphics g, int index, Rectangle bounds)
        {
            Node node = m_Shown[index];
            NodeTemplate template = TemplateOf(node);
            CellPainter.Fill(g, bounds, template.BackColor.IsEmpty ? BackColor : template.BackColor);
            if (template.UseTemplateBackground && template.GradientBackColor != null)
                template.GradientBackColor.Fill(g, bounds);
            Color fore = template.ForeColor.IsEmpty ? ForeColor : template.ForeColor;
            int indent = (node.m_Depth + 1) * Indent;
            foreach (TextCell cell in template.CellTemplates)
            {
                Rectangle r = CellPainter.Bounds(bounds, cell.Location, cell.Size, indent);
                if (node.m_Selected)
                    CellPainter.Fill(g, r, cell.SelectedBackColor);
                object value = cell.CellSource.ColumnName == null ? null : node[cell.CellSource.ColumnName];
                CellPainter.DrawText(g, Convert.ToString(value), cell.TextFont ?? Font, fore, r, StringAlignment.Near, cell.Alignment == Alignment.MiddleLeft ? StringAlignment.Center : StringAlignment.Near);
            }
            if (!node.HidePlusMinus && node.Nodes.Count > 0)
            {
                Rectangle box = new Rectangle(indent - Indent + 3, bounds.Y + 4, 9, 9);
                using (Pen pen = new Pen(fore))
                {
                    g.DrawRectangle(pen, box);
                    g.DrawLine(pen, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                    if (!node.m_Expanded)
                        g.DrawLine(pen, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                }
            }
            if (GridLines)
                g.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
        }

        // The +/- column opens or closes a node; elsewhere a click selects it (toggling it under MultiExtended).
        protected override void ItemClicked(int index, Point location, MouseButtons button)
        {
            Node node = m_Shown[index];
            int indent = (node.m_Depth + 1) * Indent;
            if (button == MouseButtons.Left && !node.HidePlusMinus && node.Nodes.Count > 0 && location.X >= indent - Indent && location.X < indent)
            {
                node.m_Expanded = !node.m_Expanded;
                UpdateLayout();
                return;
            }
            if (button == MouseButtons.Left && SelectionMode == SelectionMode.MultiExtended)
                node.m_Selected = !node.m_Selected;
            else if (!node.m_Selected || button == MouseButtons.Left)
            {
                foreach (Node other in All(m_Nodes))
                    other.m_Selected = false;
                node.m_Selected = true;
            }
            m_SelectedNode = node.m_Selected ? node : FirstSelected();
            UpdateLayout();
        }
    }
}
