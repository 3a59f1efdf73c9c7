using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraRichEdit.API.Native;

namespace DRAREVEL.RTFDilekce
{
    /// <summary>
    /// The editor. DatabaseFactory.CalismaSekli, set by ReportBuilder before ShowDialog, decides at
    /// Load which buttons show: a merged report (OnIzleme), a report saved in a case file
    /// (FoyIcinKaydedilmisDokumaniOnizleme), or a user template being prepared
    /// (KullaniciYazismasiHazirlama) with the parameter tree.
    /// </summary>
    public partial class frmEditorMain : Form
    {
        private IReportBuilder _RaporOnIzlemeBilgileri;
        /// <summary>
        /// The case-file row of the previewed report once saved, so a second save updates it.
        /// </summary>
        private FoyReportRecord _FoyRaporu;
        /// <summary>
        /// The template opened through Rapor Aç or saved through Raporu Kaydet.
        /// </summary>
        private ReportRecord _AcikRapor;

        public frmEditorMain()
        {
            InitializeComponent();
        }

        public IReportBuilder RaporOnIzlemeBilgileri
        {
            get { return _RaporOnIzlemeBilgileri; }
            set { _RaporOnIzlemeBilgileri = value; }
        }

        private void frmEditorMain_Load(object sender, EventArgs e)
        {
            EditorCalismaSekilleri _CalismaSekli = DatabaseFactory.CalismaSekli;
            bool _OnIzleme = _CalismaSekli == EditorCalismaSekilleri.OnIzleme;
            bool _KayitliRapor = _CalismaSekli == EditorCalismaSekilleri.FoyIcinKaydedilmisDokumaniOnizleme;
            bool _Hazirlama = _CalismaSekli == EditorCalismaSekilleri.KullaniciYazismasiHazirlama;

            btnYazdir.Visible = _OnIzleme || _KayitliRapor;
            btnUdfKaydet.Visible = _OnIzleme || _KayitliRapor;
            btnFoyeKaydet.Visible = _OnIzleme;
            btnSikKullanilan.Visible = _Hazirlama;
            btnRaporAc.Visible = _Hazirlama;
            btnRaporKaydet.Visible = _Hazirlama;
            pnlParametreler.Visible = _Hazirlama;

            if (_RaporOnIzlemeBilgileri != null && !string.IsNullOrEmpty(_RaporOnIzlemeBilgileri.RaporBasligi))
            {
                this.Text = _RaporOnIzlemeBilgileri.RaporBasligi;
            }

            if (_Hazirlama)
            {
                GridColumn colCaption = gvParametreler.Columns.AddVisible("Caption", "Parametre");
                colCaption.Width = 170;
                GridColumn colCode = gvParametreler.Columns.AddVisible("Code", "Kod");
                colCode.Width = 60;
                gvParametreler.OptionsBehavior.Editable = false;
                gvParametreler.OptionsSelection.MultiSelect = false;
                trParametreler.DataSource = ReportParameterCategory.SkeletonInstance;
            }
        }

        private void trParametreler_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            ReportParameterCategory _Kategori = trParametreler.GetDataRecordByNode(e.Node) as ReportParameterCategory;
            grdParametreler.DataSource = _Kategori == null ? null : _Kategori.Parameters;
        }

        /// <summary>
        /// Inserts the focused parameter at the caret as DOCVARIABLE Name Code. Serbest Saha (code -1)
        /// asks for its text and becomes SerbestSaha&lt;n&gt; -1 "text" with a number not yet used.
        /// </summary>
        private void gvParametreler_DoubleClick(object sender, EventArgs e)
        {
            ReportParameter _Parametre = gvParametreler.GetRow(gvParametreler.FocusedRowHandle) as ReportParameter;
            if (_Parametre == null)
            {
                MessageBox.Show("Lütfen önce geçerli bir parametre seçiniz.");
                return;
            }

            // As in frmCommonReportParameters, one field never lands inside another.
            if (Helpers.GetFieldAtPosition(RichEdit.Document, RichEdit.Document.CaretPosition) != null)
            {
                MessageBox.Show("Varolan bir parametre sahası içine ikinci bir parametre ekleyemezsiniz.");
                return;
            }

            string _Kod = string.Format("DOCVARIABLE {0} {1}", _Parametre.Name, _Parametre.Code);
            if (_Parametre.Code == -1)
            {
                string _Metin = MetinSor("Serbest Saha", "Serbest sahanın metni:");
                if (_Metin == null)
                {
                    return;
                }
                _Kod = string.Format("DOCVARIABLE {0}{1} -1 \"{2}\"", _Parametre.Name, YeniSerbestSahaNo(), _Metin.Replace("\"", "'"));
            }
            RichEdit.Document.Fields.Add(RichEdit.Document.CaretPosition, _Kod);
        }

        /// <summary>
        /// One more than the highest SerbestSaha number in the document's fields, 1 when there is none.
        /// </summary>
        private int YeniSerbestSahaNo()
        {
            int _EnBuyuk = 0;
            foreach (Field _Field in RichEdit.Document.Fields)
            {
                Match _Eslesme = Regex.Match(RichEdit.Document.GetText(_Field.CodeRange), @"DOCVARIABLE\s+SerbestSaha(\d+)");
                if (_Eslesme.Success)
                {
                    _EnBuyuk = Math.Max(_EnBuyuk, int.Parse(_Eslesme.Groups[1].Value));
                }
            }
            return _EnBuyuk + 1;
        }

