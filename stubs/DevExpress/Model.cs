// DevExpress stand-in (see DocumentStore.cs): the DevExpress.XtraRichEdit.Model view that
// DocumentModelToUDF reads: the same document as one piece table of paragraphs and runs (field marks,
// text runs, a paragraph run at each paragraph's end), tables over paragraph ranges, margins in twips.
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraRichEdit.Internal;

namespace DevExpress.XtraRichEdit.Model
{
    /// <summary>
    /// Builds a fixed index snapshot of one DocStore: the DocumentModel constructor makes one
    /// PieceTable and one Section whose last paragraph index is the paragraph count minus one. The
    /// PieceTable walks store.Paras() in order, so body and cell paragraphs get consecutive
    /// indices; each DocRun becomes a field mark run or a TextRun, and a ParagraphRun closes every
    /// paragraph, which is what LastRunIndex points at (one text run gives runs 0 and 1). Tables
    /// are mapped afterwards: each TableCell holds the indices of its cell's first and last
    /// paragraphs, which are then marked as in that cell, so every cell needs at least one
    /// paragraph. Text, fonts, alignment and IsEmpty read the live DocRun and DocPara, while
    /// indices, tables and the margins copied into the Section stay as they were at construction.
    /// The index structs only wrap ints, which IndexedList turns back into list positions.
    /// </summary>
    public enum ParagraphAlignment { Left, Right, Center, Justify }
    public enum UnderlineType { None, Single }

    public struct ParagraphIndex
    {
        private readonly int _Value;
        public ParagraphIndex(int value) { _Value = value; }
        public static bool operator <(ParagraphIndex a, ParagraphIndex b) { return a._Value < b._Value; }
        public static bool operator >(ParagraphIndex a, ParagraphIndex b) { return a._Value > b._Value; }
        public static bool operator <=(ParagraphIndex a, ParagraphIndex b) { return a._Value <= b._Value; }
        public static bool operator >=(ParagraphIndex a, ParagraphIndex b) { return a._Value >= b._Value; }
        public static bool operator ==(ParagraphIndex a, ParagraphIndex b) { return a._Value == b._Value; }
        public static bool operator !=(ParagraphIndex a, ParagraphIndex b) { return a._Value != b._Value; }
        public static ParagraphIndex operator +(ParagraphIndex a, int b) { return new ParagraphIndex(a._Value + b); }
        public static ParagraphIndex operator ++(ParagraphIndex a) { return new ParagraphIndex(a._Value + 1); }
        public static explicit operator int(ParagraphIndex a) { return a._Value; }
        public override bool Equals(object obj) { return obj is ParagraphIndex && ((ParagraphIndex)obj)._Value == _Value; }
        public override int GetHashCode() { return _Value; }
    }

    public struct RunIndex
    {
        private readonly int _Value;
        public RunIndex(int value) { _Value = value; }
        public static bool operator <=(RunIndex a, RunIndex b) { return a._Value <= b._Value; }
        public static bool operator >=(RunIndex a, RunIndex b) { return a._Value >= b._Value; }
        public static bool operator ==(RunIndex a, RunIndex b) { return a._Value == b._Value; }
        public static bool operator !=(RunIndex a, RunIndex b) { return a._Value != b._Value; }
        public static RunIndex operator ++(RunIndex a) { return new RunIndex(a._Value + 1); }
        public override bool Equals(object obj) { return obj is RunIndex && ((RunIndex)obj)._Value == _Value; }
        public override int GetHashCode() { return _Value; }
        public static explicit operator int(RunIndex a) { return a._Value; }
    }

    public struct SectionIndex
    {
        private readonly int _Value;
        public SectionIndex(int value) { _Value = value; }
        public static explicit operator int(SectionIndex a) { return a._Value; }
    }

    public class CharacterProperties
    {
        public string FontName = DocStore.DefaultFont;
        public float FontSize = DocStore.DefaultSize;
        public bool FontBold, FontItalic;
        public UnderlineType FontUnderlineType;
    }

    public class ParagraphStyle
    {
        private readonly CharacterProperties _CharacterProperties = new CharacterProperties();
        public string StyleName { get { return "Normal"; } }
        public CharacterProperties CharacterProperties { get { return _CharacterProperties; } }
    }

