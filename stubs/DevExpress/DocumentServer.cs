// DevExpress stand-in (see DocumentStore.cs): RichEditDocumentServer, a document without a window,
// with RTF loading and a one-record mail merge that computes DOCVARIABLE fields through the target
// document's CalculateDocumentVariable event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Internal;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Rtf }

    public class MailMergeOptions
    {
        public int FirstRecordIndex { get; set; }
        public int LastRecordIndex { get; set; }
        public MergeMode MergeMode { get; set; }
    }

    public class RichEditMailMergeOptions
    {
        public object DataSource { get; set; }
    }

    public class RichEditDocumentServerOptions
    {
        private readonly RichEditMailMergeOptions _MailMerge = new RichEditMailMergeOptions();
        public RichEditMailMergeOptions MailMerge { get { return _MailMerge; } }
    }

    public class RichEditDocumentServer : IDisposable, DevExpress.XtraPrinting.IPrintable
    {
        private readonly Document _Document = new Document();
        private readonly RichEditDocumentServerOptions _Options = new RichEditDocumentServerOptions();

        public Document Document { get { return _Document; } }
        public RichEditDocumentServerOptions Options { get { return _Options; } }

        /// <summary>Plain text; each line becomes a paragraph.</summary>
        public string Text
        {
            get { return _Document.Text; }
            set { _Document.Store = new DocStore(); _Document.Store.InsertText(0, value); }
        }

        public string RtfText { get { return _Document.RtfText; } set { _Document.RtfText = value; } }

        public void LoadDocumentTemplate(Stream stream, DocumentFormat format)
        {
            RtfText = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
        }

        public MailMergeOptions CreateMailMergeOptions() { return new MailMergeOptions(); }

        /// <summary>
        /// Puts one merged copy of this document into the target: each DOCVARIABLE field raises the
        /// target's CalculateDocumentVariable with its name and arguments and is replaced by the handled
        /// value (a string as text, a document server as its content) or by nothing; any other field
        /// keeps its result as text.
        /// </summary>
        public void MailMerge(MailMergeOptions options, Document targetDocument)
        {
            DocStore result = _Document.Store.Copy();
            Merge(result, targetDocument);
            if (result.Footer != null) Merge(result.Footer, targetDocument);
            targetDocument.Store = result;
        }

        private void Merge(DocStore store, Document target)
        {
            for (List<int[]> fields = store.FieldMarks(); fields.Count > 0; fields = store.FieldMarks())
            {
                int[] f = fields[0];
                DocRun look = null;
                store.ForRuns(f[0], f[1], r => { if (look == null && r.Kind == RunKind.Text) look = r; });
                List<string> words = SplitFieldCode(store.GetText(f[0] + 1, f[1]));
                object value = store.GetText(f[1] + 1, f[2]);
                if (words.Count > 1 && words[0].Equals("DOCVARIABLE", StringComparison.OrdinalIgnoreCase))
                {
                    CalculateDocumentVariableEventArgs e = new CalculateDocumentVariableEventArgs(words[1], words.Skip(2).TakeWhile(w => !w.StartsWith("\\")));
                    value = target.RaiseCalculateDocumentVariable(this, e) ? e.Value : "";
                }
                store.Delete(f[0], f[2] + 1 - f[0]);
                RichEditDocumentServer content = value as RichEditDocumentServer;
                if (content != null) store.InsertStore(f[0], content.Document.Store);
                else store.InsertText(f[0], Convert.ToString(value), look);
            }
        }

        /// <summary>Words of a field code; double quotes hold a word with spaces together.</summary>
        internal static List<string> SplitFieldCode(string code)
        {
            List<string> words = new List<string>();
            StringBuilder word = null;
            bool quoted = false;
            foreach (char ch in code)
            {
                if (ch == '"') { quoted = !quoted; if (word == null) word = new StringBuilder(); continue; }
                if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (word != null) words.Add(word.ToString());
                    word = null;
                    continue;
                }
                (word = word ?? new StringBuilder()).Append(ch);
            }
            if (word != null) words.Add(word.ToString());
            return words;
        }

        public void Dispose() { }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum MergeMode { NewSection }
}
