/*
 * UI tests that open the real editor window modally and inspect its document. Each test registers
 * FormYardimcisi.Acilinca before the blocking ShowReport call, so a timer can find the open
 * frmEditorMain, copy document state into locals and close the window. Bitir then rethrows any
 * failure from inside the callback. The assertions run only after ShowReport has returned, and
 * they use only the copied values. DoluRapor supplies the common input, and one test feeds RTF
 * taken from a first editor session into a second one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraRichEdit.API.Native;
using DRAREVEL.RTFDilekce;
using Xunit;

namespace RTFDilekce.Tests
{
    public class EditorTests
    {
        /// <summary>The host's steps before ShowReport: collect the keys, then fill them.</summary>
        internal static IReportBuilder DoluRapor()
        {
            // The order matters: AssignValues, then the template body, then preparing the
            // parameters, and only after that the variables are filled.
            IReportBuilder rapor = new ReportBuilder();
            rapor.AssignValues(2, 7, 3, "İhtarname", "", 1, "avukat", true, false);
            rapor.ReportBody = Sablonlar.Dilekce;
            rapor.KullaniciRaporParametreleriniHazirla();
            rapor.SetDocumentVariable("IcraMudurlugu", "Ankara 3. İcra Dairesi");
            rapor.SetDocumentVariable("Borclu", "Ali Öztürk");
            // Adres is removed before it is added again as a formatted value. Its text holds a \n,
            // and the merged document is expected to show it as two paragraphs, Cumhuriyet Cad. 5
            // and Kadıköy.
            rapor.DocumentVariables.Remove("Adres");
            rapor.AddFormattedDocVariable("Adres", "Cumhuriyet Cad. 5\nKadıköy");
            // The table is built separately, and its whole document becomes the value of the Tablo
            // variable.
            ITableBuilder tablolar = new TableBuilder();
            tablolar.AddNewTable(Sablonlar.HesapTablosu());
            rapor.SetDocumentVariable("Tablo", tablolar.GetTablesDocument());
            return rapor;
        }

        // The merged report in the editor: plain, SerbestSaha, formatted and table values in their
        // places, no field left, every paragraph not at FontSizeToCheck resized to NewFontSize.
        [Fact]
        public void OnIzlemeBirlesmisRaporuGosterir()
        {
            IReportBuilder rapor = DoluRapor();
            // With 12 as the size to check and 11 as the new size, the expected sizes are 11 for
            // the first paragraph and 12 for the second.
            rapor.FontSizeToCheck = 12;
            rapor.NewFontSize = 11;
            // These defaults are chosen so that a callback that never ran fails the assertions
            // instead of passing.
            string metin = null;
            float?[] boyutlar = null;
            int tablolar = -1, alanlar = -1;
            bool foyeKaydetGorunur = false;
            FormYardimcisi yardimci = FormYardimcisi.Acilinca<frmEditorMain>(f =>
            {
                metin = f.RichEdit.Document.Text;
                // One font size is read for each paragraph's range; the value is nullable because
                // a range can contain mixed sizes.
                boyutlar = f.RichEdit.Document.Paragraphs.Select(p => f.RichEdit.Document.BeginUpdateCharacters(p.Range).FontSize).ToArray();
                tablolar = f.RichEdit.Document.Tables.Count;
                alanlar = f.RichEdit.Document.Fields.Count;
                foyeKaydetGorunur = FormYardimcisi.Ozel<Control>(f, "btnFoyeKaydet").Visible;
            });
            // This call blocks until the timer's callback closes the editor.
            rapor.ShowReport();
            yardimci.Bitir();

            // Document.Text separates paragraphs with \r\n. The \f before Saygılarımla is the page
            // break.
            Assert.StartsWith("Ankara 3. İcra Dairesi\r\nBorçlu Ali Öztürk adına Ödeme emri:\r\nCumhuriyet Cad. 5\r\nKadıköy\r\n", metin);
            Assert.Contains("Hesap Dökümü", metin);
            Assert.EndsWith("\fSaygılarımla", metin);
            Assert.Equal(1, tablolar);
            // Zero fields means every DOCVARIABLE was replaced by its text.
            Assert.Equal(0, alanlar);
            Assert.Equal(new float?[] { 11, 12 }, boyutlar.Take(2).ToArray());
            Assert.True(foyeKaydetGorunur);
        }

        // A previewed report, with a field and the FoyNo footer added from the common-parameters
        // dialog, kept as RTF and shown again: fields, table, bold, sizes, alignment, footer and Turkish
        // letters come back, and Föye Kaydet is not offered.
        [Fact]
        public void KayitliRaporAyniIcerikleAcilir()
        {
            string kayitli = null;
            FormYardimcisi yardimci = FormYardimcisi.Acilinca<frmEditorMain>(f =>
            {
                // The focused row handles pick the parameters added by btnEkle_Click. The later
                // checks expect one Borclu field in the body and one FoyNo field in the footer.
                frmCommonReportParameters ortak = frmCommonReportParameters.GetSkeletonInstance(f.RichEdit);
                ortak.Show();
                GridView(ortak).FocusedRowHandle = 4;
                FormYardimcisi.Cagir(ortak, "btnEkle_Click");
                GridView(ortak).FocusedRowHandle = 8;
                FormYardimcisi.Cagir(ortak, "btnEkle_Click");
                ortak.Close();
                // RtfText is captured inside the callback because the document goes away once the
                // form closes.
                kayitli = f.RichEdit.Document.RtfText;
            });
            DoluRapor().ShowReport();
            yardimci.Bitir();

            IReportBuilder rapor = new ReportBuilder();
            rapor.ReportBody = kayitli;
            // KayitliRaporGoster is expected to hide Föye Kaydet and leave Yazdır visible.
            rapor.KayitliRaporGoster = true;
            Document belge = null;
            // These defaults are the opposite of the expected values, so a callback that never ran
            // cannot pass.
            bool foyeKaydetGorunur = true, yazdirGorunur = false;
            yardimci = FormYardimcisi.Acilinca<frmEditorMain>(f =>
            {
                belge = f.RichEdit.Document;
                foyeKaydetGorunur = FormYardimcisi.Ozel<Control>(f, "btnFoyeKaydet").Visible;
                yazdirGorunur = FormYardimcisi.Ozel<Control>(f, "btnYazdir").Visible;
            });
            rapor.ShowReport();
            yardimci.Bitir();

            Assert.False(foyeKaydetGorunur);
            Assert.True(yazdirGorunur);
            Assert.Equal(1, belge.Fields.Count);
            Assert.Equal("DOCVARIABLE Borclu", belge.GetText(belge.Fields[0].CodeRange));
            Assert.Contains("Ankara 3. İcra Dairesi\r\nBorçlu Ali Öztürk adına", belge.Text);
            Assert.Equal(ParagraphAlignment.Center, belge.BeginUpdateParagraphs(belge.Paragraphs[0].Range).Alignment);
            // These are the five characters just after the Borclu field ends; they are expected to
            // be bold at size 14.
            CharacterProperties baslik = belge.BeginUpdateCharacters(belge.CreateRange(belge.Fields[0].Range.End.ToInt(), 5));
            Assert.True(baslik.Bold.Value);
            Assert.Equal(14f, baslik.FontSize.Value);
            Assert.Equal("Hesap Dökümü", belge.GetText(belge.Tables[0].Rows[0].Range).Trim());
            SubDocument altBilgi = belge.Sections[0].BeginUpdateFooter();
            Assert.Equal("DOCVARIABLE FoyNo", altBilgi.GetText(altBilgi.Fields[0].CodeRange));
            Assert.Equal(8f, altBilgi.BeginUpdateCharacters(altBilgi.Range).FontSize.Value);
        }

        /// <summary>
        /// The grid view is a private field of the dialog, so it is read through reflection.
        /// </summary>
        private static DevExpress.XtraGrid.Views.Grid.GridView GridView(Form form)
        {
            return FormYardimcisi.Ozel<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gvParametreler");
        }

        // The shown report as UDF: a zip whose content.xml holds the text in CDATA, with content
        // offsets that point into it, the table as rows and cells, and the page break.
        [Fact]
        public void UdfDosyasiYazilir()
        {
            IReportBuilder rapor = DoluRapor();
            // The file name is fixed, so each run overwrites the previous file.
            string dosya = Path.Combine(Path.GetTempPath(), "rtfdilekce-test.udf");
            // UdfOlarakKaydet runs while the editor is still open, so the shown document is the
            // one that gets saved.
            FormYardimcisi yardimci = FormYardimcisi.Acilinca<frmEditorMain>(f => f.UdfOlarakKaydet(dosya));
            rapor.ShowReport();
            yardimci.Bitir();

            XmlDocument xml = new XmlDocument();
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(dosya))
            using (MemoryStream icerik = new MemoryStream())
            {
                zip["content.xml"].Extract(icerik);
                // Extract leaves the stream at its end, so the position is reset or Load would
                // find nothing to read.
                icerik.Position = 0;
                xml.Load(icerik);
            }
            string metin = xml.SelectSingleNode("/template/content").InnerText;
            // In the UDF text, paragraphs are separated by \n rather than \r\n.
            Assert.StartsWith("Ankara 3. İcra Dairesi\nBorçlu Ali Öztürk adına Ödeme emri:\n", metin);
            foreach (XmlElement parca in xml.SelectNodes("/template/elements//content"))
            {
                // Every content element's startOffset plus length must fall inside the CDATA text.
                int bas = int.Parse(parca.GetAttribute("startOffset")), uzunluk = int.Parse(parca.GetAttribute("length"));
                Assert.True(bas + uzunluk <= metin.Length);
            }
            XmlElement ilk = (XmlElement)xml.SelectSingleNode("/template/elements/paragraph/content");
            // The substring starts at 0 on the assumption that the first paragraph begins the
            // text. Its length, 23, covers the 22 letters and spaces plus the \n.
            Assert.Equal("Ankara 3. İcra Dairesi\n", metin.Substring(0, int.Parse(ilk.GetAttribute("length"))));
            Assert.Equal("1", ((XmlElement)xml.SelectSingleNode("/template/elements/paragraph")).GetAttribute("Alignment"));
            Assert.Equal(6, xml.SelectNodes("/template/elements/table/row").Count);
            Assert.Equal("133,66", ((XmlElement)xml.SelectNodes("/template/elements/table/row")[1]).GetAttribute("columnSpans"));
            Assert.Equal(1, xml.SelectNodes("/template/elements/page-break").Count);
        }

        // The engine warms up without a window and leaves the builder as it was.
        [Fact]
        public void MotorHazirlanir()
        {
            IReportBuilder rapor = new ReportBuilder();
            // PrepareEngine is expected to leave ReportBody null.
            rapor.PrepareEngine();
            Assert.Null(rapor.ReportBody);
        }
    }
}
