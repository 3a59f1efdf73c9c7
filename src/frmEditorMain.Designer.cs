namespace DRAREVEL.RTFDilekce
{
    partial class frmEditorMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlButonlar = new System.Windows.Forms.FlowLayoutPanel();
            this.btnYazdir = new DevExpress.XtraEditors.SimpleButton();
            this.btnFoyeKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnUdfKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnSikKullanilan = new DevExpress.XtraEditors.SimpleButton();
            this.btnRaporAc = new DevExpress.XtraEditors.SimpleButton();
            this.btnRaporKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();
            this.lblDurum = new System.Windows.Forms.Label();
            this.pnlParametreler = new System.Windows.Forms.SplitContainer();
            this.trParametreler = new DevExpress.XtraTreeList.TreeList();
            this.grdParametreler = new DevExpress.XtraGrid.GridControl();
            this.gvParametreler = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.RichEdit = new DevExpress.XtraRichEdit.RichEditControl();
            this.pnlButonlar.SuspendLayout();
            this.pnlParametreler.Panel1.SuspendLayout();
            this.pnlParametreler.Panel2.SuspendLayout();
            this.pnlParametreler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdParametreler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParametreler)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlButonlar
            // 
            this.pnlButonlar.Controls.Add(this.btnYazdir);
            this.pnlButonlar.Controls.Add(this.btnFoyeKaydet);
            this.pnlButonlar.Controls.Add(this.btnUdfKaydet);
            this.pnlButonlar.Controls.Add(this.btnSikKullanilan);
            this.pnlButonlar.Controls.Add(this.btnRaporAc);
            this.pnlButonlar.Controls.Add(this.btnRaporKaydet);
            this.pnlButonlar.Controls.Add(this.btnKapat);
            this.pnlButonlar.Controls.Add(this.lblDurum);
            this.pnlButonlar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlButonlar.Name = "pnlButonlar";
            this.pnlButonlar.Size = new System.Drawing.Size(900, 40);
            this.pnlButonlar.TabIndex = 0;
            // 
            // btnYazdir
            // 
            this.btnYazdir.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.files_24;
            this.btnYazdir.Name = "btnYazdir";
            this.btnYazdir.Size = new System.Drawing.Size(90, 32);
            this.btnYazdir.Text = "Yazdır";
            this.btnYazdir.Click += new System.EventHandler(this.btnYazdir_Click);
            // 
            // btnFoyeKaydet
            // 
            this.btnFoyeKaydet.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.add_24;
            this.btnFoyeKaydet.Name = "btnFoyeKaydet";
            this.btnFoyeKaydet.Size = new System.Drawing.Size(110, 32);
            this.btnFoyeKaydet.Text = "Föye Kaydet";
            this.btnFoyeKaydet.Click += new System.EventHandler(this.btnFoyeKaydet_Click);
            // 
            // btnUdfKaydet
            // 
            this.btnUdfKaydet.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.files_24;
            this.btnUdfKaydet.Name = "btnUdfKaydet";
            this.btnUdfKaydet.Size = new System.Drawing.Size(140, 32);
            this.btnUdfKaydet.Text = "UDF olarak kaydet";
            this.btnUdfKaydet.Click += new System.EventHandler(this.btnUdfKaydet_Click);
            // 
            // btnSikKullanilan
            // 
            this.btnSikKullanilan.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.add_24;
            this.btnSikKullanilan.Name = "btnSikKullanilan";
            this.btnSikKullanilan.Size = new System.Drawing.Size(190, 32);
            this.btnSikKullanilan.Text = "Sık Kullanılan Parametreler";
            this.btnSikKullanilan.Click += new System.EventHandler(this.btnSikKullanilan_Click);
            // 
            // btnRaporAc
            // 
            this.btnRaporAc.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.files_24;
            this.btnRaporAc.Name = "btnRaporAc";
            this.btnRaporAc.Size = new System.Drawing.Size(100, 32);
            this.btnRaporAc.Text = "Rapor Aç";
            this.btnRaporAc.Click += new System.EventHandler(this.btnRaporAc_Click);
            // 
            // btnRaporKaydet
            // 
            this.btnRaporKaydet.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.add_24;
            this.btnRaporKaydet.Name = "btnRaporKaydet";
            this.btnRaporKaydet.Size = new System.Drawing.Size(120, 32);
            this.btnRaporKaydet.Text = "Raporu Kaydet";
            this.btnRaporKaydet.Click += new System.EventHandler(this.btnRaporKaydet_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.close_b_24;
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(80, 32);
            this.btnKapat.Text = "Kapat";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // lblDurum
            // 
            this.lblDurum.AutoSize = true;
            this.lblDurum.Margin = new System.Windows.Forms.Padding(8, 12, 3, 0);
            this.lblDurum.Name = "lblDurum";
            // 
            // pnlParametreler
            // 
            this.pnlParametreler.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlParametreler.Name = "pnlParametreler";
            this.pnlParametreler.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.pnlParametreler.Panel1.Controls.Add(this.trParametreler);
            this.pnlParametreler.Panel2.Controls.Add(this.grdParametreler);
            this.pnlParametreler.Size = new System.Drawing.Size(260, 560);
            this.pnlParametreler.SplitterDistance = 280;
            this.pnlParametreler.TabIndex = 1;
            // 
            // trParametreler
            // 
            this.trParametreler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trParametreler.Name = "trParametreler";
            this.trParametreler.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.trParametreler_FocusedNodeChanged);
            // 
            // grdParametreler
            // 
            this.grdParametreler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdParametreler.MainView = this.gvParametreler;
            this.grdParametreler.Name = "grdParametreler";
            this.grdParametreler.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvParametreler});
            // 
            // gvParametreler
            // 
            this.gvParametreler.GridControl = this.grdParametreler;
            this.gvParametreler.Name = "gvParametreler";
            this.gvParametreler.DoubleClick += new System.EventHandler(this.gvParametreler_DoubleClick);
            // 
            // RichEdit
            // 
            this.RichEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RichEdit.Name = "RichEdit";
            this.RichEdit.TabIndex = 2;
            // 
            // frmEditorMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.RichEdit);
            this.Controls.Add(this.pnlParametreler);
            this.Controls.Add(this.pnlButonlar);
            this.Name = "frmEditorMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Editör";
            this.Load += new System.EventHandler(this.frmEditorMain_Load);
            this.pnlButonlar.ResumeLayout(false);
            this.pnlButonlar.PerformLayout();
            this.pnlParametreler.Panel1.ResumeLayout(false);
            this.pnlParametreler.Panel2.ResumeLayout(false);
            this.pnlParametreler.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdParametreler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParametreler)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel pnlButonlar;
        private DevExpress.XtraEditors.SimpleButton btnYazdir;
        private DevExpress.XtraEditors.SimpleButton btnFoyeKaydet;
        private DevExpress.XtraEditors.SimpleButton btnUdfKaydet;
        private DevExpress.XtraEditors.SimpleButton btnSikKullanilan;
        private DevExpress.XtraEditors.SimpleButton btnRaporAc;
        private DevExpress.XtraEditors.SimpleButton btnRaporKaydet;
        private DevExpress.XtraEditors.SimpleButton btnKapat;
        private System.Windows.Forms.Label lblDurum;
        private System.Windows.Forms.SplitContainer pnlParametreler;
        private DevExpress.XtraTreeList.TreeList trParametreler;
        private DevExpress.XtraGrid.GridControl grdParametreler;
        private DevExpress.XtraGrid.Views.Grid.GridView gvParametreler;
        public DevExpress.XtraRichEdit.RichEditControl RichEdit;
    }
}