    public class ParagraphStyleCollection : List<ParagraphStyle>
    {
        public ParagraphStyle DefaultItem { get { return this[0]; } }
    }

    public class DocumentModel
    {
        private readonly ParagraphStyleCollection _ParagraphStyles = new ParagraphStyleCollection { new ParagraphStyle() };
        private readonly PieceTable _PieceTable;
        private readonly IndexedList<SectionIndex, Section> _Sections = new IndexedList<SectionIndex, Section>(i => (int)i);

        internal DocumentModel(DocStore store)
        {
            _PieceTable = new PieceTable(store, _ParagraphStyles.DefaultItem);
            _Sections.Items.Add(new Section(store, _PieceTable.Paragraphs.Count));
        }

        public IndexedList<SectionIndex, Section> Sections { get { return _Sections; } }
        public ParagraphStyleCollection ParagraphStyles { get { return _ParagraphStyles; } }
        public PieceTable ActivePieceTable { get { return _PieceTable; } }
    }

    public class SectionMargins
    {
        public int Left, Right, Top, Bottom, HeaderOffset, FooterOffset;
    }

    public class SectionPage
    {
        public bool Landscape;
    }

    public class Section
    {
        internal Section(DocStore s, int paragraphCount)
        {
            Margins = new SectionMargins { Left = s.MarginLeft, Right = s.MarginRight, Top = s.MarginTop, Bottom = s.MarginBottom, HeaderOffset = s.HeaderOffset, FooterOffset = s.FooterOffset };
            Page = new SectionPage { Landscape = s.Landscape };
            FirstParagraphIndex = new ParagraphIndex(0);
            LastParagraphIndex = new ParagraphIndex(paragraphCount - 1);
        }
        public SectionMargins Margins { get; private set; }
        public SectionPage Page { get; private set; }
        public ParagraphIndex FirstParagraphIndex { get; private set; }
        public ParagraphIndex LastParagraphIndex { get; private set; }
    }

