// DevExpress stand-in (see DocumentStore.cs): DevExpress.XtraPrinting over System.Drawing.Printing.
// PrintableComponentLink.Print hands its PrintDocument to the StartPrint handlers (who may set the
// copies) and prints the component's document: paragraphs as wrapped lines, a table row as its cells
// side by side, "\f" as a new page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraRichEdit.Internal;

namespace DevExpress.XtraPrinting
{
    /// <summary>Something whose document a link prints: a RichEditDocumentServer or a RichEditControl.</summary>
    public interface IPrintable { }

    public class PrintDocumentEventArgs : EventArgs
    {
        public PrintDocumentEventArgs(PrintDocument document) { PrintDocument = document; }
        public PrintDocument PrintDocument { get; private set; }
    }

    public delegate void PrintDocumentEventHandler(object sender, PrintDocumentEventArgs e);

    public class PrintingSystem : IDisposable
    {
        /// <summary>
        /// Both flags are stored but never read in this stub. In DevExpress they control the
        /// margins warning and the print status dialog. Here printing always runs through a
        /// StandardPrintController, which shows no status dialog.
        /// </summary>
        public bool ShowMarginsWarning { get; set; }
        public bool ShowPrintStatusDialog { get; set; }
        public event PrintDocumentEventHandler StartPrint;
        internal void RaiseStartPrint(PrintDocument document) { if (StartPrint != null) StartPrint(this, new PrintDocumentEventArgs(document)); }
        public void Dispose() { }
    }

    public class PrintableComponentLink : IDisposable
    {
        public PrintableComponentLink(PrintingSystem printingSystem) { PrintingSystem = printingSystem; }
        public PrintingSystem PrintingSystem { get; private set; }
        public IPrintable Component { get; set; }

        /// <summary>Prints to the named printer; an empty name means the default printer.</summary>
        public void Print(string printerName)
        {
            DocStore store = Component is DevExpress.XtraRichEdit.RichEditDocumentServer
                ? ((DevExpress.XtraRichEdit.RichEditDocumentServer)Component).Document.Store
                : ((DevExpress.XtraRichEdit.RichEditControl)Component).Document.Store;
            using (PrintDocument document = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName)) document.PrinterSettings.PrinterName = printerName;
                document.PrintController = new StandardPrintController();
                PrintingSystem.RaiseStartPrint(document);
                List<string[]> lines = Lines(store);
                int next = 0;
                // Everything is printed as plain text in one 11-point default font inside the
                // printer's default margins. Run fonts, sizes, bold, alignment, the document's own
                // page margins and its footer are all ignored. DevExpress prints the laid-out,
                // formatted document instead.
                using (Font font = new Font(DocStore.DefaultFont, 11))
                {
                    document.BeginPrint += (s, e) => next = 0;
                    document.PrintPage += (s, e) =>
                    {
                        float y = e.MarginBounds.Top, height = font.GetHeight(e.Graphics);
                        while (next < lines.Count)
                        {
                            string[] cells = lines[next];
                            if (cells.Length == 1 && cells[0] == "\f") { next++; break; }
                            float width = e.MarginBounds.Width / (float)cells.Length;
                            List<string>[] wrapped = cells.Select(c => Wrap(e.Graphics, font, c, width)).ToArray();
                            int rows = wrapped.Max(w => w.Count);
                            if (y + rows * height > e.MarginBounds.Bottom && y > e.MarginBounds.Top) break;
                            // DrawString into a layout rectangle prints nothing under Mono, so each line goes to a point
                            for (int c = 0; c < cells.Length; c++)
                                for (int r = 0; r < wrapped[c].Count; r++)
                                    e.Graphics.DrawString(wrapped[c][r], font, Brushes.Black, e.MarginBounds.Left + c * width, y + r * height);
                            y += rows * height;
                            next++;
                        }
                        e.HasMorePages = next < lines.Count;
                    };
                    document.Print();
                }
            }
        }

        /// <summary>The lines of a text that fit a width, broken between words.</summary>
        private static List<string> Wrap(Graphics graphics, Font font, string text, float width)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in text.Split('\n'))
            {
                string line = "";
                foreach (string word in paragraph.Split(' '))
                {
                    string longer = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && graphics.MeasureString(longer, font).Width > width)
                    {
                        lines.Add(line);
                        longer = word;
                    }
                    line = longer;
                }
                lines.Add(line);
            }
            return lines;
        }

        private static List<string[]> Lines(DocStore store)
        {
            List<string[]> lines = new List<string[]>();
            foreach (object block in store.Blocks)
            {
                DocTable table = block as DocTable;
                if (table != null)
                {
                    lines.AddRange(table.Rows.Select(r => r.Cells.Select(c => string.Join("\n", c.Paras.Select(p => p.Text))).ToArray()));
                    continue;
                }
                string[] parts = ((DocPara)block).Text.Split('\f');
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0) lines.Add(new[] { "\f" });
                    if (i == 0 || parts[i].Length > 0) lines.Add(new[] { parts[i].Length == 0 ? " " : parts[i] });
                }
            }
            return lines;
        }

        public void Dispose() { }
    }
}
