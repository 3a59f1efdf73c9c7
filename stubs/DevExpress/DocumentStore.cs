// Stand-in for DevExpress (XtraRichEdit, XtraGrid, XtraTreeList, XtraEditors, XtraPrinting, Utils),
// which no package registry here serves. This folder is one small library with only the members that
// DRAREVEL.RTFDilekce calls. This file holds the in-memory document that every view of it
// (API.Native, Model, RichEditDocumentServer, RichEditControl) reads and changes: paragraphs of runs,
// tables of rows of cells, fields as start / code end / result end runs, one section with margins and
// a footer. A position counts each character, each field mark and each paragraph mark as one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit.Internal
{
    internal enum RunKind { Text, FieldStart, FieldCodeEnd, FieldResultEnd }

    internal class DocRun
    {
        public RunKind Kind;
        public string Text = "";
        public string FontName = DocStore.DefaultFont;
        public float FontSize = DocStore.DefaultSize;
        public bool Bold, Italic, Underline;

        public int Length { get { return Kind == RunKind.Text ? Text.Length : 1; } }

        public DocRun Copy(RunKind kind, string text)
        {
            DocRun r = (DocRun)MemberwiseClone();
            r.Kind = kind;
            r.Text = text;
            return r;
        }
    }

    internal class DocPara
    {
        public List<DocRun> Runs = new List<DocRun>();
        public ParagraphAlignment Alignment;
        public int FirstLineIndent;
        public DocCell Cell;

        public int ContentLength { get { return Runs.Sum(r => r.Length); } }
        public int Length { get { return ContentLength + 1; } }
        public string Text { get { return string.Concat(Runs.Where(r => r.Kind == RunKind.Text).Select(r => r.Text)); } }

        public DocPara Copy(DocCell cell)
        {
            DocPara p = new DocPara { Alignment = Alignment, FirstLineIndent = FirstLineIndent, Cell = cell };
            p.Runs = Runs.Select(r => r.Copy(r.Kind, r.Text)).ToList();
            return p;
        }
    }

    internal class DocTable
    {
        public List<DocRow> Rows = new List<DocRow>();
        public int PadLeft = 108, PadTop, PadRight = 108, PadBottom;

        public DocTable Copy()
        {
            DocTable t = (DocTable)MemberwiseClone();
            t.Rows = new List<DocRow>();
            foreach (DocRow r in Rows)
            {
                DocRow nr = new DocRow { Table = t };
                foreach (DocCell c in r.Cells) nr.Cells.Add(c.Copy(nr, true));
                t.Rows.Add(nr);
            }
            return t;
        }
    }

    internal class DocRow
    {
        public DocTable Table;
        public List<DocCell> Cells = new List<DocCell>();
    }

    internal class DocCell
    {
        public DocRow Row;
        public List<DocPara> Paras = new List<DocPara>();
        public int Width = 1440;
        public WidthType WidthType = WidthType.Auto;
        public bool[] Borders = { true, true, true, true };
        public TableCellVerticalAlignment VerticalAlignment;
        public bool WordWrap = true;
        public Color BackgroundColor = Color.Empty;

        /// <summary>A copy with the same look; its paragraphs are copied too, or one empty one.</summary>
        public DocCell Copy(DocRow row, bool withText)
        {
            DocCell c = (DocCell)MemberwiseClone();
            c.Row = row;
            c.Borders = (bool[])Borders.Clone();
            c.Paras = withText ? Paras.Select(p => p.Copy(c)).ToList() : new List<DocPara> { new DocPara { Cell = c } };
            return c;
        }
    }

    /// <summary>
    /// One story (the body or a footer): blocks that are paragraphs or tables, and for the body the
    /// section's page settings in twips.
    /// </summary>
    internal class DocStore
    {
        public const string DefaultFont = "Times New Roman";
        public const float DefaultSize = 12;

        public List<object> Blocks = new List<object>();
        public int MarginLeft = 1800, MarginRight = 1800, MarginTop = 1440, MarginBottom = 1440;
        public int HeaderOffset = 720, FooterOffset = 720;
        public int PageWidth = 11906, PageHeight = 16838;
        public bool Landscape;
        public DocStore Footer;

        public DocStore()
        {
            Blocks.Add(new DocPara());
        }

        public DocStore Copy()
        {
            DocStore s = (DocStore)MemberwiseClone();
            s.Blocks = Blocks.Select(b => b is DocPara ? (object)((DocPara)b).Copy(null) : ((DocTable)b).Copy()).ToList();
            if (Footer != null) s.Footer = Footer.Copy();
            return s;
        }

        public List<DocPara> Paras()
        {
            List<DocPara> list = new List<DocPara>();
            foreach (object b in Blocks)
            {
                if (b is DocPara) list.Add((DocPara)b);
                else foreach (DocRow r in ((DocTable)b).Rows) foreach (DocCell c in r.Cells) list.AddRange(c.Paras);
            }
            return list;
        }

        public IEnumerable<DocTable> Tables() { return Blocks.OfType<DocTable>(); }

        public int Length { get { return Paras().Sum(p => p.Length); } }

        public int StartOf(DocPara para)
        {
            int pos = 0;
            foreach (DocPara p in Paras())
            {
                if (p == para) return pos;
                pos += p.Length;
            }
            throw new ArgumentException("paragraph is not in this document");
        }

        /// <summary>The paragraph holding a position and the offset in it; the end lands in the last one.</summary>
        public DocPara Locate(int pos, out int offset)
        {
            List<DocPara> list = Paras();
            int start = 0;
            foreach (DocPara p in list)
            {
                if (pos < start + p.Length)
                {
                    offset = pos - start;
                    return p;
                }
                start += p.Length;
            }
            DocPara last = list[list.Count - 1];
            offset = last.ContentLength;
            return last;
        }

        public IList Container(DocPara p)
        {
            return p.Cell != null ? (IList)p.Cell.Paras : Blocks;
        }

        /// <summary>Splits the text run at an offset and returns the index of the run that starts there.</summary>
        public static int SplitRunsAt(DocPara p, int offset)
        {
            int acc = 0;
            for (int i = 0; i < p.Runs.Count; i++)
            {
                DocRun r = p.Runs[i];
                if (offset == acc) return i;
                if (offset < acc + r.Length)
                {
                    int cut = offset - acc;
                    p.Runs.Insert(i + 1, r.Copy(RunKind.Text, r.Text.Substring(cut)));
                    r.Text = r.Text.Substring(0, cut);
                    return i + 1;
                }
                acc += r.Length;
            }
            return p.Runs.Count;
        }

        /// <summary>Ends a paragraph at an offset; the rest goes into a new paragraph after it.</summary>
        public DocPara SplitPara(DocPara p, int offset)
        {
            int i = SplitRunsAt(p, offset);
            DocPara q = new DocPara { Alignment = p.Alignment, FirstLineIndent = p.FirstLineIndent, Cell = p.Cell };
            q.Runs = p.Runs.Skip(i).ToList();
            p.Runs.RemoveRange(i, p.Runs.Count - i);
            IList c = Container(p);
            c.Insert(c.IndexOf(p) + 1, q);
            return q;
        }

        /// <summary>The look of the character before a position, else after it, else the default.</summary>
        public DocRun StyleAt(DocPara p, int offset)
        {
            DocRun before = null, after = null;
            int acc = 0;
            foreach (DocRun r in p.Runs)
            {
                if (acc < offset && r.Kind == RunKind.Text) before = r;
                if (acc >= offset && after == null && r.Kind == RunKind.Text) after = r;
                acc += r.Length;
            }
            return before ?? after ?? new DocRun();
        }

        public void InsertRuns(int pos, IEnumerable<DocRun> runs)
        {
            int off;
            DocPara p = Locate(pos, out off);
            p.Runs.InsertRange(SplitRunsAt(p, off), runs);
        }

        /// <summary>Inserts text; a line break in it ends the paragraph. Returns the new text's length.</summary>
        public int InsertText(int pos, string text, DocRun look = null)
        {
            text = (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n');
            string[] lines = text.Split('\n');
            int off;
            DocPara p = Locate(pos, out off);
            look = look ?? StyleAt(p, off);
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    p = SplitPara(p, off);
                    off = 0;
                }
                if (lines[i].Length > 0)
                {
                    p.Runs.Insert(SplitRunsAt(p, off), look.Copy(RunKind.Text, lines[i]));
                    off += lines[i].Length;
                }
            }
            return text.Length;
        }

        /// <summary>Removes a range. Whole body paragraphs go with their marks; otherwise characters go
        /// one by one and a removed paragraph mark joins the next paragraph to this one.</summary>
        public void Delete(int start, int length)
        {
            int pos = 0;
            List<DocPara> whole = new List<DocPara>();
            foreach (DocPara p in Paras())
            {
                if (pos >= start && pos + p.Length <= start + length && p.Cell == null) whole.Add(p);
                pos += p.Length;
            }
            if (whole.Count > 0 && whole.Sum(p => p.Length) == length && whole.Count < Blocks.Count)
            {
                foreach (DocPara p in whole) Blocks.Remove(p);
                return;
            }
            for (int i = start + length - 1; i >= start; i--) DeleteChar(i);
        }

        public void DeleteChar(int pos)
        {
            int off;
            DocPara p = Locate(pos, out off);
            if (off >= p.ContentLength)
            {
                IList c = Container(p);
                int i = c.IndexOf(p);
                DocPara next = i + 1 < c.Count ? c[i + 1] as DocPara : null;
                if (next == null) return;
                p.Runs.AddRange(next.Runs);
                c.RemoveAt(i + 1);
                return;
            }
            int from = SplitRunsAt(p, off);
            int to = SplitRunsAt(p, off + 1);
            p.Runs.RemoveRange(from, to - from);
        }

        /// <summary>A table of empty cells at a position: before its paragraph, or after the part of the
        /// paragraph that comes before the position.</summary>
        public DocTable AddTable(int pos, int rows, int cols)
        {
            int off;
            DocPara p = Locate(pos, out off);
            if (p.Cell != null) throw new NotSupportedException("a table inside a table cell");
            if (off > 0) p = SplitPara(p, off);
            DocTable t = new DocTable();
            int width = (PageWidth - MarginLeft - MarginRight) / Math.Max(cols, 1);
            for (int r = 0; r < rows; r++)
            {
                DocRow row = new DocRow { Table = t };
                for (int c = 0; c < cols; c++)
                {
                    DocCell cell = new DocCell { Row = row, Width = width };
                    cell.Paras.Add(new DocPara { Cell = cell });
                    row.Cells.Add(cell);
                }
                t.Rows.Add(row);
            }
            Blocks.Insert(Blocks.IndexOf(p), t);
            return t;
        }

        /// <summary>Puts another story's content at a position: its first paragraph joins the text before
        /// the position, its last one the text after it, and tables and whole paragraphs go between.</summary>
        public void InsertStore(int pos, DocStore source)
        {
            List<object> blocks = source.Copy().Blocks;
            int off;
            DocPara p = Locate(pos, out off);
            if (blocks.Count == 1 && blocks[0] is DocPara)
            {
                p.Runs.InsertRange(SplitRunsAt(p, off), ((DocPara)blocks[0]).Runs);
                return;
            }
            if (p.Cell != null)
            {
                InsertText(pos, string.Join("\n", source.Paras().Select(x => x.Text)));
                return;
            }
            DocPara after = SplitPara(p, off);
            if (blocks[0] is DocPara)
            {
                p.Runs.AddRange(((DocPara)blocks[0]).Runs);
                blocks.RemoveAt(0);
            }
            if (blocks.Count > 0 && blocks[blocks.Count - 1] is DocPara)
            {
                after.Runs.InsertRange(0, ((DocPara)blocks[blocks.Count - 1]).Runs);
                blocks.RemoveAt(blocks.Count - 1);
            }
            Blocks.InsertRange(Blocks.IndexOf(after), blocks);
        }

        /// <summary>Applies a change to every text and field run in a range, splitting runs at its ends.</summary>
        public void ForRuns(int start, int end, Action<DocRun> change)
        {
            if (end <= start) return;
            int pos = 0;
            foreach (DocPara p in Paras())
            {
                int pStart = pos;
                pos += p.Length;
                if (pStart >= end || pos <= start) continue;
                int from = SplitRunsAt(p, Math.Max(start - pStart, 0));
                int to = SplitRunsAt(p, Math.Min(end - pStart, p.ContentLength));
                for (int i = from; i < to; i++) change(p.Runs[i]);
            }
        }

        /// <summary>The paragraphs that a range touches; an empty range touches the paragraph it is in.</summary>
        public List<DocPara> ParasIn(int start, int end)
        {
            List<DocPara> list = new List<DocPara>();
            int pos = 0;
            foreach (DocPara p in Paras())
            {
                if (pos < Math.Max(end, start + 1) && pos + p.Length > start) list.Add(p);
                pos += p.Length;
            }
            return list;
        }

        /// <summary>The text of a range, a paragraph mark as "\r\n" and field marks left out.</summary>
        public string GetText(int start, int end)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (DocPara p in Paras())
            {
                foreach (DocRun r in p.Runs)
                {
                    for (int i = 0; i < r.Length; i++, pos++)
                        if (pos >= start && pos < end && r.Kind == RunKind.Text) sb.Append(r.Text[i]);
                }
                if (pos >= start && pos < end) sb.Append("\r\n");
                pos++;
            }
            return sb.ToString();
        }

        /// <summary>Every field as (start, code end, result end) positions, outer fields first.</summary>
        public List<int[]> FieldMarks()
        {
            List<int[]> fields = new List<int[]>();
            Stack<int[]> open = new Stack<int[]>();
            int pos = 0;
            foreach (DocPara p in Paras())
            {
                foreach (DocRun r in p.Runs)
                {
                    if (r.Kind == RunKind.FieldStart) { int[] f = { pos, -1, -1 }; open.Push(f); fields.Add(f); }
                    else if (r.Kind == RunKind.FieldCodeEnd && open.Count > 0) open.Peek()[1] = pos;
                    else if (r.Kind == RunKind.FieldResultEnd && open.Count > 0) open.Pop()[2] = pos;
                    pos += r.Length;
                }
                pos++;
            }
            fields.RemoveAll(f => f[1] < 0 || f[2] < 0);
            return fields;
        }
    }
}
