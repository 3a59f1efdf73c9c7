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
            this.RichEdit = new DevExpress.XtraRichEdit.RichEditControl();
            this.SuspendLayout();
            this.RichEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RichEdit.Name = "RichEdit";
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.RichEdit);
            this.Name = "frmEditorMain";
            this.Text = "Editör";
            this.ResumeLayout(false);
        }

        public DevExpress.XtraRichEdit.RichEditControl RichEdit;
    }
}
