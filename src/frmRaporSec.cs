/*
 * Lets the user pick one report from a grid and remembers its code, and also builds two fixed sets
 * of report parameters. On Load, the form puts the records from ReportRecord.GetList into the
 * binding source, sets up the grid columns and binds the grid. A double-click or the Open button
 * checks the focused row, stores its RaporKodu and closes the form. Cancel closes it without
 * storing anything, so after closing the caller reads SecilenRaporKodu, where -1 means nothing was
 * confirmed. ReportParameterCategory builds a lazily created, shared tree of parameter categories
 * that a virtual TreeList shows, and CommonReportParameters is a flat, name-only list of
 * parameters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
namespace DRAREVEL.RTFDilekce
{
    public partial class frmRaporSec : Form
    {
        /// <summary>
        /// Stays -1 unless CheckAndAssignSelectedRow succeeds, so closing with Cancel or the
        /// window's close box leaves this sentinel for the caller to test.
        /// </summary>
        private int _SecilenRaporKodu = -1;
        private bool _KullaniciRaporu;

        public frmRaporSec()
        {
            // Creates the grid, view, buttons and binding source and attaches the Load,
            // DoubleClick and Click handlers, so it must run before any other member touches
            // gvMain or bsRaporSec.
            InitializeComponent();
        }

        /// <summary>
        /// There is no setter; the value changes only inside CheckAndAssignSelectedRow, after a row
        /// has passed its checks.
        /// </summary>
        public int SecilenRaporKodu { get { return _SecilenRaporKodu; } }

        public bool KullaniciRaporu { get { return _KullaniciRaporu; } set { _KullaniciRaporu = value; } }

        /// <summary>
        /// Builds the grid's two columns in code and makes the view read-only with single
        /// selection; runs once per form, from Load.
        /// </summary>
        private void ArrangeGrid()
        {
            // The first argument is the field name the grid binds to, so it must match a property
            // name on the listed objects or the column shows empty cells; the second argument is
            // the header caption.
            GridColumn colRaporKodu = gvMain.Columns.AddVisible("RaporKodu", "Kodu");
            colRaporKodu.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colRaporKodu.Width = 100;
            // The two widths, 100 and 500, add up to more than the 447-pixel grid, so how they
            // look depends on the view's column width options.
            GridColumn colRaporAdi = gvMain.Columns.AddVisible("RaporAdi", "Adı");
            colRaporAdi.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colRaporAdi.Width = 500;
            // Users may still sort and filter, so the row a user double-clicks can be anywhere in
            // the list; GetRow below maps the row handle back to the right object.
            gvMain.OptionsCustomization.AllowFilter = true;
            gvMain.OptionsCustomization.AllowSort = true;
            gvMain.OptionsView.ShowGroupPanel = false;
            gvMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            // Editing, adding and deleting rows are all turned off, because the grid is only for
            // choosing a row and never changes the list.
            gvMain.OptionsBehavior.Editable = false;
            gvMain.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gvMain.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gvMain.OptionsSelection.MultiSelect = false;
            gvMain.OptionsSelection.EnableAppearanceFocusedRow = true;
            gvMain.Appearance.FocusedRow.ForeColor = Color.White;
            gvMain.Appearance.FocusedRow.BackColor = Color.DarkBlue;
            // The bold font is built from the focused-row font that is already set, so it keeps
            // that font's face and size.
            gvMain.Appearance.FocusedRow.Font = new Font(gvMain.Appearance.FocusedRow.Font, FontStyle.Bold);
            // Columns are added before this binding, so the grid uses the two columns defined
            // above and does not create one column for every property of the records.
            grdMain.DataSource = bsRaporSec;
            // Opens the find panel at once, so the user can search by code or name without first
            // pressing a key.
            gvMain.ShowFindPanel();
        }

        private void frmRaporSec_Load(object sender, EventArgs e)
        {
            // The data source must be set before ArrangeGrid binds the grid, so the first display
            // already holds the records; an empty list gives an empty grid, and then no row can be
            // confirmed.
            bsRaporSec.DataSource = ReportRecord.GetList();
            ArrangeGrid();
        }

        /// <summary>
        /// Uses the focused row, not the point that was clicked, so a double-click on a header or
        /// on empty space still confirms the focused row if it is valid.
        /// </summary>
        private void gvMain_DoubleClick(object sender, EventArgs e)
        {
            if (CheckAndAssignSelectedRow())
                this.Close();
        }

        /// <summary>
        /// Shared by double-click and the Open button. It returns true only after storing the code;
        /// otherwise it shows a message and leaves the form open.
        /// </summary>
        private bool CheckAndAssignSelectedRow()
        {
            // The focused handle is invalid when the grid has no rows or no row has focus, for
            // example after a filter leaves nothing to show.
            if (gvMain.FocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
            {
                MessageBox.Show("Lütfen önce geçerli bir rapor satırı seçiniz.");
                return false;
            }
            // The as cast gives null when the row is not a ReportRecord or there is no row object,
            // so both failures lead to the same message.
            ReportRecord rr = gvMain.GetRow(gvMain.FocusedRowHandle) as ReportRecord;
            if (rr == null)
            {
                MessageBox.Show("Lütfen önce geçerli bir rapor satırı seçiniz.");
                return false;
            }
            // Set only here and only on success, so a failed attempt keeps whatever code was
            // stored before.
            _SecilenRaporKodu = rr.RaporKodu;
            return true;
        }

        /// <summary>
        /// Closes without touching _SecilenRaporKodu, so the caller sees -1 unless an earlier check
        /// stored a code.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Follows the same path as a double-click: the form closes only if a valid row was stored.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (CheckAndAssignSelectedRow())
                Close();
        }
    }
}
namespace DRAREVEL.RTFDilekce
{
    /// <summary>
    /// A node in the parameter tree, holding a name, its own parameters and its child categories.
    /// The virtual TreeList interface shows only the names and the category nesting.
    /// </summary>
    public class ReportParameterCategory : DevExpress.XtraTreeList.TreeList.IVirtualTreeListData
    {
        private static ReportParameterCategory _SkeletonInstance;
        private string _Name;
        private System.Collections.Generic.List<ReportParameter> _Parameters;
        private System.Collections.Generic.List<ReportParameterCategory> _SubCategories;

        /// <summary>
        /// Built and filled by Init on first access, then the same object is returned every time,
        /// so any change a caller makes to its lists is seen by every later reader.
        /// </summary>
        public static ReportParameterCategory SkeletonInstance
        {
            get
            {
                if (_SkeletonInstance == null)
                {
                    _SkeletonInstance = new ReportParameterCategory();
                    _SkeletonInstance.Init();
                }
                return _SkeletonInstance;
            }
        }

        public ReportParameterCategory()
        {
        }

        /// <summary>
        /// Used by Init to create each named category; the parameterless constructor leaves Name
        /// null.
        /// </summary>
        public ReportParameterCategory(string Name)
        {
            this.Name = Name;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Created empty on first read, so the getter never returns null, even after the setter is
        /// given null.
        /// </summary>
        public System.Collections.Generic.List<ReportParameter> Parameters
        {
            get
            {
                if (_Parameters == null)
                    _Parameters = new System.Collections.Generic.List<ReportParameter>();
                return _Parameters;
            }
            set { _Parameters = value; }
        }

        /// <summary>
        /// Has no setter, so children can only be added to the list this getter creates.
        /// </summary>
        public System.Collections.Generic.List<ReportParameterCategory> SubCategories
        {
            get
            {
                if (_SubCategories == null)
                    _SubCategories = new System.Collections.Generic.List<ReportParameterCategory>();
                return _SubCategories;
            }
        }

        /// <summary>
        /// Only SubCategories become child nodes, so parameters never show as tree nodes; a
        /// category without subcategories is a leaf.
        /// </summary>
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(DevExpress.XtraTreeList.VirtualTreeGetChildNodesInfo info)
        {
            info.Children = SubCategories;
        }

        /// <summary>
        /// Puts Name into every column the TreeList asks for, so all columns of a node show the
        /// same text.
        /// </summary>
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(DevExpress.XtraTreeList.VirtualTreeGetCellValueInfo info)
        {
            info.CellData = Name;
        }

        /// <summary>
        /// Empty, so any edit made in the tree is dropped and the category names stay as Init set
        /// them.
        /// </summary>
        void DevExpress.XtraTreeList.TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(DevExpress.XtraTreeList.VirtualTreeSetCellValueInfo info) { }

        /// <summary>
        /// Builds the fixed tree under the root "Parametreler": 13 top-level categories, some with
        /// nested categories. Each parameter gets a label, a number and a name.
        /// </summary>
        private void Init()
        {
            Name = "Parametreler";
            // Each category is added to its parent right after it is created, so the variable can
            // then be reused for the next category without losing this one.
            ReportParameterCategory rpc = new ReportParameterCategory("Genel Bilgiler"); SubCategories.Add(rpc);
            rpc.Parameters.Add(new ReportParameter("Günün Tarihi", 1, "GununTarihi"));
            rpc = new ReportParameterCategory("Büro Bilgileri"); SubCategories.Add(rpc);
            rpc.Parameters.Add(new ReportParameter("Antet", 2, "Antet"));
            rpc.Parameters.Add(new ReportParameter("Büro Adresi", 3, "BuroAdresi"));
            rpc.Parameters.Add(new ReportParameter("Büro Telefonu 1", 4, "BuroTelefonu1"));
            rpc.Parameters.Add(new ReportParameter("Büro Telefonu 2", 5, "BuroTelefonu2"));
            rpc.Parameters.Add(new ReportParameter("Büro Faksı 1", 6, "BuroFaksi1"));
            rpc.Parameters.Add(new ReportParameter("Büro Faksı 2", 7, "BuroFaks2"));
            rpc.Parameters.Add(new ReportParameter("Büro E-maili", 8, "BuroEmail"));
            rpc.Parameters.Add(new ReportParameter("Büro WWW", 9, "BuroWWW"));
            rpc = new ReportParameterCategory("Genel Föy Bilgileri"); SubCategories.Add(rpc);
            rpc.Parameters.Add(new ReportParameter("Föy No", 10, "FoyNo"));
            rpc.Parameters.Add(new ReportParameter("Referans No 1", 11, "ReferanNo1"));
            rpc.Parameters.Add(new ReportParameter("Referans No 2", 12, "ReferanNo2"));
            // The numbers do not follow the order of insertion and have gaps: 13, 14, 16 and 18
            // are not used here, and 114 appears among 19 to 21 in the next category.
            rpc.Parameters.Add(new ReportParameter("Form Tipi", 15, "FormTipi"));
            rpc.Parameters.Add(new ReportParameter("Avukat Adı Soyadı", 17, "AvukatAdiSoyadi"));
            // "Genel Föy Bilgileri" holds both its own parameters and a nested category; the
            // parameters added after this line still go to rpc, so the nesting does not change
            // their list.
            ReportParameterCategory imrpc = new ReportParameterCategory("İcra Müdürlüğü"); rpc.SubCategories.Add(imrpc);
            imrpc.Parameters.Add(new ReportParameter("İcra Müdürlüğü", 19, "IcraMudurlugu"));
            imrpc.Parameters.Add(new ReportParameter("İcra Müdürlüğü Yetkisi", 20, "IcraMudurluguYetkisi"));
            imrpc.Parameters.Add(new ReportParameter("İcra Müdürlüğü No", 21, "IcraMudurluguNo"));
            imrpc.Parameters.Add(new ReportParameter("İcra Müdürlüğü IBAN", 114, "IcraMudurluguIBAN"));
            rpc.Parameters.Add(new ReportParameter("İcra Dosya No", 22, "IcraDosyaNo"));
            rpc.Parameters.Add(new ReportParameter("Takip Tarihi", 23, "TakipTarihi"));
            rpc.Parameters.Add(new ReportParameter("Hesap Tarihi", 24, "HesapTarihi"));
            rpc.Parameters.Add(new ReportParameter("Alacak Nedeni Açıklaması", 25, "AlacakNedeniAciklamasi"));
            rpc = new ReportParameterCategory("Alacaklı"); SubCategories.Add(rpc);
            rpc.Parameters.Add(new ReportParameter("Alacaklı Adı", 26, "AlacakliAdi"));
            rpc.Parameters.Add(new ReportParameter("Alacaklı Adresi", 27, "AlacakliAdresi"));
            rpc.Parameters.Add(new ReportParameter("Alacaklı Vergi Dairesi", 128, "AlacakliVergiDairesi"));
            rpc.Parameters.Add(new ReportParameter("Alacaklı Vergi Numarası", 129, "AlacaklivergiNumarasi"));
            rpc = new ReportParameterCategory("Borçlu"); SubCategories.Add(rpc);
            // "Borçlu" gets no direct parameters; all of its entries sit in the two nested
            // categories, as with "Alacak Bilgileri" and "Hesap Bilgileri" below.
            ReportParameterCategory trpc = new ReportParameterCategory("Tüm Borçlular"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Borçlu Adı Soyadı (Yanyana)", 30, "BorcluAdiSoyAdi_Yanyana"));
            trpc.Parameters.Add(new ReportParameter("Borçlu Adı Soyadı (Altalta)", 31, "BorcluAdiSoyAdi_AltAlta"));
            trpc.Parameters.Add(new ReportParameter("Borçlu Adı Soyadı + Borçlu Adresi (Yanyana)", 32, "BorcluAdiSoyAdi_Adresi_Yanyana"));
            trpc.Parameters.Add(new ReportParameter("Borçlu Adı Soyadı + Borçlu Adresi (Altalta, Adres Yanda)", 33, "BorcluAdiSoyAdi_Adresi_AltAlta_AdresYanda"));
            trpc.Parameters.Add(new ReportParameter("Borçlu Adı Soyadı + Borçlu Adresi (Altalta, Adres Altta)", 34, "BorcluAdiSoyAdi_Adresi_AltAlta_AdresAltta"));
            trpc = new ReportParameterCategory("Seçilen Borçlular"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Seçilen Borçlu Adı Soyadı (Yanyana)", 35, "SecilenBorcluAdiSoyadi_Yanyana"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Borçlu Adı Soyadı (Altalta)", 36, "SecilenBorcluAdiSoyadi_AltAlta"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Borçlu Adı Soyadı + Borçlu Adresi (Yanyana)", 37, "SecilenBorcluAdiSoyadi_Adresi_Yanayana"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Borçlu Adı Soyadı + Borçlu Adresi (Altalta, Adres Yanda)", 38, "SecilenBorcluAdiSoyadi_Adresi_AltAlta_AdresYanda"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Borçlu Adı Soyadı + Borçlu Adresi (Altalta, Adres Altta)", 39, "SecilenBorcluAdiSoyadi_Adresi_AltAlta_AdresAltta"));
            // 100, 101 and 130 are placed after 35 to 39 in this category, so a parameter's
            // position in the tree does not follow from its number.
            trpc.Parameters.Add(new ReportParameter("Seçilen Borçlu Adı Soyadı + Nüfus Bilgileri (Altalta)", 100, "SecilenBorcluAdiSoyadi_Nufus_AltAlta"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Borçlu Adı Soyadı + Borçlu adresi + Nüfus Bilgileri (Altalta)", 101, "SecilenBorcluAdiSoyadi_Adres_Nufus_AltAlta"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Borçlu Adı Soyadı + Borçlu Adresi (Altalta, Adres Altta, TCKN Gizli)", 130, "SecilenBorcluAdiSoyadi_Adresi_AltAlta_AdresAltta_TCKN_Gizli"));
            rpc = new ReportParameterCategory("Alacak Bilgileri"); SubCategories.Add(rpc);
            trpc = new ReportParameterCategory("Çek/Senet/Fatura vb"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Çek Senet Dökümü", 118, "CekSenetDokumu"));
            rpc = new ReportParameterCategory("Hesap Bilgileri"); SubCategories.Add(rpc);
            trpc = new ReportParameterCategory("Takip Çıkışı"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Takip Çıkışı TL (Takip Tarihindeki Kur)", 40, "TakipCikisiTL"));
            trpc.Parameters.Add(new ReportParameter("Takip Çıkışı TL (O Günkü Kur)", 56, "TakipCikisiTL_GununKuru"));
            trpc.Parameters.Add(new ReportParameter("Takip Çıkışı TL (Seçilen Tarihteki Kur)", 57, "TakipCikisiTL_SecilenTarihtekiKur"));
            trpc.Parameters.Add(new ReportParameter("Takip Çıkışı Döviz", 41, "TakipCikisiDoviz"));
            trpc.Parameters.Add(new ReportParameter("Takip Çıkışı Döviz ve Kur Bilgisi ile TL (Takip Tarihindeki Kur)", 42, "TakipCikisiDoviz_TLTakipTarihi"));
            trpc.Parameters.Add(new ReportParameter("Takip Çıkışı Döviz ve Kur Bilgisi ile TL (O Günkü Kur)", 43, "TakipCikisiDoviz_TLGununKuru"));
            trpc.Parameters.Add(new ReportParameter("Takip Çıkışı Döviz ve Fiili Ödeme Günüdeki Kur İbaresi", 45, "TakipCikisiDoviz_FiiliOdemeGunuKuruIbaresi"));
            trpc = new ReportParameterCategory("Toplam Borç"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Toplam Borç TL (O Günkü Kur)", 46, "ToplamBorcTL"));
            trpc.Parameters.Add(new ReportParameter("Toplam Borç TL (Seçilen Tarihteki Kur)", 58, "ToplamBorcTL_GununKuru"));
            trpc.Parameters.Add(new ReportParameter("Toplam Borç Döviz ve Kur Bilgisi ile TL (O Günkü Kur)", 47, "ToplamBorcDoviz_TLGununKuru"));
            trpc.Parameters.Add(new ReportParameter("Toplam Borç Döviz ve Kur Bilgisi ile TL (Seçilen Tarihteki Kur)", 48, "ToplamBorcDoviz_TLSecilenTarihtekiKur"));
            trpc = new ReportParameterCategory("Masraf"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Toplam Maraf", 115, "ToplamMasraf"));
            trpc.Parameters.Add(new ReportParameter("Toplam Resmi Masraf", 116, "ToplamResmiMasraf"));
            trpc.Parameters.Add(new ReportParameter("Toplam Gayri Resmi Masraf", 117, "ToplamGayriResmiMasraf"));
            trpc.Parameters.Add(new ReportParameter("İlk Takip Masrafları Toplamı", 119, "IlkTakipMasrafi"));
            trpc = new ReportParameterCategory("Hesap Dökümü"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Hesap Dökümü Genel", 110, "HesapDokumuGenel"));
            trpc.Parameters.Add(new ReportParameter("Hesap Dökümü (İlk Takip Marafları Açık)", 111, "HesapDokumuIlkTMAcik"));
            trpc.Parameters.Add(new ReportParameter("Hesap Dökümü (Faiz Detayları Açık)", 112, "HesapDokumuFaizlerAcik"));
            trpc.Parameters.Add(new ReportParameter("Hesap Dökümü (Faiz Detayları ve İlk Takip Masrafları Açık)", 113, "HesapDokumuFaizITMAcik"));
            rpc = new ReportParameterCategory("Sonuç Bilgileri"); SubCategories.Add(rpc);
            rpc.Parameters.Add(new ReportParameter("Sonuç", 49, "Sonuc"));
            rpc.Parameters.Add(new ReportParameter("Sonuç Tarihi", 50, "SonucTarihi"));
            rpc.Parameters.Add(new ReportParameter("Aciz Belgesi Miktarı", 52, "AcizBelgesiMiktari"));
            rpc = new ReportParameterCategory("Dava Bilgileri"); SubCategories.Add(rpc);
            trpc = new ReportParameterCategory("Tüm Karşı Taraf"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Şahıs Adı Soyadı (Yanyana)", 81, "SahisAdiSoyadi_Yanyana"));
            trpc.Parameters.Add(new ReportParameter("Şahıs Adı Soyadı (Altalta)", 82, "SahisAdiSoyadi_AltAlta"));
            trpc.Parameters.Add(new ReportParameter("Şahıs Adı Soyadı + Adresi (Yanyana)", 83, "SahisAdiSoyadi_Adresi_Yanyana"));
            trpc.Parameters.Add(new ReportParameter("Şahıs Adı Soyadı + Adresi (Altalta, Adres Yanda)", 84, "SahisAdiSoyadi_Adresi_AltAlta_AdresYanda"));
            trpc.Parameters.Add(new ReportParameter("Şahıs Adı Soyadı + Adresi (Altalta, Adres Altta)", 85, "SahisAdiSoyadi_Adresi_AltAlta_AdresAltta"));
            trpc = new ReportParameterCategory("Seçilen Karşı Taraf"); rpc.SubCategories.Add(trpc);
            trpc.Parameters.Add(new ReportParameter("Seçilen Şahıs Adı Soyadı (Yanyana)", 86, "SecilenSahisAdiSoyadi_Yanyana"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Şahıs Adı Soyadı (Altalta)", 87, "SecilenSahisAdiSoyadi_AltAlta"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Şahıs Adı Soyadı + Adresi (Yanyana)", 88, "SecilenSahisAdiSoyadi_Adresi_Yanyana"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Şahıs Adı Soyadı + Adresi (Altalta, Adres Yanda)", 89, "SecilenSahisAdiSoyadi_Adresi_AltAlta_AdresYanda"));
            trpc.Parameters.Add(new ReportParameter("Seçilen Şahıs Adı Soyadı + Adresi (Altalta, Adres Altta)", 90, "SecilenSahisAdiSoyadi_Adresi_AltAlta_AdresAltta"));
            // Added after the two nested categories; each list keeps its own insertion order, so
            // these come in order from 59 to 80.
            rpc.Parameters.Add(new ReportParameter("Dava Kodu", 59, "DavaKodu"));
            rpc.Parameters.Add(new ReportParameter("Dava Türü", 60, "DavaTuru"));
            rpc.Parameters.Add(new ReportParameter("Dava Pozisyonu", 61, "DavaPozisyonu"));
            rpc.Parameters.Add(new ReportParameter("Dava Mahkemesi", 62, "DavaMahkemesi"));
            rpc.Parameters.Add(new ReportParameter("Karar", 63, "Karar"));
            rpc.Parameters.Add(new ReportParameter("Savcılık", 64, "Savcilik"));
            rpc.Parameters.Add(new ReportParameter("Şikayet Tarihi", 65, "SikayetTarihi"));
            rpc.Parameters.Add(new ReportParameter("Vazgeçme Tarihi", 66, "VazgecmeTarihi"));
            rpc.Parameters.Add(new ReportParameter("Hazırlık No", 67, "HazirlikNo"));
            rpc.Parameters.Add(new ReportParameter("Dava Tarihi", 68, "DavaTarihi"));
            rpc.Parameters.Add(new ReportParameter("Esas No", 69, "EsasNo"));
            rpc.Parameters.Add(new ReportParameter("Karar No", 70, "KararNo"));
            rpc.Parameters.Add(new ReportParameter("Karar Tarihi", 71, "KararTarihi"));
            rpc.Parameters.Add(new ReportParameter("Karar Tebliğ Tarihi", 72, "KararTebligTarihi"));
            rpc.Parameters.Add(new ReportParameter("Karar Tebellüğ Tarihi", 73, "KararTebellugTarihi"));
            rpc.Parameters.Add(new ReportParameter("Temyiz Son Günü", 74, "TemyizSonGunu"));
            rpc.Parameters.Add(new ReportParameter("Temyiz Tarihi", 75, "TemyizTarihi"));
            rpc.Parameters.Add(new ReportParameter("Temyiz Sonucu", 76, "TemyizSonucu"));
            rpc.Parameters.Add(new ReportParameter("Karar Düzeltme Son Günü", 77, "KararDuzletmeSonGunu"));
            rpc.Parameters.Add(new ReportParameter("Karar Düzeltme Tarihi", 78, "KararDuzeltmeTarihi"));
            rpc.Parameters.Add(new ReportParameter("Karar Düzeltme Sonucu", 79, "KararDuzletmeSonucu"));
            rpc.Parameters.Add(new ReportParameter("Kesinleşme Tarihi", 80, "KesinlesmeTarihi"));
            rpc = new ReportParameterCategory("Haciz Bilgileri (Menkul)"); SubCategories.Add(rpc);
            rpc.Parameters.Add(new ReportParameter("Hacze Gidilen Şahıs Adı Soyadı", 91, "HaczeGidilenSahisAdi"));
            rpc.Parameters.Add(new ReportParameter("Haciz Tarihi", 92, "HacizTarihi"));
            rpc.Parameters.Add(new ReportParameter("Haciz Durumu", 93, "HacizDurumu"));
            rpc.Parameters.Add(new ReportParameter("Hacizdeki İcra Durumu", 94, "HacizdekiIcraDurumu"));
            rpc.Parameters.Add(new ReportParameter("Hacizdeki İcra Müdürlüğü Adı", 95, "HacizdekiIcraMudurluguAdi"));
            rpc.Parameters.Add(new ReportParameter("Hacizdeki İcra Dosya No", 96, "HacizdekiIcraDosyaNo"));
            rpc.Parameters.Add(new ReportParameter("103 Davetiye Durumu", 97, "103DavetiyeDurumu"));
            rpc.Parameters.Add(new ReportParameter("103 Tebliğe Çıkış Tarihi", 98, "103TebligeCikisTarihi"));
            rpc.Parameters.Add(new ReportParameter("103 Tebliğ Tarihi", 99, "103TebligTarihi"));
            rpc.Parameters.Add(new ReportParameter("Haczedilen Menkuller", 120, "HacizliMenkuller"));
            rpc = new ReportParameterCategory("Haciz Bilgileri (Gayrimenkul)"); SubCategories.Add(rpc);
            rpc.Parameters.Add(new ReportParameter("İhtiyati Haciz Tarihi", 121, "GM_IhtiyatiHacizTarihi"));
            rpc.Parameters.Add(new ReportParameter("Kesin Haciz Tarihi", 122, "GM_KesinHacizTarihi"));
            rpc.Parameters.Add(new ReportParameter("Kesin Haciz Tarihi +1 Yıl", 123, "GM_KesinHacizTarihiBirYilSonrasi"));
            rpc.Parameters.Add(new ReportParameter("Tutarı", 124, "Tutari"));
            rpc.Parameters.Add(new ReportParameter("Yevmiye No", 125, "YevmiyeNo"));
            rpc.Parameters.Add(new ReportParameter("Sahibi", 126, "Sahibi"));
            rpc.Parameters.Add(new ReportParameter("Gayrimenkul Bilgisi", 127, "GayrimenkulBilgisi"));
            rpc.Parameters.Add(new ReportParameter("Seçilen Hacizli GayriMenkuller", 131, "SecilenHacizliGayrimenkulBilgisi"));
            rpc = new ReportParameterCategory("İlam Bilgileri"); SubCategories.Add(rpc);
            rpc.Parameters.Add(new ReportParameter("İlamı Veren Mahkeme/Noter/Kurum Ünvanı", 102, "IlamiVerenMahkeme"));
            rpc.Parameters.Add(new ReportParameter("Karar/İlam Tarihi", 103, "IlamTarihi"));
            rpc.Parameters.Add(new ReportParameter("İlam Esas No", 104, "IlamEsasNo"));
            rpc.Parameters.Add(new ReportParameter("İlam Karar No", 105, "IlamKararNo"));
            rpc.Parameters.Add(new ReportParameter("İlam Dava Tarihi", 106, "IlamDavaTarihi"));
            rpc.Parameters.Add(new ReportParameter("İlam Yevmiye No (Noter İçin)", 107, "IlamYevmiyeNo"));
            rpc.Parameters.Add(new ReportParameter("İlam Açıklama", 108, "IlamAciklama"));
            rpc.Parameters.Add(new ReportParameter("Tüm İlam Bilgisi", 109, "TumIlamBilgisi"));
            rpc = new ReportParameterCategory("Serbest Sahalar"); SubCategories.Add(rpc);
            // The only parameter here with a negative number, -1; it is also the only entry in
            // "Serbest Sahalar".
            rpc.Parameters.Add(new ReportParameter("Serbest Saha", -1, "SerbestSaha"));
        }
    }

    /// <summary>
    /// A flat list of parameters built only from names. It has no categories or numbers, and some
    /// of its names, such as "GununTarihi" and "FoyNo", also appear in the category tree.
    /// </summary>
    public class CommonReportParameters : System.Collections.Generic.List<ReportParameter>
    {
        private static CommonReportParameters _SkeletonInstance;
        /// <summary>
        /// Created on first access and shared afterwards; callers can still Add to or Remove from
        /// this shared list, and every later reader will see the change.
        /// </summary>
        public static CommonReportParameters SkeletonInstance
        {
            get
            {
                if (_SkeletonInstance == null)
                    _SkeletonInstance = new CommonReportParameters();
                return _SkeletonInstance;
            }
        }
        /// <summary>
        /// Init runs in the constructor, so every new instance, not only the shared one, starts
        /// with the same 14 entries.
        /// </summary>
        public CommonReportParameters()
        {
            Init();
        }

        /// <summary>
        /// Each entry uses the constructor that takes only a name, so nothing here sets a label or
        /// a number.
        /// </summary>
        private void Init()
        {
            Add(new ReportParameter("IcraMudurlugu"));
            Add(new ReportParameter("DosyaNo"));
            Add(new ReportParameter("GununTarihi"));
            Add(new ReportParameter("FoyNo"));
            Add(new ReportParameter("FoyNo_Footer"));
            Add(new ReportParameter("Alacakli"));
            Add(new ReportParameter("AlacakliAdresi"));
            Add(new ReportParameter("AlacakliVekili"));
            Add(new ReportParameter("Borclu"));
            Add(new ReportParameter("Borclular"));
            Add(new ReportParameter("BorcluAdresi"));
            Add(new ReportParameter("Borc"));
            Add(new ReportParameter("X"));
            Add(new ReportParameter("X_Footer"));
        }
    }
}
