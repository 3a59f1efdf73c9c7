#pragma warning disable 1591

namespace DRAREVEL.RTFDilekce
{

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("30D1632A-5101-43AE-892F-045B5D399B61")]
    [System.Runtime.InteropServices.ProgIdAttribute("DRAREVEL.RTFDilekce.TableBuilder")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute(typeof(DRAREVEL.RTFDilekce.ITableBuilder))]
    public partial class TableBuilder : DRAREVEL.RTFDilekce.ITableBuilder
    {

        public TableBuilder()  
        {
            this.DocumentServer = new DevExpress.XtraRichEdit.RichEditDocumentServer();
            this.TableAddedBefore = false;
        }

    }
}

#pragma warning restore 1591
