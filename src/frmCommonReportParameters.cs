/*
 * Shows a single shared window that lists report parameters and inserts the chosen one into a rich
 * text editor as a DOCVARIABLE field. GetSkeletonInstance creates the form on the first request
 * and binds the caller's editor on every request. Closing the form clears the static reference, so
 * the next request builds a new form. On load, the grid is bound through the binding source to
 * CommonReportParameters.SkeletonInstance and given one name column. The Ekle button and a grid
 * double-click both call AddParameter. AddParameter sends two reserved names to the first
 * section's footer and inserts every other name at the caret, unless the caret is already inside a
 * field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace DRAREVEL.RTFDilekce
{
    public partial class frmCommonReportParameters : Form
    {
        /// <summary>
        /// Holds the open form. It is null before the first request and again after the form
        /// closes.
        /// </summary>
        private static frmCommonReportParameters _SkeletonInstance = null;
        /// <summary>
        /// Target editor for every insertion. It must be set before AddParameter or the footer
        /// methods run, because they read its Document directly; GetSkeletonInstance sets it.
        /// </summary>
        private RichEditControl _ClientRichEdit = null;

        //----------------------------------------------------------------
        public static frmCommonReportParameters GetSkeletonInstance(RichEditControl ClientRichEdit)
        {
            // The form is created lazily, so all callers share one window until it is closed.
            if (_SkeletonInstance == null)
            {
                _SkeletonInstance = new frmCommonReportParameters();
            }
            // The editor is bound on every call, so the open form inserts into the editor that
            // asked for it last.
            _SkeletonInstance.ClientRichEdit = ClientRichEdit;

            return _SkeletonInstance;
        }

        //----------------------------------------------------------------
        public RichEditControl ClientRichEdit
        {
            get { return _ClientRichEdit; }
            set { _ClientRichEdit = value; }
        }

        //----------------------------------------------------------------
        public frmCommonReportParameters()
        {
            InitializeComponent();
        }

        //----------------------------------------------------------------
        private void ArrangeGrid()
        {
            // The column shows each row's Name property, and that same name becomes the argument
            // of the inserted DOCVARIABLE field.
            GridColumn colName = gvParametreler.Columns.AddVisible("Name", "Parametre Adı");
            colName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colName.Width = 400;
            gvParametreler.OptionsCustomization.AllowFilter = true;
            gvParametreler.OptionsCustomization.AllowSort = true;
            gvParametreler.OptionsView.ShowGroupPanel = false;
            gvParametreler.OptionsSelection.EnableAppearanceFocusedCell = false;
            // The grid is read-only with single selection, so the focused row is always the one
            // parameter to insert.
            gvParametreler.OptionsBehavior.Editable = false;
            gvParametreler.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gvParametreler.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gvParametreler.OptionsSelection.MultiSelect = false;

            gvParametreler.OptionsSelection.EnableAppearanceFocusedRow = true;
            gvParametreler.Appearance.FocusedRow.ForeColor = Color.White;
            gvParametreler.Appearance.FocusedRow.BackColor = Color.DarkBlue;
            gvParametreler.Appearance.FocusedRow.Font = new Font(gvParametreler.Appearance.FocusedRow.Font, FontStyle.Bold);

            // The binding source already has its data, because Load assigns its DataSource before
            // calling this method.
            grdMain.DataSource = bsParametreler;
        }

        //----------------------------------------------------------------
        private void frmCommonReportParameters_Load(object sender, EventArgs e)
        {
            bsParametreler.DataSource = CommonReportParameters.SkeletonInstance;
            ArrangeGrid();
        }

        //----------------------------------------------------------------
        private void btnKapat_Click(object sender, EventArgs e)
        {
            Close();
        }

        //----------------------------------------------------------------
        private void AddParameter()
        {
            // The grid uses its invalid row handle when no row is focused, for example when the list
            // is empty.
            if (gvParametreler.FocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
            {
                MessageBox.Show("Lütfen önce geçerli bir parametre seçiniz.");
                return;
            }

            // The as-cast yields null when the focused row is not a ReportParameter, and the check
            // below reports that instead of throwing.
            ReportParameter parameter = gvParametreler.GetRow(gvParametreler.FocusedRowHandle) as ReportParameter;
            if (parameter == null)
            {
                MessageBox.Show("Lütfen önce geçerli bir parametre satırı seçiniz.");
                return;
            }

            // The name comparison is case-sensitive. "FoyNo_Footer" writes DOCVARIABLE FoyNo into
            // the footer and "X_Footer" writes DOCVARIABLE X; neither touches the caret position.
            if (parameter.Name.Equals("FoyNo_Footer"))
            {
                AddFoyNoToFooter();
                return;
            }
            else if (parameter.Name.Equals("X_Footer"))
            {
                AddCustomToFooter();
                return;
            }

            // A non-null result means the caret lies inside an existing field, and the insertion
            // is refused so that fields are never nested.
            Field field = Helpers.GetFieldAtPosition(ClientRichEdit.Document, ClientRichEdit.Document.CaretPosition);
            if (field != null)
            {
                MessageBox.Show("Varolan bir parametre sahası içine ikinci bir parametre ekleyemezsiniz.");
                return;
            }

            // The field code is built from the name, so a parameter named "Tarih" is inserted at
            // the caret as "DOCVARIABLE Tarih".
            ClientRichEdit.Document.Fields.Add(ClientRichEdit.Document.CaretPosition, string.Format("DOCVARIABLE {0}", parameter.Name));
        }


        //----------------------------------------------------------------
        private void AddFoyNoToFooter()
        {
            // Only the first section's footer is edited. The field is appended at the footer's
            // current end position.
            Section section = ClientRichEdit.Document.Sections[0];

            // Get section footer
            SubDocument footer = section.BeginUpdateFooter();
            // Add document variable field
            footer.Fields.Add(footer.CreatePosition(footer.Range.End.ToInt()), string.Format("DOCVARIABLE FoyNo"));
            // Set font size
            CharacterProperties footerCharProp = footer.BeginUpdateCharacters(footer.Range);
            // The size applies to the whole footer range, so any existing footer text also becomes
            // 8 pt, not only the new field.
            footerCharProp.FontSize = 8;
            footer.EndUpdateCharacters(footerCharProp);
            // Set section footer
            ClientRichEdit.Document.Sections[0].EndUpdateFooter(footer);
        }

        //----------------------------------------------------------------
        private void AddCustomToFooter()
        {
            // Follows the same steps as AddFoyNoToFooter, differing only in the variable name X.
            Section section = ClientRichEdit.Document.Sections[0];

            // Get section footer
            SubDocument footer = section.BeginUpdateFooter();
            // Add document variable field
            footer.Fields.Add(footer.CreatePosition(footer.Range.End.ToInt()), string.Format("DOCVARIABLE X"));
            // Set font size
            CharacterProperties footerCharProp = footer.BeginUpdateCharacters(footer.Range);
            footerCharProp.FontSize = 8;
            footer.EndUpdateCharacters(footerCharProp);
            // Set section footer
            ClientRichEdit.Document.Sections[0].EndUpdateFooter(footer);
        }

        //----------------------------------------------------------------
        private void frmCommonReportParameters_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing the reference makes the next GetSkeletonInstance call create a fresh form
            // instead of returning this closed one.
            if (_SkeletonInstance != null) { _SkeletonInstance = null; }
        }

        //----------------------------------------------------------------
        private void btnEkle_Click(object sender, EventArgs e)
        {
            // The button and the double-click share AddParameter, so both follow the same checks.
            AddParameter();
        }

        //----------------------------------------------------------------
        private void gvParametreler_DoubleClick(object sender, EventArgs e)
        {
            AddParameter();
        }

        //----------------------------------------------------------------
        private void btnTest_Click(object sender, EventArgs e)
        {
        }
    }
}
