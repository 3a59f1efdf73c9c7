// DevExpress stand-in (see DocumentStore.cs): the DevExpress.XtraRichEdit.API.Native types that the
// library calls, as views of the in-memory document. Lengths are in document units (1/300 inch).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraRichEdit.Internal;

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum ParagraphAlignment { Left, Right, Center, Justify }
    public enum UnderlineType { None, Single }
    public enum TableCellVerticalAlignment { Top, Center, Bottom }
    public enum WidthType { Auto, Fixed }
    public enum TableBorderLineStyle { None, Single }

    public class DocumentPosition
    {
        internal readonly SubDocument Doc;
        internal readonly int Pos;
        internal DocumentPosition(SubDocument doc, int pos) { Doc = doc; Pos = pos; }
        public int ToInt() { return Pos; }
    }

    public class DocumentRange
    {
        internal readonly SubDocument Doc;
        internal DocumentRange(SubDocument doc, int start, int end) { Doc = doc; Start = new DocumentPosition(doc, start); End = new DocumentPosition(doc, end); }
        public DocumentPosition Start { get; private set; }
        public DocumentPosition End { get; private set; }
        public int Length { get { return End.Pos - Start.Pos; } }
        public SubDocument BeginUpdateDocument() { return Doc; }
        public void EndUpdateDocument(SubDocument document) { }
    }

    /// <summary>One story of a document: the body, or a section's footer.</summary>
    public class SubDocument
    {
        private DocStore _Store;
        internal SubDocument(DocStore store) { _Store = store; }
        internal DocStore Store { get { return _Store; } set { _Store = value; } }

        public DocumentRange Range { get { return new DocumentRange(this, 0, Store.Length - 1); } }
        public ParagraphCollection Paragraphs { get { return new ParagraphCollection(this); } }
        public TableCollection Tables { get { return new TableCollection(this); } }
        public FieldCollection Fields { get { return new FieldCollection(this); } }

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub. In DevExpress they bracket a batch of
        /// edits so the document's visual updates are held until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public DocumentPosition CreatePosition(int start) { return new DocumentPosition(this, start); }
        public DocumentRange CreateRange(int start, int length) { return new DocumentRange(this, start, start + length); }

        public DocumentRange InsertText(DocumentPosition pos, string text)
        {
            int length = Store.InsertText(pos.Pos, text);
            return new DocumentRange(this, pos.Pos, pos.Pos + length);
        }

        public DocumentRange InsertSingleLineText(DocumentPosition pos, string text)
        {
            return InsertText(pos, (text ?? "").Replace("\r", " ").Replace("\n", " "));
        }

        public Paragraph AppendParagraph()
        {
            DocPara last = Store.Locate(Store.Length - 1, out int off);
            return new Paragraph(this, Store.SplitPara(last, last.ContentLength));
        }

        public void Delete(DocumentRange range) { Store.Delete(range.Start.Pos, range.Length); }
        public string GetText(DocumentRange range) { return Store.GetText(range.Start.Pos, range.End.Pos); }

        public CharacterProperties BeginUpdateCharacters(DocumentRange range) { return new CharacterProperties(Store, range.Start.Pos, range.End.Pos); }
        public void EndUpdateCharacters(CharacterProperties properties) { }
        public ParagraphProperties BeginUpdateParagraphs(DocumentRange range) { return new ParagraphProperties(Store, range.Start.Pos, range.End.Pos); }
        public void EndUpdateParagraphs(ParagraphProperties properties) { }
    }

    public delegate void CalculateDocumentVariableEventHandler(object sender, CalculateDocumentVariableEventArgs e);

    public class Document : SubDocument
    {
        internal Document() : base(new DocStore()) { }

        /// <summary>The caret, kept here by the control that shows the document.</summary>
        internal int Caret;
        public DocumentPosition CaretPosition
        {
            get { return new DocumentPosition(this, Math.Min(Caret, Range.End.Pos)); }
            set { Caret = value.Pos; }
        }

        public SectionCollection Sections { get { return new SectionCollection(this); } }

        public string RtfText
        {
            get { return RtfWriter.Write(Store); }
            set { Store = RtfReader.Read(value); }
        }

        public string Text { get { return GetText(Range); } }

        public event CalculateDocumentVariableEventHandler CalculateDocumentVariable;

        internal bool RaiseCalculateDocumentVariable(object sender, CalculateDocumentVariableEventArgs e)
        {
            if (CalculateDocumentVariable != null) CalculateDocumentVariable(sender, e);
            return e.Handled;
        }
    }

    public class ParagraphCollection : IEnumerable<Paragraph>
    {
        private readonly List<Paragraph> _Items;
        internal ParagraphCollection(SubDocument doc) { _Items = doc.Store.Paras().Select(p => new Paragraph(doc, p)).ToList(); }
        public int Count { get { return _Items.Count; } }
        public Paragraph this[int index] { get { return _Items[index]; } }
        public IEnumerator<Paragraph> GetEnumerator() { return _Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _Items.GetEnumerator(); }
    }

    public class Paragraph
    {
        private readonly SubDocument _Doc;
        internal readonly DocPara Para;
        internal Paragraph(SubDocument doc, DocPara para) { _Doc = doc; Para = para; }
        public DocumentRange Range { get { int s = _Doc.Store.StartOf(Para); return new DocumentRange(_Doc, s, s + Para.Length); } }
    }

    public class CharacterProperties
    {
        private readonly DocStore _Store;
        private readonly int _Start, _End;
        internal CharacterProperties(DocStore store, int start, int end) { _Store = store; _Start = start; _End = end; }

        private DocRun First
        {
            get
            {
                DocRun first = null;
                _Store.ForRuns(_Start, _End, r => { if (first == null && r.Kind == RunKind.Text) first = r; });
                return first;
            }
        }

        /// <summary>
        /// The getters read only the first text run in the range, so a range with mixed sizes or
        /// weights still returns that run's value. DevExpress returns null for a mixed range. This
        /// stub returns null only when the range holds no text run.
        /// </summary>
        public float? FontSize { get { return First?.FontSize; } set { if (value.HasValue) _Store.ForRuns(_Start, _End, r => r.FontSize = value.Value); } }
        public string FontName { set { if (value != null) _Store.ForRuns(_Start, _End, r => r.FontName = value); } }
        public bool? Bold { get { return First?.Bold; } set { if (value.HasValue) _Store.ForRuns(_Start, _End, r => r.Bold = value.Value); } }
        public UnderlineType? Underline { set { if (value.HasValue) _Store.ForRuns(_Start, _End, r => r.Underline = value.Value != UnderlineType.None); } }
    }

    public class ParagraphProperties
    {
        private readonly List<DocPara> _Paras;
        internal ParagraphProperties(DocStore store, int start, int end) { _Paras = store.ParasIn(start, end); }
        /// <summary>
        /// The getter reports the first paragraph's alignment even when the paragraphs in the range
        /// differ. DevExpress returns null for mixed alignment. Here null comes only from a range
        /// that contains no paragraph.
        /// </summary>
        public ParagraphAlignment? Alignment
        {
            get { return _Paras.Count > 0 ? _Paras[0].Alignment : (ParagraphAlignment?)null; }
            set { if (value.HasValue) _Paras.ForEach(p => p.Alignment = value.Value); }
        }
    }

    public class TableCollection : IEnumerable<Table>
    {
        private readonly SubDocument _Doc;
        internal TableCollection(SubDocument doc) { _Doc = doc; }
        private List<Table> Items { get { return _Doc.Store.Tables().Select(t => new Table(_Doc, t)).ToList(); } }
        public int Count { get { return Items.Count; } }
        public Table this[int index] { get { return Items[index]; } }
        public Table Add(DocumentPosition pos, int rowCount, int columnCount) { return new Table(_Doc, _Doc.Store.AddTable(pos.Pos, rowCount, columnCount)); }
        public IEnumerator<Table> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    internal static class Units
    {
        public static int ToTwips(float documentUnits) { return (int)Math.Round(documentUnits * 4.8f); }
        public static float FromTwips(int twips) { return twips / 4.8f; }
    }

    public class Table
    {
        internal readonly SubDocument Doc;
        internal readonly DocTable Node;
        internal Table(SubDocument doc, DocTable node) { Doc = doc; Node = node; }

        public TableRowCollection Rows { get { return new TableRowCollection(this); } }
        public DocumentRange Range { get { return RangeOf(Doc, Node.Rows.SelectMany(r => r.Cells).SelectMany(c => c.Paras).ToList()); } }
        public float LeftPadding { set { Node.PadLeft = Units.ToTwips(value); } }
        public float TopPadding { set { Node.PadTop = Units.ToTwips(value); } }
        public float RightPadding { set { Node.PadRight = Units.ToTwips(value); } }
        public float BottomPadding { set { Node.PadBottom = Units.ToTwips(value); } }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        /// <summary>Joins the cells from one to another of the same row into the first: widths add up
        /// and their paragraphs follow the first cell's.</summary>
        public void MergeCells(TableCell mergeFrom, TableCell mergeTo)
        {
            DocRow row = mergeFrom.Node.Row;
            int from = row.Cells.IndexOf(mergeFrom.Node), to = row.Cells.IndexOf(mergeTo.Node);
            DocCell first = row.Cells[from];
            for (int i = to; i > from; i--)
            {
                DocCell c = row.Cells[i];
                first.Width += c.Width;
                foreach (DocPara p in c.Paras.Where(p => p.Runs.Count > 0)) { p.Cell = first; first.Paras.Add(p); }
                row.Cells.RemoveAt(i);
            }
        }

        internal static DocumentRange RangeOf(SubDocument doc, List<DocPara> paras)
        {
            int start = doc.Store.StartOf(paras[0]);
            return new DocumentRange(doc, start, start + paras.Sum(p => p.Length));
        }
    }

    public class TableRowCollection : IEnumerable<TableRow>
    {
        private readonly Table _Table;
        internal TableRowCollection(Table table) { _Table = table; }
        private List<DocRow> Rows { get { return _Table.Node.Rows; } }
        public int Count { get { return Rows.Count; } }
        public TableRow this[int index] { get { return new TableRow(_Table, Rows[index]); } }

        /// <summary>A new row after the last one, with the last row's cells and widths, empty.</summary>
        public TableRow Append() { return Insert(Rows.Count, Rows[Rows.Count - 1]); }
        public TableRow InsertBefore(int rowIndex) { return Insert(rowIndex, Rows[rowIndex]); }

        private TableRow Insert(int index, DocRow like)
        {
            DocRow row = new DocRow { Table = _Table.Node };
            row.Cells.AddRange(like.Cells.Select(c => c.Copy(row, false)));
            Rows.Insert(index, row);
            return new TableRow(_Table, row);
        }

        public IEnumerator<TableRow> GetEnumerator() { return Rows.Select(r => new TableRow(_Table, r)).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class TableRow
    {
        internal readonly Table Table;
        internal readonly DocRow Node;
        internal TableRow(Table table, DocRow node) { Table = table; Node = node; }
        public int Index { get { return Node.Table.Rows.IndexOf(Node); } }
        public TableCellCollection Cells { get { return new TableCellCollection(this); } }
        public TableCell FirstCell { get { return new TableCell(this, Node.Cells[0]); } }
        public TableCell LastCell { get { return new TableCell(this, Node.Cells[Node.Cells.Count - 1]); } }
        public DocumentRange Range { get { return Table.RangeOf(Table.Doc, Node.Cells.SelectMany(c => c.Paras).ToList()); } }
    }

    public class TableCellCollection : IEnumerable<TableCell>
    {
        private readonly List<TableCell> _Items;
        internal TableCellCollection(TableRow row) { _Items = row.Node.Cells.Select(c => new TableCell(row, c)).ToList(); }
        public int Count { get { return _Items.Count; } }
        public TableCell this[int index] { get { return _Items[index]; } }
        public IEnumerator<TableCell> GetEnumerator() { return _Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _Items.GetEnumerator(); }
    }

    public class TableCell
    {
        internal readonly DocCell Node;
        private readonly TableRow _Row;
        internal TableCell(TableRow row, DocCell node) { _Row = row; Node = node; }
        public int Index { get { return Node.Row.Cells.IndexOf(Node); } }
        public TableRow Row { get { return _Row; } }
        public DocumentRange Range { get { return Table.RangeOf(_Row.Table.Doc, Node.Paras); } }
        public TableCellBorders Borders { get { return new TableCellBorders(Node); } }
        public TableCellVerticalAlignment VerticalAlignment { set { Node.VerticalAlignment = value; } }
        public bool WordWrap { set { Node.WordWrap = value; } }
        public WidthType PreferredWidthType { set { Node.WidthType = value; } }
        public float PreferredWidth { get { return Units.FromTwips(Node.Width); } set { Node.Width = Units.ToTwips(value); } }
        public Color BackgroundColor { set { Node.BackgroundColor = value; } }
    }

    public class TableCellBorders
    {
        private readonly DocCell _Cell;
        internal TableCellBorders(DocCell cell) { _Cell = cell; }
        public TableCellBorder Left { get { return new TableCellBorder(_Cell, 0); } }
        public TableCellBorder Top { get { return new TableCellBorder(_Cell, 1); } }
        public TableCellBorder Right { get { return new TableCellBorder(_Cell, 2); } }
        public TableCellBorder Bottom { get { return new TableCellBorder(_Cell, 3); } }
    }

    public class TableCellBorder
    {
        private readonly DocCell _Cell;
        private readonly int _Side;
        internal TableCellBorder(DocCell cell, int side) { _Cell = cell; _Side = side; }
        public TableBorderLineStyle LineStyle
        {
            get { return _Cell.Borders[_Side] ? TableBorderLineStyle.Single : TableBorderLineStyle.None; }
            set { _Cell.Borders[_Side] = value != TableBorderLineStyle.None; }
        }
    }

    public class FieldCollection : IEnumerable<Field>
    {
        private readonly SubDocument _Doc;
        internal FieldCollection(SubDocument doc) { _Doc = doc; }
        private List<Field> Items { get { return _Doc.Store.FieldMarks().Select(f => new Field(_Doc, f)).ToList(); } }
        public int Count { get { return Items.Count; } }
        public Field this[int index] { get { return Items[index]; } }

        /// <summary>A field with this code and an empty result at a position; a caret there goes after it.</summary>
        public Field Add(DocumentPosition pos, string code)
        {
            int off;
            DocPara p = _Doc.Store.Locate(pos.Pos, out off);
            DocRun look = _Doc.Store.StyleAt(p, off);
            _Doc.Store.InsertRuns(pos.Pos, new[] { look.Copy(RunKind.FieldStart, ""), look.Copy(RunKind.Text, code), look.Copy(RunKind.FieldCodeEnd, ""), look.Copy(RunKind.FieldResultEnd, "") });
            Document document = _Doc as Document;
            if (document != null && document.Caret >= pos.Pos) document.Caret += code.Length + 3;
            return new Field(_Doc, new[] { pos.Pos, pos.Pos + 1 + code.Length, pos.Pos + 2 + code.Length });
        }

        public IEnumerator<Field> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Field
    {
        private readonly SubDocument _Doc;
        private readonly int[] _Marks;
        internal Field(SubDocument doc, int[] marks) { _Doc = doc; _Marks = marks; }
        /// <summary>From the start mark to after the result end mark.</summary>
        public DocumentRange Range { get { return new DocumentRange(_Doc, _Marks[0], _Marks[2] + 1); } }
        public DocumentRange CodeRange { get { return new DocumentRange(_Doc, _Marks[0] + 1, _Marks[1]); } }
    }

    public class SectionCollection
    {
        private readonly Document _Doc;
        internal SectionCollection(Document doc) { _Doc = doc; }
        /// <summary>
        /// This stub has exactly one section, and any index other than 0 throws. A DevExpress
        /// document can hold several sections.
        /// </summary>
        public Section this[int index] { get { if (index != 0) throw new ArgumentOutOfRangeException("index"); return new Section(_Doc); } }
    }

    public class Section
    {
        private readonly Document _Doc;
        internal Section(Document doc) { _Doc = doc; }

        public SubDocument BeginUpdateFooter()
        {
            if (_Doc.Store.Footer == null) _Doc.Store.Footer = new DocStore();
            return new SubDocument(_Doc.Store.Footer);
        }
        public void EndUpdateFooter(SubDocument document) { }
    }

    public class Argument
    {
        internal Argument(string value) { Value = value; }
        public string Value { get; private set; }
    }

    public class ArgumentCollection : List<Argument> { }

    public class CalculateDocumentVariableEventArgs : EventArgs
    {
        internal CalculateDocumentVariableEventArgs(string name, IEnumerable<string> arguments)
        {
            VariableName = name;
            Arguments = new ArgumentCollection();
            Arguments.AddRange(arguments.Select(a => new Argument(a)));
        }
        public string VariableName { get; private set; }
        public ArgumentCollection Arguments { get; private set; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }
}
