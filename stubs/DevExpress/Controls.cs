// DevExpress stand-in (see DocumentStore.cs): the controls the forms use, as thin WinForms controls.
// SimpleButton is a Button; GridControl is a DataGridView with its view's columns, focused row and find
// panel; TreeList is a TreeView over IVirtualTreeListData; RichEditControl shows its document in a
// text box (fields as {code} until they have a result) and puts typing, Enter and Backspace into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Internal;

namespace DevExpress.Utils
{
    /// <summary>
    /// Only Center and False are defined in this stub, while the DevExpress enums also hold further
    /// members such as Near, Far, Default and True.
    /// </summary>
    public enum HorzAlignment { Center }
    public enum DefaultBoolean { False }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceObject
    {
        private Font _Font;
        private readonly TextOptions _TextOptions = new TextOptions();
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get { return _Font ?? Control.DefaultFont; } set { _Font = value; } }
        public TextOptions TextOptions { get { return _TextOptions; } }
    }
}

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
        public SimpleButton() { TextImageRelation = TextImageRelation.ImageBeforeText; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private readonly DevExpress.Utils.AppearanceObject _AppearanceHeader = new DevExpress.Utils.AppearanceObject();
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public DevExpress.Utils.AppearanceObject AppearanceHeader { get { return _AppearanceHeader; } }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        internal Action Changed;
        public GridColumn AddVisible(string fieldName, string caption)
        {
            GridColumn column = new GridColumn { FieldName = fieldName, Caption = caption, Width = 75 };
            Add(column);
            if (Changed != null) Changed();
            return column;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Columns;

    public class GridOptionsCustomization { public bool AllowFilter { get; set; } public bool AllowSort { get; set; } }
    public class GridOptionsView { public bool ShowGroupPanel { get; set; } }
    public class GridOptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedRow { get; set; } }
    public class GridOptionsBehavior { public bool Editable { get; set; } public DefaultBoolean AllowAddRows { get; set; } public DefaultBoolean AllowDeleteRows { get; set; } }
    public class GridViewAppearances { private readonly AppearanceObject _FocusedRow = new AppearanceObject(); public AppearanceObject FocusedRow { get { return _FocusedRow; } } }

    public class GridView : DevExpress.XtraGrid.Views.Base.BaseView
    {
        private GridControl _GridControl;
        private readonly GridColumnCollection _Columns = new GridColumnCollection();

        public GridView()
        {
            OptionsCustomization = new GridOptionsCustomization();
            OptionsView = new GridOptionsView();
            OptionsSelection = new GridOptionsSelection();
            OptionsBehavior = new GridOptionsBehavior();
            Appearance = new GridViewAppearances();
            _Columns.Changed = () => { if (_GridControl != null) _GridControl.Fill(); };
        }

        public GridControl GridControl { set { _GridControl = value; value.MainView = this; } }
        public GridColumnCollection Columns { get { return _Columns; } }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridViewAppearances Appearance { get; private set; }
        public event EventHandler DoubleClick;
        internal void RaiseDoubleClick(EventArgs e) { if (DoubleClick != null) DoubleClick(this, e); }

        /// <summary>The shown row's index, or GridControl.InvalidRowHandle when no row is focused.</summary>
        public int FocusedRowHandle
        {
            get { DataGridViewRow row = _GridControl.Grid.CurrentRow; return row == null ? GridControl.InvalidRowHandle : row.Index; }
            set { _GridControl.Grid.CurrentCell = value >= 0 && value < _GridControl.Grid.Rows.Count ? _GridControl.Grid.Rows[value].Cells[0] : null; }
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _GridControl.Grid.Rows.Count ? _GridControl.Grid.Rows[rowHandle].Tag : null;
        }

        public void ShowFindPanel() { _GridControl.FindPanel.Visible = true; }

        /// <summary>The find panel's text; rows whose columns do not contain it are not shown.</summary>
        public string FindFilterText { set { _GridControl.FindPanel.Text = value; } }
    }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Views.Grid;

    public class ViewCollection : List<DevExpress.XtraGrid.Views.Base.BaseView> { }

    public class GridControl : Panel, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal readonly DataGridView Grid = new DataGridView();
        internal readonly TextBox FindPanel = new TextBox();
        private readonly ViewCollection _ViewCollection = new ViewCollection();
        private object _DataSource;

        public GridControl()
        {
            Grid.Dock = DockStyle.Fill;
            Grid.ReadOnly = true;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.RowHeadersVisible = false;
            Grid.MultiSelect = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.DoubleClick += (s, e) => { if (MainView != null) MainView.RaiseDoubleClick(e); };
            FindPanel.Dock = DockStyle.Top;
            FindPanel.Visible = false;
            FindPanel.TextChanged += (s, e) => Fill();
            Controls.Add(Grid);
            Controls.Add(FindPanel);
        }

        public GridView MainView { get; set; }
        public ViewCollection ViewCollection { get { return _ViewCollection; } }
        public object DataSource { get { return _DataSource; } set { _DataSource = value; Fill(); } }
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Writes the rows of the data source that pass the find panel into the grid.</summary>
        internal void Fill()
        {
            if (MainView == null) return;
            Grid.Rows.Clear();
            Grid.Columns.Clear();
            foreach (DevExpress.XtraGrid.Columns.GridColumn c in MainView.Columns)
            {
                int i = Grid.Columns.Add(c.FieldName, c.Caption);
                Grid.Columns[i].Width = c.Width;
            }
            Color back = MainView.Appearance.FocusedRow.BackColor, fore = MainView.Appearance.FocusedRow.ForeColor;
            if (!back.IsEmpty) Grid.DefaultCellStyle.SelectionBackColor = back;
            if (!fore.IsEmpty) Grid.DefaultCellStyle.SelectionForeColor = fore;
            IEnumerable items = _DataSource as IEnumerable;
            // When the view has no columns, this stub shows no rows at all. DevExpress instead
            // builds columns from the data source's properties by default.
            if (items == null || Grid.Columns.Count == 0) return;
            string find = FindPanel.Text.Trim();
            foreach (object item in items)
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(item);
                object[] values = MainView.Columns.Select(c => props[c.FieldName] == null ? null : props[c.FieldName].GetValue(item)).ToArray();
                if (find.Length > 0 && !values.Any(v => v != null && v.ToString().IndexOf(find, StringComparison.CurrentCultureIgnoreCase) >= 0)) continue;
                Grid.Rows[Grid.Rows.Add(values)].Tag = item;
            }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public class VirtualTreeGetChildNodesInfo
    {
        public IList Children { get; set; }
    }

    public class VirtualTreeGetCellValueInfo
    {
        public object CellData { get; set; }
    }

    public class VirtualTreeSetCellValueInfo { }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        internal FocusedNodeChangedEventArgs(TreeNode node) { Node = node; }
        /// <summary>
        /// Node is a WinForms TreeNode in this stub, whereas the DevExpress event hands over a
        /// TreeListNode.
        /// </summary>
        public TreeNode Node { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class TreeList : TreeView
    {
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        public TreeList()
        {
            HideSelection = false;
            AfterSelect += (s, e) => { if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(e.Node)); };
        }

        /// <summary>The root object; its children are the top nodes.</summary>
        public object DataSource
        {
            set
            {
                Nodes.Clear();
                AddChildren(Nodes, value as IVirtualTreeListData);
                // This stub expands every node each time a data source is set. A DevExpress
                // TreeList shows its nodes collapsed until they are expanded.
                ExpandAll();
            }
        }

        public TreeNode FocusedNode { set { SelectedNode = value; } }
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public object GetDataRecordByNode(TreeNode node) { return node == null ? null : node.Tag; }

        private static void AddChildren(TreeNodeCollection nodes, IVirtualTreeListData data)
        {
            if (data == null) return;
            VirtualTreeGetChildNodesInfo children = new VirtualTreeGetChildNodesInfo();
            data.VirtualTreeGetChildNodes(children);
            if (children.Children == null) return;
            foreach (object child in children.Children)
            {
                VirtualTreeGetCellValueInfo cell = new VirtualTreeGetCellValueInfo();
                IVirtualTreeListData childData = child as IVirtualTreeListData;
                if (childData != null) childData.VirtualTreeGetCellValue(cell);
                TreeNode node = nodes.Add(Convert.ToString(cell.CellData));
                node.Tag = child;
                AddChildren(node.Nodes, childData);
            }
        }
    }
}