    public class IndexedList<TIndex, T> : IEnumerable<T>
    {
        internal readonly List<T> Items = new List<T>();
        private readonly System.Func<TIndex, int> _ToInt;
        internal IndexedList(System.Func<TIndex, int> toInt) { _ToInt = toInt; }
        public int Count { get { return Items.Count; } }
        public T this[TIndex index] { get { return Items[_ToInt(index)]; } }
        public IEnumerator<T> GetEnumerator() { return Items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class PieceTable
    {
        private readonly IndexedList<ParagraphIndex, Paragraph> _Paragraphs = new IndexedList<ParagraphIndex, Paragraph>(i => (int)i);
        private readonly IndexedList<RunIndex, TextRunBase> _Runs = new IndexedList<RunIndex, TextRunBase>(i => (int)i);
        private readonly IndexedList<int, Table> _Tables = new IndexedList<int, Table>(i => i);

        internal PieceTable(DocStore store, ParagraphStyle style)
        {
            Dictionary<DocPara, Paragraph> byPara = new Dictionary<DocPara, Paragraph>();
            foreach (DocPara p in store.Paras())
            {
                Paragraph mp = new Paragraph(this, p, new ParagraphIndex(_Paragraphs.Count), new RunIndex(_Runs.Count), style);
                foreach (DocRun r in p.Runs)
                {
                    TextRunBase run = r.Kind == RunKind.FieldStart ? new FieldCodeStartRun() : r.Kind == RunKind.FieldCodeEnd ? new FieldCodeEndRun()
                        : r.Kind == RunKind.FieldResultEnd ? (TextRunBase)new FieldResultEndRun() : new TextRun(r, new RunIndex(_Runs.Count));
                    run.Paragraph = mp;
                    _Runs.Items.Add(run);
                }
                _Runs.Items.Add(new ParagraphRun { Paragraph = mp });
                mp.LastRunIndex = new RunIndex(_Runs.Count - 1);
                _Paragraphs.Items.Add(mp);
                byPara[p] = mp;
            }
            foreach (DocTable t in store.Tables())
            {
                Table table = new Table();
                foreach (DocRow r in t.Rows)
                {
                    TableRow row = new TableRow();
                    foreach (DocCell c in r.Cells)
                    {
                        TableCell cell = new TableCell(byPara[c.Paras[0]].Index, byPara[c.Paras[c.Paras.Count - 1]].Index, c.Width);
                        c.Paras.ForEach(p => byPara[p].Cell = cell);
                        row.Cells.Add(cell);
                    }
                    table.Rows.Add(row);
                }
                _Tables.Items.Add(table);
            }
        }

        public IndexedList<ParagraphIndex, Paragraph> Paragraphs { get { return _Paragraphs; } }
        public IndexedList<RunIndex, TextRunBase> Runs { get { return _Runs; } }
        public IndexedList<int, Table> Tables { get { return _Tables; } }

        public string GetRunPlainText(RunIndex index)
        {
            TextRun run = _Runs[index] as TextRun;
            return run != null ? run.Text : "";
        }
    }

    public class Paragraph
    {
        private readonly DocPara _Para;
        internal TableCell Cell;

        internal Paragraph(PieceTable pieceTable, DocPara para, ParagraphIndex index, RunIndex firstRun, ParagraphStyle style)
        {
            PieceTable = pieceTable;
            _Para = para;
            Index = index;
            FirstRunIndex = firstRun;
            ParagraphStyle = style;
        }

        public PieceTable PieceTable { get; private set; }
        public ParagraphIndex Index { get; private set; }
        public RunIndex FirstRunIndex { get; private set; }
        public RunIndex LastRunIndex { get; internal set; }
        public ParagraphStyle ParagraphStyle { get; private set; }
        public bool IsEmpty { get { return _Para.Runs.Count == 0; } }
        public ParagraphAlignment Alignment { get { return (ParagraphAlignment)(int)_Para.Alignment; } }
        public int FirstLineIndent { get { return _Para.FirstLineIndent; } }
        public bool IsInCell() { return Cell != null; }
        public TableCell GetCell() { return Cell; }
    }

    public abstract class TextRunBase
    {
        public Paragraph Paragraph { get; internal set; }
    }

    public class FieldCodeStartRun : TextRunBase { }
    public class FieldCodeEndRun : TextRunBase { }
    public class FieldResultEndRun : TextRunBase { }
    public class ParagraphRun : TextRunBase { }

    public class TextRun : TextRunBase
    {
        private readonly DocRun _Run;
        private readonly RunIndex _Index;
        internal TextRun(DocRun run, RunIndex index) { _Run = run; _Index = index; }
        internal string Text { get { return _Run.Text; } }
        public RunIndex GetRunIndex() { return _Index; }
        public string FontName { get { return _Run.FontName; } }
        public float FontSize { get { return _Run.FontSize; } }
        public bool FontBold { get { return _Run.Bold; } }
        public bool FontItalic { get { return _Run.Italic; } }
        public UnderlineType FontUnderlineType { get { return _Run.Underline ? UnderlineType.Single : UnderlineType.None; } }
    }

    public class Table
    {
        private readonly List<TableRow> _Rows = new List<TableRow>();
        public List<TableRow> Rows { get { return _Rows; } }
        public TableRow FirstRow { get { return Rows[0]; } }
        public ParagraphIndex StartParagraphIndex { get { return FirstRow.Cells[0].StartParagraphIndex; } }
        public ParagraphIndex EndParagraphIndex { get { TableRow last = Rows[Rows.Count - 1]; return last.Cells[last.Cells.Count - 1].EndParagraphIndex; } }
    }

    public class TableRow
    {
        private readonly List<TableCell> _Cells = new List<TableCell>();
        public List<TableCell> Cells { get { return _Cells; } }
    }

    public class WidthUnit
    {
        internal WidthUnit(int value) { Value = value; }
        public int Value { get; private set; }
    }

    public class TableCell
    {
        internal TableCell(ParagraphIndex start, ParagraphIndex end, int width)
        {
            StartParagraphIndex = start;
            EndParagraphIndex = end;
            PreferredWidth = new WidthUnit(width);
        }
        public ParagraphIndex StartParagraphIndex { get; private set; }
        public ParagraphIndex EndParagraphIndex { get; private set; }
        public WidthUnit PreferredWidth { get; private set; }
    }
}
