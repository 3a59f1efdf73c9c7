/*
 * Works as a COM-exposed report builder. A caller sets report settings and a name-to-value table
 * of document variables, then has an RTF body either shown as a saved document, previewed in the
 * editor form, or printed. For preview and print, the body is loaded as a mail-merge template with
 * a one-record data source and merged into a new document, and each DOCVARIABLE field is filled
 * from the table while a calculate handler is attached. KullaniciRaporParametreleriniHazirla runs
 * the same merge only to collect the variables the template uses into the table and publish their
 * keys. The DBType and ConnectionString setters write the static DatabaseFactory settings, and
 * each display path sets DatabaseFactory.CalismaSekli before showing frmEditorMain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraEditors;
using System.Threading;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

namespace DRAREVEL.RTFDilekce
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through IReportBuilder,
    /// which is why its public members are explicit interface implementations.
    /// </summary>
    [ComVisible(true)]
    [Guid("00E9C340-0C4A-490C-82F1-9BC2438AEBDB")]
    [ProgId("DRAREVEL.RTFDilekce.ReportBuilder")]
    [ComSourceInterfaces(typeof(IReportBuilder))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ReportBuilder : IReportBuilder
    {
        #region private variables

#region OleObject özellikleri
        /// <summary>
        /// Values are plain objects from SetDocumentVariable or RichEditDocumentServer instances
        /// from AddFormattedDocVariable, and either kind is handed to the merge as a field value.
        /// The table is created lazily, either by the DocumentVariables getter or by
        /// KullaniciRaporParametreleriniHazirla.
        /// </summary>
        private Hashtable _DocumentVariables;
        /// <summary>
        /// RTF text: ShowKayitliRapor assigns it directly as RtfText, and the merge paths load it
        /// as a template from its UTF-8 bytes, so it must be set before ShowReport or
        /// KullaniciRaporParametreleriniHazirla.
        /// </summary>
        private String _ReportBody;
        private int _DBType;
        private int _FoyKodu;
        /// <summary>
        /// Read only when printing, where it is cast to short as the printer copy count.
        /// </summary>
        private int _NumberOfCopies;
        private int _RaporKodu;
        private String _RaporBasligi;
        private String _Kullanici;
        private string _ConnectionString;
        /// <summary>
        /// Passed as the printer name to PrintableComponentLink.Print in the print branch.
        /// </summary>
        private string _DefaultPrinter;
        private bool _KullaniciRaporumu;
        /// <summary>
        /// Chooses the ShowReport path: true shows the body as saved RTF with no merge, false
        /// merges it first.
        /// </summary>
        private bool _KayitliRaporGoster;
#endregion

        /// <summary>
        /// Starts as true in the constructor; this class only stores it and exposes it through the
        /// interface.
        /// </summary>
        private bool _DevamEt;
        /// <summary>
        /// Chooses, in the merge path, between showing the editor form and printing without a form.
        /// </summary>
        private bool _Preview;
        /// <summary>
        /// Both font sizes start at 0, which leaves ChangeFontSizeIfNotEqualTo doing nothing until
        /// the caller sets both above zero.
        /// </summary>
        private float _FontSizeToCheck;
        private float _NewFontSize;
        /// <summary>
        /// Stays null until KullaniciRaporParametreleriniHazirla fills it.
        /// </summary>
        private String[] _DocumentVariablesKeys;

        #endregion

        public ReportBuilder()
        {
            // The culture is set on the calling thread, not on this object, so number and date
            // formatting for everything that runs later on that thread uses tr-TR.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("tr-TR");
          
            _DevamEt = true;
            _NewFontSize = 0;
            _FontSizeToCheck = 0;
        }
        
        #region IReportBuilder İmplementasyonu
        /// <summary>
        /// The getter creates the table on first access, so callers going through the interface
        /// never get null.
        /// </summary>
        Hashtable IReportBuilder.DocumentVariables
        {
            get
            {
                if (_DocumentVariables==null)
                {
                    _DocumentVariables = new Hashtable();
                }
                return _DocumentVariables;
            }
        }

        String IReportBuilder.ReportBody
        {
            get
            {
                return _ReportBody;
            }
            set
            {
                _ReportBody = value;
            }
        }

        int IReportBuilder.DBType
        {
            get
            {
                return _DBType;
            }
            set
            {
                _DBType = value;
                // Any value other than MSSQLServer selects MSAccess. Because DatabaseFactory is
                // static, the choice applies beyond this instance.
                if (value == (int)VeritabaniTipleri.MSSQLServer)
                {
                    /* USE SQL SERVER */
                    DatabaseFactory.VeritabaniTipi = VeritabaniTipleri.MSSQLServer;
                }
                else
                {
                    /* USE MS ACCESS */
                    DatabaseFactory.VeritabaniTipi = VeritabaniTipleri.MSAccess;
                }
                
                
            }
        }

        int IReportBuilder.FoyKodu
        {
            get
            {
                return _FoyKodu;
            }
            set
            {
                _FoyKodu = value;
            }
        }

        int IReportBuilder.NumberOfCopies
        {
            get
            {
                return _NumberOfCopies;
            }
            set
            {
                _NumberOfCopies = value;
            }
        }

        int IReportBuilder.RaporKodu
        {
            get
            {
                return _RaporKodu;
            }
            set
            {
                _RaporKodu = value;
            }
        }

        String IReportBuilder.RaporBasligi
        {
            get
            {
                return _RaporBasligi;
            }
            set
            {
                _RaporBasligi = value;
            }
        }

        String IReportBuilder.Kullanici
        {
            get
            {
                return _Kullanici;
            }
            set
            {
                _Kullanici = value;
            }
        }
        
        String IReportBuilder.ConnectionString
        {
            get
            {
                return _ConnectionString;
            }
            set
            {
                _ConnectionString = value;
                // The string is also copied to the static DatabaseFactory, so the last builder
                // that sets it decides the connection for all users of the factory.
                DatabaseFactory.ConnectionString = value;
            }
        }
        
        String IReportBuilder.DefaultPrinter
        {
            get
            {
                return _DefaultPrinter;
            }
            set
            {
                _DefaultPrinter = value;
            }
        }

        bool IReportBuilder.KullaniciRaporuMu
        {
            get
            {
                return _KullaniciRaporumu;
            }
            set
            {
                _KullaniciRaporumu = value;
            }
        }

        bool IReportBuilder.KayitliRaporGoster
        {
            get
            {
                return _KayitliRaporGoster;
            }
            set
            {
                _KayitliRaporGoster = value;
            }
        }

        bool IReportBuilder.DevamEt
        {
            get
            {
                return _DevamEt;
            }
            set
            {
                _DevamEt = value;
            }
        }

        bool IReportBuilder.Preview
        {
            get
            {
                return _Preview;
            }
            set
            {
                _Preview = value;
            }
        }

        float IReportBuilder.FontSizeToCheck
        {
            get
            {
                return _FontSizeToCheck;
            }
            set
            {
                _FontSizeToCheck = value;
            }
        }
        
        float IReportBuilder.NewFontSize
        {
            get
            {
                return _NewFontSize;
            }
            set
            {
                _NewFontSize = value;
            }
        }

        void IReportBuilder.ShowReport()
        {
            if (_KayitliRaporGoster)
            {
                ShowKayitliRapor();
            }
            else
            {
                ShowReportForPreview();
            }
        }
        
        String[] IReportBuilder.DocumentVariablesKeys
        {
            get
            {
                return _DocumentVariablesKeys;
            }
        }
        
        /// <summary>
        /// Returns "" both for a missing key and for a key stored with a null value. Other values
        /// come back through ToString.
        /// </summary>
        String IReportBuilder.GetDocumentVariable(String VariableName)
        {
            if (((IReportBuilder)this).DocumentVariables.ContainsKey(VariableName) && ((IReportBuilder)this).DocumentVariables[VariableName] != null)
            {
                return ((IReportBuilder)this).DocumentVariables[VariableName].ToString();
            }
            return "";
        }
        
        #endregion
                
        /// <summary>
        /// Works as an insert-or-replace, so setting the same name twice keeps only the last value.
        /// </summary>
        void IReportBuilder.SetDocumentVariable(String VariableName, object Value)
        {
            if (((IReportBuilder)this).DocumentVariables.ContainsKey(VariableName))
            {
                ((IReportBuilder)this).DocumentVariables[VariableName] = Value;
            }
            else
            {
                ((IReportBuilder)this).DocumentVariables.Add(VariableName, Value);
            }
        }

        /// <summary>
        /// The text becomes a document server that the variable handler returns as the field value.
        /// Hashtable.Add throws ArgumentException if the name already exists, unlike
        /// SetDocumentVariable.
        /// </summary>
        void IReportBuilder.AddFormattedDocVariable(String DocVaribleName, String FormattedValue)
        {
            RichEditDocumentServer _Formatted = new RichEditDocumentServer();
            _Formatted.Text = FormattedValue;
            ((IReportBuilder)this).DocumentVariables.Add(DocVaribleName, _Formatted);
        }

        /// <summary>
        /// Resizing runs only when both sizes are above zero, and the constructor leaves them at 0.
        /// Every paragraph whose size is not _FontSizeToCheck gets _NewFontSize.
        /// </summary>
        private void ChangeFontSizeIfNotEqualTo(Document MyDOC)
        {
            if (_FontSizeToCheck > 0 && _NewFontSize > 0)
            {
                CharacterProperties _CP;
                foreach (Paragraph _MyParagraph in MyDOC.Paragraphs)
                {
                    _CP = MyDOC.BeginUpdateCharacters(_MyParagraph.Range);
                    // For example, with FontSizeToCheck 10 and NewFontSize 12, a paragraph at 11
                    // pt becomes 12 pt and one at 10 pt is left as it is.
                    if (_CP.FontSize != _FontSizeToCheck)
                        _CP.FontSize = _NewFontSize;
                    // Each BeginUpdateCharacters is closed with EndUpdateCharacters before the
                    // next paragraph is read, so the edits are applied one paragraph at a time.
                    MyDOC.EndUpdateCharacters(_CP);
                }
            }
        }

        private void ShowKayitliRapor()
        {
            // The mode is stored in the shared static before the form is created and shown.
            DatabaseFactory.CalismaSekli = EditorCalismaSekilleri.FoyIcinKaydedilmisDokumaniOnizleme;

            frmEditorMain _MyForm;
            _MyForm = new frmEditorMain();   
   
            // The body is loaded as it is, with no mail merge, so DOCVARIABLE fields keep whatever
            // result the saved RTF already holds.
            _MyForm.RichEdit.Document.RtfText = ((IReportBuilder)this).ReportBody;

            _MyForm.RaporOnIzlemeBilgileri = this;

            _MyForm.ShowDialog();

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            _MyForm.Dispose();
        }
        
        private void ShowReportForPreview()
        {
            RichEditDocumentServer _RichEditDocumentServer = new RichEditDocumentServer();
            // The RTF string is turned into UTF-8 bytes, and the stream is disposed once the
            // template has been read from it.
            MemoryStream _MemStream = new MemoryStream(Encoding.UTF8.GetBytes(_ReportBody));
            _RichEditDocumentServer.LoadDocumentTemplate(_MemStream, DocumentFormat.Rtf);
            _MemStream.Dispose();
            
            // A single-item data source, together with FirstRecordIndex and LastRecordIndex both
            // set to 0, makes the merge emit exactly one copy of the template as one new section.
            List<string> _datasource = new List<string>();
            _datasource.Add("Ornek");
            _RichEditDocumentServer.Options.MailMerge.DataSource = _datasource;

            // Create mail merge options.
            MailMergeOptions _ME_OPT = _RichEditDocumentServer.CreateMailMergeOptions();
            _ME_OPT.FirstRecordIndex = 0;
            _ME_OPT.LastRecordIndex = 0;
            _ME_OPT.MergeMode = MergeMode.NewSection;

            if (_Preview)
            {
                using (frmEditorMain _MyForm = new frmEditorMain())
                {
                    // The handler is attached only while MailMerge runs, so every DOCVARIABLE
                    // field in the result is computed from the table as it stands at that moment.
                    // It is detached afterwards so the form does not call it again.
                    _MyForm.RichEdit.CalculateDocumentVariable += new CalculateDocumentVariableEventHandler(RichEdit_CalculateDocumentVariable);
                    _RichEditDocumentServer.MailMerge(_ME_OPT, _MyForm.RichEdit.Document);
                    _MyForm.RichEdit.CalculateDocumentVariable -= new CalculateDocumentVariableEventHandler(RichEdit_CalculateDocumentVariable);

                    // The mode is set after the merge and before the font change and display. The
                    // form also receives this builder as RaporOnIzlemeBilgileri.
                    DatabaseFactory.CalismaSekli = EditorCalismaSekilleri.OnIzleme;
                    ChangeFontSizeIfNotEqualTo(_MyForm.RichEdit.Document);
                    _MyForm.RaporOnIzlemeBilgileri = this;
                    _MyForm.ShowDialog();
                }
            }
            else
            {
                // The print branch merges into a second, formless document server, which
                // PrintViaLink then prints.
                RichEditDocumentServer _RichEditDocumentServerForPrint = new RichEditDocumentServer();

                _RichEditDocumentServerForPrint.Document.CalculateDocumentVariable += new CalculateDocumentVariableEventHandler(RichEdit_CalculateDocumentVariable);
                _RichEditDocumentServer.MailMerge(_ME_OPT, _RichEditDocumentServerForPrint.Document);
                _RichEditDocumentServerForPrint.Document.CalculateDocumentVariable -= new CalculateDocumentVariableEventHandler(RichEdit_CalculateDocumentVariable);

                // Font sizes are changed after the merge so the rule applies to the merged text,
                // including the field results.
                ChangeFontSizeIfNotEqualTo(_RichEditDocumentServerForPrint.Document);
                PrintViaLink(_RichEditDocumentServerForPrint);
                _RichEditDocumentServerForPrint.Dispose();
            }

            // The template server is disposed on both branches only after its MailMerge has
            // finished.
            _RichEditDocumentServer.Dispose();

        }

        private void RichEdit_CalculateDocumentVariable(object sender, CalculateDocumentVariableEventArgs e)
        {
            // A name that is not in the table is left unhandled, so the library's own result for
            // that field is kept.
            if (_DocumentVariables != null && _DocumentVariables.Contains(e.VariableName))
            {
                e.Value = _DocumentVariables[e.VariableName];
                e.Handled = true;
            }
        }


        /// <summary>
        /// The values go through the interface setters so that the DBType setter also updates
        /// DatabaseFactory. ReportBody and ConnectionString are not set here.
        /// </summary>
        void IReportBuilder.AssignValues(int pDBType, int pFoyKodu, int pRaporKodu, string pRaporBasligi, string pDefaultPrinter, int pNumberOfCopies, string pKullaniciAdi, bool pPreview, bool pKayitliRaporGoster)
        {
            IReportBuilder _Interface = this;
            _Interface.DBType = pDBType;
            _Interface.FoyKodu = pFoyKodu;
            _Interface.RaporKodu = pRaporKodu;
            _Interface.RaporBasligi = pRaporBasligi;
            _Interface.DefaultPrinter = pDefaultPrinter;
            _Interface.NumberOfCopies = pNumberOfCopies;
            _Interface.Kullanici = pKullaniciAdi;
            _Interface.Preview = pPreview;
            _Interface.KayitliRaporGoster = pKayitliRaporGoster;
        }

        private void PrintViaLink(DevExpress.XtraPrinting.IPrintable srv)
        {
            // Each call builds a new PrintingSystem and link, and both are disposed when printing
            // returns.
            using (DevExpress.XtraPrinting.PrintableComponentLink link = new DevExpress.XtraPrinting.PrintableComponentLink(new DevExpress.XtraPrinting.PrintingSystem()))
            {
                link.Component = srv;
                // Turning off the margins warning and the status dialog lets the print run without
                // prompting the user.
                link.PrintingSystem.ShowMarginsWarning = false;
                link.PrintingSystem.ShowPrintStatusDialog = false;
                // The StartPrint handler is what applies the copy count, so it must be attached
                // before Print and is removed once Print returns.
                link.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
                link.Print(_DefaultPrinter);
                link.PrintingSystem.StartPrint -= new DevExpress.XtraPrinting.PrintDocumentEventHandler(PrintingSystem_StartPrint);
            }
        }


        private void PrintingSystem_StartPrint(object sender, DevExpress.XtraPrinting.PrintDocumentEventArgs e)
        {
            // The cast to short keeps only the low 16 bits. For example, 3 copies stays 3, but
            // 40000 becomes -25536.
            e.PrintDocument.PrinterSettings.Copies = (short)_NumberOfCopies;
        }

        /// <summary>
        /// Opens the editor in its preparation mode with no body loaded, sharing this builder with
        /// the form.
        /// </summary>
        void IReportBuilder.ShowKullaniciRaporHazirlama()
        {
            DatabaseFactory.CalismaSekli = EditorCalismaSekilleri.KullaniciYazismasiHazirlama;

            using (frmEditorMain _MyForm = new frmEditorMain())
            {
                _MyForm.RaporOnIzlemeBilgileri = this;
                _MyForm.ShowDialog();
            }
        }

        /// <summary>
        /// The merge is run only to trigger the calculate event for every DOCVARIABLE field in the
        /// template. The merged document is thrown away, and what is kept is the variable table the
        /// handler fills.
        /// </summary>
        void IReportBuilder.KullaniciRaporParametreleriniHazirla()
        {
            if (_DocumentVariables == null)
            {
                _DocumentVariables = new Hashtable();
            }

            RichEditDocumentServer _RichEditDocumentServer = new RichEditDocumentServer();
            MemoryStream _MemStream = new MemoryStream(Encoding.UTF8.GetBytes(_ReportBody));
            _RichEditDocumentServer.LoadDocumentTemplate(_MemStream, DocumentFormat.Rtf);
            _MemStream.Dispose();

            List<string> _datasource = new List<string>();
            _datasource.Add("Ornek");
            _RichEditDocumentServer.Options.MailMerge.DataSource = _datasource;

            // Create mail merge options.
            MailMergeOptions _ME_OPT = _RichEditDocumentServer.CreateMailMergeOptions();
            _ME_OPT.FirstRecordIndex = 0;
            _ME_OPT.LastRecordIndex = 0;
            _ME_OPT.MergeMode = MergeMode.NewSection;

            RichEditDocumentServer _RichEditDocumentServerForPrint = new RichEditDocumentServer();
            // This handler records the names and arguments of the fields instead of supplying
            // their values.
            _RichEditDocumentServerForPrint.Document.CalculateDocumentVariable += new CalculateDocumentVariableEventHandler(Document_CalculateKullaniciDocumentVariable);
            _RichEditDocumentServer.MailMerge(_ME_OPT, _RichEditDocumentServerForPrint.Document);
            _RichEditDocumentServerForPrint.Document.CalculateDocumentVariable -= new CalculateDocumentVariableEventHandler(Document_CalculateKullaniciDocumentVariable);
            _RichEditDocumentServerForPrint.Dispose();
            _RichEditDocumentServer.Dispose();

            // The key array is rebuilt from the whole table, so it also holds any variables set
            // before this call, in Hashtable order.
            if (_DocumentVariables.Keys.Count > 0)
            {
                _DocumentVariablesKeys = new string[_DocumentVariables.Keys.Count];
                int _Index = 0;
                foreach (object _Key in _DocumentVariables.Keys)
                {
                    _DocumentVariablesKeys[_Index] = _Key.ToString();
                    _Index++;
                }
            }
            else
            {
                // An empty table gives a one-element array holding "", not an empty array.
                _DocumentVariablesKeys = new string[1];
                _DocumentVariablesKeys[0] = "";
            }
        }

        private void Document_CalculateKullaniciDocumentVariable(object sender, CalculateDocumentVariableEventArgs e)
        {
            // A SerbestSaha variable is recorded only when it has exactly two arguments and the
            // first is "-1". For example, SerbestSaha1 with arguments "-1" and "Not" stores "Not",
            // while a first argument of "5" stores nothing.
            if (e.VariableName.StartsWith("SerbestSaha"))
            {
                if (e.Arguments.Count != 2)
                {
                    return;
                }

                // In C#, string != compares text values, not references.
                if (e.Arguments[0].Value!="-1")
                {
                    return;
                }

                if (_DocumentVariables.Contains(e.VariableName))
                {
                    _DocumentVariables[e.VariableName] = e.Arguments[1].Value;
                }
                else
                {
                    _DocumentVariables.Add(e.VariableName, e.Arguments[1].Value);
                }
            }
            else
            {
                // Every other variable stores its first argument, or "" when it has none, as the
                // common-parameters dialog inserts it.
                string _IlkArguman = e.Arguments.Count > 0 ? e.Arguments[0].Value : "";
                if (_DocumentVariables.Contains(e.VariableName))
                {
                    _DocumentVariables[e.VariableName] = _IlkArguman;
                }
                else
                {
                    _DocumentVariables.Add(e.VariableName, _IlkArguman);
                }
            } 
        }

        /// <summary>
        /// Creates the editor form, sets its text and disposes it without ever showing it. Nothing
        /// else is loaded or returned.
        /// </summary>
        void IReportBuilder.PrepareEngine()
        {
            frmEditorMain _MyForm;
            _MyForm = new frmEditorMain();
            
            _MyForm.RichEdit.Text = "Deneme";
            
            _MyForm.Dispose();
        }        
    }
}