namespace DevExpress.XtraRichEdit
{
    using DevExpress.XtraRichEdit.Model;

    /// <summary>
    /// The editor's view: the document's text in a text box, redrawn when the document changes.
    /// Each shown character knows its document position, so the caret and the keys reach the document.
    /// </summary>
    public class RichEditControl : UserControl, DevExpress.XtraPrinting.IPrintable
    {
        private readonly Document _Document = new Document();
        private readonly TextBox _View = new TextBox();
        private readonly Timer _Timer = new Timer();
        private List<int> _Positions = new List<int>();
        private string _Shown;

        public RichEditControl()
        {
            _View.Multiline = true;
            _View.ScrollBars = ScrollBars.Both;
            _View.Dock = DockStyle.Fill;
            _View.Font = new Font(FontFamily.GenericSerif, 11);
            _View.KeyDown += View_KeyDown;
            _View.KeyPress += View_KeyPress;
            _View.KeyUp += (s, e) => TakeCaret();
            _View.MouseUp += (s, e) => TakeCaret();
            Controls.Add(_View);
            _Timer.Interval = 300;
            _Timer.Tick += (s, e) => ShowDocument();
            _Timer.Start();
        }

        public Document Document { get { return _Document; } }

        /// <summary>Plain text; each line becomes a paragraph.</summary>
        public override string Text
        {
            get { return _Document.Text; }
            set { _Document.Store = new DocStore(); _Document.Store.InsertText(0, value); ShowDocument(); }
        }