        /// <summary>
        /// A small dialog that asks for one line of text; null when the user cancels.
        /// </summary>
        private string MetinSor(string Baslik, string Soru)
        {
            using (Form _Form = new Form())
            {
                _Form.Name = "frmMetinSor";
                _Form.Text = Baslik;
                _Form.ClientSize = new System.Drawing.Size(360, 90);
                _Form.FormBorderStyle = FormBorderStyle.FixedDialog;
                _Form.StartPosition = FormStartPosition.CenterParent;
                Label _Soru = new Label() { Text = Soru, Left = 10, Top = 10, Width = 340 };
                TextBox _Metin = new TextBox() { Name = "txtMetin", Left = 10, Top = 30, Width = 340 };
                Button _Tamam = new Button() { Text = "Tamam", Left = 190, Top = 58, DialogResult = DialogResult.OK };
                Button _Vazgec = new Button() { Text = "Vazgeç", Left = 275, Top = 58, DialogResult = DialogResult.Cancel };
                _Form.Controls.AddRange(new Control[] { _Soru, _Metin, _Tamam, _Vazgec });
                _Form.AcceptButton = _Tamam;
                _Form.CancelButton = _Vazgec;
                return _Form.ShowDialog(this) == DialogResult.OK ? _Metin.Text : null;
            }
        }

        private void btnSikKullanilan_Click(object sender, EventArgs e)
        {
            frmCommonReportParameters.GetSkeletonInstance(RichEdit).Show();
        }

        /// <summary>
        /// Loads the template chosen in frmRaporSec; Vazgeç leaves the document as it is.
        /// </summary>
        private void btnRaporAc_Click(object sender, EventArgs e)
        {
            int _RaporKodu;
            using (frmRaporSec _Form = new frmRaporSec())
            {
                _Form.KullaniciRaporu = true;
                _Form.ShowDialog(this);
                _RaporKodu = _Form.SecilenRaporKodu;
            }
            if (_RaporKodu == -1)
            {
                return;
            }
            _AcikRapor = ReportRecord.GetByRaporKodu(_RaporKodu);
            RichEdit.Document.RtfText = _AcikRapor.RaporIcerigi;
            _RaporOnIzlemeBilgileri.RaporKodu = _AcikRapor.RaporKodu;
            _RaporOnIzlemeBilgileri.RaporBasligi = _AcikRapor.RaporAdi;
            _RaporOnIzlemeBilgileri.ReportBody = _AcikRapor.RaporIcerigi;
            this.Text = _AcikRapor.RaporAdi;
        }

        /// <summary>
        /// Saves the template under the open template's code, or as a new one named by the builder's
        /// RaporBasligi or by the user. The builder's RaporKodu and ReportBody then hold it for the host.
        /// </summary>
        private void btnRaporKaydet_Click(object sender, EventArgs e)
        {
            if (_AcikRapor == null)
            {
                _AcikRapor = new ReportRecord();
                _AcikRapor.RaporKodu = _RaporOnIzlemeBilgileri.RaporKodu;
                _AcikRapor.RaporAdi = _RaporOnIzlemeBilgileri.RaporBasligi;
            }
            if (string.IsNullOrEmpty(_AcikRapor.RaporAdi))
            {
                _AcikRapor.RaporAdi = MetinSor("Raporu Kaydet", "Raporun adı:");
                if (string.IsNullOrEmpty(_AcikRapor.RaporAdi))
                {
                    return;
                }
            }
            _AcikRapor.RaporIcerigi = RichEdit.Document.RtfText;
            _AcikRapor.InsertElseUpdate();
            _RaporOnIzlemeBilgileri.RaporKodu = _AcikRapor.RaporKodu;
            _RaporOnIzlemeBilgileri.RaporBasligi = _AcikRapor.RaporAdi;
            _RaporOnIzlemeBilgileri.ReportBody = _AcikRapor.RaporIcerigi;
            lblDurum.Text = string.Format("Rapor kaydedildi (Kodu: {0})", _AcikRapor.RaporKodu);
        }

        /// <summary>
        /// Saves the previewed document into the case file the builder names.
        /// </summary>
        private void btnFoyeKaydet_Click(object sender, EventArgs e)
        {
            if (_FoyRaporu == null)
            {
                _FoyRaporu = new FoyReportRecord();
            }
            _FoyRaporu.FoyKodu = _RaporOnIzlemeBilgileri.FoyKodu;
            _FoyRaporu.RaporKodu = _RaporOnIzlemeBilgileri.RaporKodu;
            _FoyRaporu.RaporAdi = _RaporOnIzlemeBilgileri.RaporBasligi ?? "";
            _FoyRaporu.Kullanici = _RaporOnIzlemeBilgileri.Kullanici ?? "";
            _FoyRaporu.RaporIcerigi = RichEdit.Document.RtfText;
            _FoyRaporu.InsertElseUpdate();
            lblDurum.Text = string.Format("Föye kaydedildi (No: {0})", _FoyRaporu.FoyRaporKodu);
        }

        private void btnUdfKaydet_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog _Dialog = new SaveFileDialog())
            {
                _Dialog.Filter = "UDF (*.udf)|*.udf";
                _Dialog.DefaultExt = "udf";
                if (_Dialog.ShowDialog(this) == DialogResult.OK)
                {
                    UdfOlarakKaydet(_Dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Writes the shown document as a UDF file (a zip holding content.xml).
        /// </summary>
        public void UdfOlarakKaydet(string DosyaYolu)
        {
            using (FileStream _Dosya = new FileStream(DosyaYolu, FileMode.Create))
            {
                new DocumentModelToUDF(RichEdit.Model, _Dosya).Do();
            }
            lblDurum.Text = "UDF kaydedildi: " + Path.GetFileName(DosyaYolu);
        }

        private void btnYazdir_Click(object sender, EventArgs e)
        {
            RichEdit.Print();
        }

        private void btnKapat_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
