namespace DRAREVEL.RTFDilekce
{
    partial class frmCommonReportParameters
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
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();
            this.btnEkle = new DevExpress.XtraEditors.SimpleButton();
            this.grdMain = new DevExpress.XtraGrid.GridControl();
            this.gvParametreler = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.bsParametreler = new System.Windows.Forms.BindingSource(this.components);
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParametreler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsParametreler)).BeginInit();
            this.SuspendLayout();
            // 
            // btnKapat
            // 
            this.btnKapat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKapat.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.close_b_24;
            this.btnKapat.Location = new System.Drawing.Point(364, 316);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(71, 30);
            this.btnKapat.TabIndex = 0;
            this.btnKapat.Text = "Kapat";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // btnEkle
            // 
            this.btnEkle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEkle.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.add_24;
            this.btnEkle.Location = new System.Drawing.Point(286, 316);
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new System.Drawing.Size(71, 29);
            this.btnEkle.TabIndex = 1;
            this.btnEkle.Text = "Ekle";
            this.btnEkle.Click += new System.EventHandler(this.btnEkle_Click);
            // 
            // grdMain
            // 
            this.grdMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMain.Location = new System.Drawing.Point(11, 13);
            this.grdMain.MainView = this.gvParametreler;
            this.grdMain.Name = "grdMain";
            this.grdMain.Size = new System.Drawing.Size(425, 294);
            this.grdMain.TabIndex = 2;
            this.grdMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvParametreler});
            // 
            // gvParametreler
            // 
            this.gvParametreler.GridControl = this.grdMain;
            this.gvParametreler.Name = "gvParametreler";
            this.gvParametreler.DoubleClick += new System.EventHandler(this.gvParametreler_DoubleClick);
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Image = global::DRAREVEL.RTFDilekce.Properties.Resources.add_24;
            this.btnTest.Location = new System.Drawing.Point(12, 313);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(71, 29);
            this.btnTest.TabIndex = 3;
            this.btnTest.Text = "Test";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // frmCommonReportParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 354);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.grdMain);
            this.Controls.Add(this.btnEkle);
            this.Controls.Add(this.btnKapat);
            this.Name = "frmCommonReportParameters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Sık Kullanılan Parametreler";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCommonReportParameters_FormClosing);
            this.Load += new System.EventHandler(this.frmCommonReportParameters_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvParametreler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsParametreler)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton btnKapat;
        private DevExpress.XtraEditors.SimpleButton btnEkle;
        private DevExpress.XtraGrid.GridControl grdMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gvParametreler;
        private System.Windows.Forms.BindingSource bsParametreler;
        private DevExpress.XtraEditors.SimpleButton btnTest;
    }
}
