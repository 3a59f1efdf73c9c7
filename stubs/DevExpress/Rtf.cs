// DevExpress stand-in (see DocumentStore.cs): reads and writes the RTF that the in-memory document
// holds: paragraphs with alignment and first-line indent, runs with font, size, bold, italic and
// underline, fields (\field, \fldinst, \fldrslt), tables (\trowd, \cellx, cell borders and vertical
// alignment, \cell, \row), page breaks, margins, orientation and the section footer. Other groups
// and control words that a word processor writes are read past.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit.Internal
{
    internal static class RtfWriter
    {
        public static string Write(DocStore store)
        {
            List<string> fonts = new List<string> { DocStore.DefaultFont };
            IEnumerable<DocPara> paras = store.Paras().Concat(store.Footer != null ? store.Footer.Paras() : new List<DocPara>());
            fonts.AddRange(paras.SelectMany(p => p.Runs).Select(r => r.FontName).Distinct().Where(f => !fonts.Contains(f)));

            StringBuilder sb = new StringBuilder(@"{\rtf1\ansi\ansicpg1254\deff0{\fonttbl");
            for (int i = 0; i < fonts.Count; i++) sb.Append(@"{\f" + i + @"\fnil\fcharset162 " + fonts[i] + ";}");
            sb.Append("}\n");
            sb.AppendFormat(@"\paperw{0}\paperh{1}\margl{2}\margr{3}\margt{4}\margb{5}\headery{6}\footery{7}", store.PageWidth, store.PageHeight,
                store.MarginLeft, store.MarginRight, store.MarginTop, store.MarginBottom, store.HeaderOffset, store.FooterOffset);
            sb.Append(store.Landscape ? "\\landscape\\sectd\\lndscpsxn\n" : "\\sectd\n");
            if (store.Footer != null)
            {
                sb.Append(@"{\footer ");
                WriteBlocks(sb, store.Footer, fonts);
                sb.Append("}\n");
            }
            WriteBlocks(sb, store, fonts);
            sb.Append("}");
            return sb.ToString();
        }

        private static void WriteBlocks(StringBuilder sb, DocStore store, List<string> fonts)
        {
            for (int b = 0; b < store.Blocks.Count; b++)
            {
                DocTable table = store.Blocks[b] as DocTable;
                if (table == null)
                {
                    WritePara(sb, (DocPara)store.Blocks[b], fonts, b < store.Blocks.Count - 1 ? "\\par" : "");
                    continue;
                }
                foreach (DocRow row in table.Rows)
                {
                    sb.AppendFormat(@"\trowd\trgaph0\trpaddl{0}\trpaddt{1}\trpaddr{2}\trpaddb{3}\trpaddfl3\trpaddft3\trpaddfr3\trpaddfb3", table.PadLeft, table.PadTop, table.PadRight, table.PadBottom);
                    int right = 0;
                    // Neither cell background colour nor preferred-width type is written out, so
                    // both are lost when this RTF is read back. DevExpress's RTF export keeps cell
                    // shading.
                    foreach (DocCell c in row.Cells)
                    {
                        string[] sides = { "l", "t", "r", "b" };
                        for (int s = 0; s < 4; s++) if (c.Borders[s]) sb.Append(@"\clbrdr" + sides[s] + @"\brdrs\brdrw10");
                        if (c.VerticalAlignment != TableCellVerticalAlignment.Top) sb.Append(c.VerticalAlignment == TableCellVerticalAlignment.Center ? @"\clvertalc" : @"\clvertalb");
                        if (!c.WordWrap) sb.Append(@"\clNoWrap");
                        right += c.Width;
                        sb.Append(@"\cellx" + right);
                    }
                    sb.Append("\n");
                    foreach (DocCell c in row.Cells)
                        for (int i = 0; i < c.Paras.Count; i++) WritePara(sb, c.Paras[i], fonts, i < c.Paras.Count - 1 ? "\\par" : "\\cell");
                    sb.Append("\\row\n");
                }
            }
        }

        private static void WritePara(StringBuilder sb, DocPara p, List<string> fonts, string end)
        {
            sb.Append(@"\pard\plain");
            if (p.Cell != null) sb.Append(@"\intbl");
            sb.Append(p.Alignment == ParagraphAlignment.Center ? @"\qc" : p.Alignment == ParagraphAlignment.Right ? @"\qr" : p.Alignment == ParagraphAlignment.Justify ? @"\qj" : @"\ql");
            if (p.FirstLineIndent != 0) sb.Append(@"\fi" + p.FirstLineIndent);
            sb.Append(" ");
            foreach (DocRun r in p.Runs)
            {
                if (r.Kind == RunKind.FieldStart) sb.Append(@"{\field{\*\fldinst ");
                else if (r.Kind == RunKind.FieldCodeEnd) sb.Append(@"}{\fldrslt ");
                else if (r.Kind == RunKind.FieldResultEnd) sb.Append("}}");
                else
                {
                    sb.Append(@"{\f" + fonts.IndexOf(r.FontName) + @"\fs" + Math.Round(r.FontSize * 2).ToString(CultureInfo.InvariantCulture));
                    if (r.Bold) sb.Append(@"\b");
                    if (r.Italic) sb.Append(@"\i");
                    if (r.Underline) sb.Append(@"\ul");
                    sb.Append(" ");
                    foreach (char ch in r.Text)
                    {
                        if (ch == '\\' || ch == '{' || ch == '}') sb.Append('\\').Append(ch);
                        else if (ch == '\t') sb.Append(@"\tab ");
                        else if (ch == '\f') sb.Append(@"\page ");
                        else if (ch > 127) sb.Append(@"\u" + (short)ch + "?");
                        else sb.Append(ch);
                    }
                    sb.Append("}");
                }
            }
            sb.Append(end).Append("\n");
        }
    }

    internal static class RtfReader
    {
        private enum Dest { Text, Skip, Fonts, FieldInst }

        private class State
        {
            public DocRun Look = new DocRun();
            public Dest Dest;
            public int FontNumber;
            public int Uc = 1;
            public string Kind = "";
            public bool FieldHasInst;
            public State Copy() { State s = (State)MemberwiseClone(); s.Look = Look.Copy(RunKind.Text, ""); s.Kind = ""; s.FieldHasInst = false; return s; }
        }

        private class CellDef
        {
            public bool[] Borders = new bool[4];
            public TableCellVerticalAlignment VerticalAlignment;
            public bool WordWrap = true;
            public int Right;
        }

        /// <summary>Where paragraphs go: the body or the footer.</summary>
        private class Target
        {
            public DocStore Store = new DocStore();
            public DocPara Cur = new DocPara();
            public bool ParaStarted;
            public ParagraphAlignment Alignment;
            public int FirstLineIndent;
            public bool InTable;
            public DocTable Table;
            public DocCell Cell;
            public List<DocCell> Cells = new List<DocCell>();
            public List<CellDef> Defs = new List<CellDef>();
            public CellDef Def = new CellDef();
            public int Side = -1;
            public int[] Padding = { 108, 0, 108, 0 };
            public Target() { Store.Blocks.Clear(); }
        }

        public static DocStore Read(string rtf)
        {
            rtf = rtf ?? "";
            Dictionary<int, string> fonts = new Dictionary<int, string>();
            Dictionary<int, int> fontCodePages = new Dictionary<int, int>();
            int codePage = 1252, defaultFont = 0, skip = 0;
            StringBuilder text = new StringBuilder(), fontName = new StringBuilder();
            List<byte> bytes = new List<byte>();
            Stack<State> states = new Stack<State>();
            Stack<Target> targets = new Stack<Target>();
            State st = new State();
            Target root = new Target(), t = root;
            bool groupStart = false, star = false;

            Action flushBytes = () =>
            {
                if (bytes.Count == 0) return;
                int cp;
                if (!fontCodePages.TryGetValue(st.FontNumber, out cp)) cp = codePage;
                text.Append(Decode(bytes.ToArray(), cp));
                bytes.Clear();
            };
            Action<RunKind, string> addRun = (kind, s) =>
            {
                if (st.Dest == Dest.Skip || st.Dest == Dest.Fonts || (kind == RunKind.Text && s.Length == 0)) return;
                t.Cur.Runs.Add(st.Look.Copy(kind, s));
                t.ParaStarted = true;
            };
            Action flush = () =>
            {
                flushBytes();
                if (st.Dest == Dest.Fonts) fontName.Append(text);
                else addRun(RunKind.Text, text.ToString());
                text.Clear();
            };
            Action<string> endPara = how =>
            {
                DocPara p = t.Cur;
                p.Alignment = t.Alignment;
                p.FirstLineIndent = t.FirstLineIndent;
                t.Cur = new DocPara();
                t.ParaStarted = false;
                if (how == "par" && !t.InTable)
                {
                    t.Store.Blocks.Add(p);
                    t.Table = null;
                    return;
                }
                if (how == "row")
                {
                    DocRow row = new DocRow();
                    for (int i = 0; i < t.Cells.Count; i++)
                    {
                        DocCell c = t.Cells[i];
                        c.Row = row;
                        if (i < t.Defs.Count)
                        {
                            CellDef d = t.Defs[i];
                            c.Borders = (bool[])d.Borders.Clone();
                            c.VerticalAlignment = d.VerticalAlignment;
                            c.WordWrap = d.WordWrap;
                            c.Width = d.Right - (i > 0 ? t.Defs[i - 1].Right : 0);
                            c.WidthType = WidthType.Fixed;
                        }
                        row.Cells.Add(c);
                    }
                    t.Cells.Clear();
                    if (row.Cells.Count == 0) return;
                    if (t.Table == null)
                    {
                        t.Table = new DocTable { PadLeft = t.Padding[0], PadTop = t.Padding[1], PadRight = t.Padding[2], PadBottom = t.Padding[3] };
                        t.Store.Blocks.Add(t.Table);
                    }
                    row.Table = t.Table;
                    t.Table.Rows.Add(row);
                    return;
                }
                if (t.Cell == null) t.Cell = new DocCell { Paras = new List<DocPara>() };
                p.Cell = t.Cell;
                t.Cell.Paras.Add(p);
                if (how == "cell")
                {
                    t.Cells.Add(t.Cell);
                    t.Cell = null;
                }
            };
            Action<Target> finish = target =>
            {
                if (target.ParaStarted || target.Store.Blocks.Count == 0 || target.Store.Blocks.Last() is DocTable)
                {
                    target.Cur.Alignment = target.Alignment;
                    target.Cur.FirstLineIndent = target.FirstLineIndent;
                    target.Store.Blocks.Add(target.Cur);
                }
            };

            for (int i = 0; i < rtf.Length; i++)
            {
                char ch = rtf[i];
                if (ch == '{' || ch == '}')
                {
                    flush();
                    if (ch == '{')
                    {
                        states.Push(st);
                        st = st.Copy();
                        groupStart = true;
                        continue;
                    }
                    if (states.Count == 0) break;
                    if (st.Kind == "fldinst") addRun(RunKind.FieldCodeEnd, "");
                    string kind = st.Kind;
                    bool hadInst = st.FieldHasInst;
                    st = states.Pop();
                    if (kind == "field" && hadInst) addRun(RunKind.FieldResultEnd, "");
                    if (kind == "footer")
                    {
                        finish(t);
                        targets.Pop();
                        root.Store.Footer = t.Store;
                        t = targets.Count > 0 ? targets.Peek() : root;
                    }
                    continue;
                }
                if (ch == '\r' || ch == '\n') continue;
                if (ch != '\\')
                {
                    if (skip > 0) { skip--; continue; }
                    if (st.Dest == Dest.Fonts && ch == ';')
                    {
                        flush();
                        fonts[st.FontNumber] = fontName.ToString().Trim();
                        fontName.Clear();
                        continue;
                    }
                    flushBytes();
                    text.Append(ch);
                    continue;
                }
                // a control symbol or a control word
                if (i + 1 >= rtf.Length) break;
                char next = rtf[i + 1];
                if (next == '\'')
                {
                    i += 3;
                    if (skip > 0) { skip--; continue; }
                    bytes.Add(byte.Parse(rtf.Substring(i - 1, 2), NumberStyles.HexNumber));
                    continue;
                }
                if (!char.IsLetter(next))
                {
                    i++;
                    if (next == '*') { star = true; continue; }
                    string symbol = next == '\\' || next == '{' || next == '}' ? next.ToString() : next == '~' ? "\u00A0" : next == '_' ? "-" : "";
                    if (next == '\r' || next == '\n') { flush(); endPara("par"); continue; }
                    flushBytes();
                    text.Append(symbol);
                    continue;
                }
                int j = i + 1;
                while (j < rtf.Length && char.IsLetter(rtf[j])) j++;
                string word = rtf.Substring(i + 1, j - i - 1);
                int k = j;
                if (k < rtf.Length && (rtf[k] == '-' || char.IsDigit(rtf[k]))) { k++; while (k < rtf.Length && char.IsDigit(rtf[k])) k++; }
                bool hasParam = k > j;
                int param = hasParam ? int.Parse(rtf.Substring(j, k - j), CultureInfo.InvariantCulture) : 1;
                if (k < rtf.Length && rtf[k] == ' ') k++;
                i = k - 1;

                if (word == "u")
                {
                    flushBytes();
                    text.Append((char)(param < 0 ? param + 65536 : param));
                    skip = st.Uc;
                    continue;
                }
                skip = 0;
                flush();
                bool first = groupStart;
                groupStart = false;
                if (first && star)
                {
                    star = false;
                    if (word == "fldinst" && st.Dest != Dest.Skip)
                    {
                        addRun(RunKind.FieldStart, "");
                        st.Kind = "fldinst";
                        states.Peek().FieldHasInst = true;
                    }
                    else st.Dest = Dest.Skip;
                    continue;
                }
                star = false;
                if (first)
                {
                    switch (word)
                    {
                        case "fonttbl": st.Dest = Dest.Fonts; continue;
                        case "field": st.Kind = "field"; continue;
                        case "fldrslt": continue;
                        case "footer":
                        case "footerr":
                            st.Kind = "footer";
                            t = new Target();
                            targets.Push(t);
                            continue;
                        // Everything inside these groups is dropped on reading, including headers,
                        // pictures, lists, footnotes and embedded objects. DevExpress imports this
                        // content.
                        case "colortbl": case "stylesheet": case "info": case "pict": case "header": case "headerl": case "headerr":
                        case "headerf": case "footerl": case "footerf": case "listtable": case "listoverridetable": case "object":
                        case "shp": case "nonshppict": case "ftnsep": case "ftnsepc": case "aftnsep": case "aftnsepc": case "footnote":
                            st.Dest = Dest.Skip; continue;
                    }
                }
                if (st.Dest == Dest.Skip) continue;
                switch (word)
                {
                    case "ansicpg": codePage = param; break;
                    case "deff": defaultFont = param; break;
                    case "uc": st.Uc = param; break;
                    case "f":
                        st.FontNumber = param;
                        if (st.Dest != Dest.Fonts && fonts.ContainsKey(param)) st.Look.FontName = fonts[param];
                        break;
                    case "fcharset":
                        int cp = param == 162 ? 1254 : param == 238 ? 1250 : param == 204 ? 1251 : param == 161 ? 1253 : 0;
                        if (st.Dest == Dest.Fonts && cp > 0) fontCodePages[st.FontNumber] = cp;
                        break;
                    case "fs": st.Look.FontSize = param / 2f; break;
                    case "b": st.Look.Bold = param != 0; break;
                    case "i": st.Look.Italic = param != 0; break;
                    case "ul": case "uld": case "uldb": case "ulw": case "ulth": st.Look.Underline = param != 0; break;
                    case "ulnone": st.Look.Underline = false; break;
                    case "plain":
                        st.Look = new DocRun();
                        st.FontNumber = defaultFont;
                        if (fonts.ContainsKey(defaultFont)) st.Look.FontName = fonts[defaultFont];
                        break;
                    case "pard": t.Alignment = ParagraphAlignment.Left; t.FirstLineIndent = 0; t.InTable = false; t.ParaStarted = true; break;
                    case "ql": t.Alignment = ParagraphAlignment.Left; break;
                    case "qc": t.Alignment = ParagraphAlignment.Center; break;
                    case "qr": t.Alignment = ParagraphAlignment.Right; break;
                    case "qj": t.Alignment = ParagraphAlignment.Justify; break;
                    case "fi": t.FirstLineIndent = param; break;
                    case "intbl": t.InTable = true; break;
                    // Here \line ends the paragraph, so a manual line break turns into a paragraph
                    // break. DevExpress keeps it as a line break inside the paragraph.
                    case "par": case "line": endPara("par"); break;
                    case "cell": endPara("cell"); break;
                    case "row": endPara("row"); break;
                    case "tab": text.Append('\t'); break;
                    case "page": addRun(RunKind.Text, "\f"); break;
                    case "emdash": text.Append('\u2014'); break;
                    case "endash": text.Append('\u2013'); break;
                    case "lquote": text.Append('\u2018'); break;
                    case "rquote": text.Append('\u2019'); break;
                    case "ldblquote": text.Append('\u201C'); break;
                    case "rdblquote": text.Append('\u201D'); break;
                    case "bullet": text.Append('\u2022'); break;
                    case "trowd": t.Defs.Clear(); t.Def = new CellDef(); t.Side = -1; break;
                    case "trpaddl": t.Padding[0] = param; break;
                    case "trpaddt": t.Padding[1] = param; break;
                    case "trpaddr": t.Padding[2] = param; break;
                    case "trpaddb": t.Padding[3] = param; break;
                    case "clbrdrl": t.Side = 0; t.Def.Borders[0] = true; break;
                    case "clbrdrt": t.Side = 1; t.Def.Borders[1] = true; break;
                    case "clbrdrr": t.Side = 2; t.Def.Borders[2] = true; break;
                    case "clbrdrb": t.Side = 3; t.Def.Borders[3] = true; break;
                    case "brdrnone": case "brdrnil": if (t.Side >= 0) t.Def.Borders[t.Side] = false; break;
                    case "clvertalt": t.Def.VerticalAlignment = TableCellVerticalAlignment.Top; break;
                    case "clvertalc": t.Def.VerticalAlignment = TableCellVerticalAlignment.Center; break;
                    case "clvertalb": t.Def.VerticalAlignment = TableCellVerticalAlignment.Bottom; break;
                    case "clNoWrap": t.Def.WordWrap = false; break;
                    case "cellx": t.Def.Right = param; t.Defs.Add(t.Def); t.Def = new CellDef(); t.Side = -1; break;
                    case "margl": case "marglsxn": root.Store.MarginLeft = param; break;
                    case "margr": case "margrsxn": root.Store.MarginRight = param; break;
                    case "margt": case "margtsxn": root.Store.MarginTop = param; break;
                    case "margb": case "margbsxn": root.Store.MarginBottom = param; break;
                    case "paperw": case "pgwsxn": root.Store.PageWidth = param; break;
                    case "paperh": case "pghsxn": root.Store.PageHeight = param; break;
                    case "headery": root.Store.HeaderOffset = param; break;
                    case "footery": root.Store.FooterOffset = param; break;
                    case "landscape": case "lndscpsxn": root.Store.Landscape = true; break;
                    default:
                        if (word.StartsWith("trbrdr") || word.StartsWith("brdr") && word.Length == 5) t.Side = -1;
                        break;
                }
            }
            flush();
            finish(root);
            return root.Store;
        }

        private static string Decode(byte[] data, int codePage)
        {
            try { return Encoding.GetEncoding(codePage).GetString(data); }
            catch (Exception) { return Encoding.GetEncoding(28591).GetString(data); }
        }
    }
}