        /// <summary>The document as DocumentModelToUDF reads it.</summary>
        public DocumentModel Model { get { return new DocumentModel(_Document.Store); } }

        public event CalculateDocumentVariableEventHandler CalculateDocumentVariable
        {
            add { _Document.CalculateDocumentVariable += value; }
            remove { _Document.CalculateDocumentVariable -= value; }
        }

        /// <summary>Prints the document to the default printer.</summary>
        public void Print()
        {
            using (DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink(new DevExpress.XtraPrinting.PrintingSystem()))
            {
                link.Component = this;
                link.Print("");
            }
        }

        /// <summary>Redraws the text box when the document's text has changed, keeping the caret.</summary>
        internal void ShowDocument()
        {
            StringBuilder sb = new StringBuilder();
            List<int> positions = new List<int>();
            int pos = 0;
            bool firstBlock = true;
            foreach (object block in _Document.Store.Blocks)
            {
                List<List<DocPara>> lines = block is DocPara ? new List<List<DocPara>> { new List<DocPara> { (DocPara)block } }
                    : ((DocTable)block).Rows.Select(r => r.Cells.SelectMany(c => c.Paras).ToList()).ToList();
                foreach (List<DocPara> line in lines)
                {
                    if (!firstBlock) { sb.Append("\r\n"); positions.Add(pos - 1); positions.Add(pos - 1); }
                    firstBlock = false;
                    for (int i = 0; i < line.Count; i++)
                    {
                        if (i > 0) { sb.Append(" | "); positions.AddRange(new[] { pos - 1, pos - 1, pos - 1 }); }
                        AppendPara(sb, positions, line[i], ref pos);
                    }
                }
            }
            positions.Add(pos - 1);
            string text = sb.ToString();
            if (text == _Shown) return;
            _Shown = text;
            _Positions = positions;
            _View.Text = text;
            int caret = _Positions.IndexOf(_Document.CaretPosition.Pos);
            _View.SelectionStart = caret < 0 ? text.Length : caret;
        }

        private static void AppendPara(StringBuilder sb, List<int> positions, DocPara p, ref int pos)
        {
            for (int r = 0; r < p.Runs.Count; r++)
            {
                DocRun run = p.Runs[r];
                if (run.Kind == RunKind.Text)
                {
                    foreach (char ch in run.Text) { sb.Append(ch == '\f' ? '\u21A1' : ch); positions.Add(pos++); }
                    continue;
                }
                if (run.Kind == RunKind.FieldStart)
                {
                    int codeEnd = p.Runs.FindIndex(r, x => x.Kind == RunKind.FieldCodeEnd);
                    int resultEnd = p.Runs.FindIndex(r, x => x.Kind == RunKind.FieldResultEnd);
                    if (codeEnd > 0 && resultEnd > codeEnd && p.Runs.Skip(codeEnd).Take(resultEnd - codeEnd).All(x => x.Kind != RunKind.Text || x.Text.Length == 0))
                    {
                        // no result yet: the code is shown in braces; "{" stands for the field's start, each
                        // code character for itself and "}" for the code's end, so a caret there is inside
                        string code = string.Concat(p.Runs.Skip(r + 1).Take(codeEnd - r - 1).Select(x => x.Text));
                        sb.Append("{" + code + "}");
                        for (int i = 0; i <= code.Length + 1; i++) positions.Add(pos + i);
                        pos += p.Runs.Skip(r).Take(resultEnd - r + 1).Sum(x => x.Length);
                        r = resultEnd;
                        continue;
                    }
                }
                pos += run.Length;
            }
            pos++;
        }

        private void TakeCaret()
        {
            int i = _View.SelectionStart;
            if (i >= 0 && i < _Positions.Count) _Document.Caret = _Positions[i];
        }

        private void Edit(Action change)
        {
            TakeCaret();
            change();
            ShowDocument();
        }

        private void View_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete, Ctrl+V and Ctrl+X do nothing in this stub. The DevExpress RichEditControl
            // deletes, pastes and cuts with them.
            if (e.KeyCode == Keys.Delete || (e.Control && (e.KeyCode == Keys.V || e.KeyCode == Keys.X))) e.SuppressKeyPress = true;
        }

        private void View_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            char ch = e.KeyChar;
            // a field's marks stay, and a field's code holds no paragraph mark
            List<int[]> fields = _Document.Store.FieldMarks();
            if (ch == '\b')
                Edit(() => { if (_Document.Caret > 0 && !fields.Any(f => f.Contains(_Document.Caret - 1))) _Document.Store.DeleteChar(--_Document.Caret); });
            else if (ch == '\r' || ch >= ' ' || ch == '\t')
                Edit(() => { if (ch != '\r' || !fields.Any(f => f[0] < _Document.Caret && _Document.Caret <= f[1])) _Document.Caret += _Document.Store.InsertText(_Document.Caret, ch == '\r' ? "\n" : ch.ToString()); });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
