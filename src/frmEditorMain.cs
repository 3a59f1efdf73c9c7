using System;
using System.Windows.Forms;

namespace DRAREVEL.RTFDilekce
{
    public partial class frmEditorMain : Form
    {
        public frmEditorMain()
        {
            InitializeComponent();
        }

        public IReportBuilder RaporOnIzlemeBilgileri { get; set; }
    }
}
