/*
 * Drives the report editor's forms through their private handlers and checks what lands in the
 * database, the editor document and the builder's variables. Each test registers callbacks with
 * FormYardimcisi.Acilinca before the builder's Show method opens the form, and calls Bitir after
 * Show returns. Message boxes are caught by registering MesajiKapat before the action that raises
 * them. Tests that use the database first point the builder at the server with SqlSunucusu.Baglan,
 * then empty the table under test with Calistir, so the rows they assert on are the only ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DRAREVEL.RTFDilekce;
using Xunit;

namespace RTFDilekce.Tests
{
    public class HazirlamaTests
    {
        /// <summary>
        /// Opens a new connection from DatabaseFactory and runs one statement without parameters.
        /// It depends on the settings Baglan has pushed through the builder, so it must run after
        /// Baglan.
        /// </summary>
        private static void Calistir(string Sql)
        {
            using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
            {
                cn.Execute(Sql, null);
            }
        }

        /// <summary>
        /// Focuses top-level tree node Dugum, then grid row Satir, then calls the private
        /// double-click handler, which is how these tests insert a parameter at the editor's caret.
        /// </summary>
        private static void CiftTikla(frmEditorMain Editor, int Dugum, int Satir)
        {
            TreeList agac = FormYardimcisi.Ozel<TreeList>(Editor, "trParametreler");
            agac.FocusedNode = agac.Nodes[Dugum];
            FormYardimcisi.Ozel<GridView>(Editor, "gvParametreler").FocusedRowHandle = Satir;
            FormYardimcisi.Cagir(Editor, "gvParametreler_DoubleClick");
        }

        // A template made from the parameter tree (a coded field, two Serbest Saha fields with the
        // user's text, a field refused inside another) and saved; the builder then holds its code and
        // body, and parameter collection reads back what was inserted. Each parameter of the tree is
        // its own variable.
        [Fact]
        public void SablonAgactanHazirlanirVeKaydedilir()
        {
            // Baglan comes before the DELETE because Calistir reads the connection settings it
            // sets.
            IReportBuilder rapor = SqlSunucusu.Baglan(new ReportBuilder());
            Calistir("DELETE FROM tblrapor");
            // This title is later checked as the saved row's RaporAdi.
            rapor.RaporBasligi = "Yeni Dilekçe";
            string mesaj = null;
            FormYardimcisi yardimci = FormYardimcisi.Acilinca<frmEditorMain>(f =>
            {
                // Inserts the first parameter at the caret. It is later read back as GununTarihi
                // with value "1".
                CiftTikla(f, 0, 0);
                // Position 3 falls inside the field just inserted, so the next double-click is
                // refused.
                f.RichEdit.Document.CaretPosition = f.RichEdit.Document.CreatePosition(3);
                // Captures the refusal text before the double-click that triggers it.
                FormYardimcisi.MesajiKapat(m => mesaj = m);
                CiftTikla(f, 0, 0);
                // Moves the caret past the field so the free-text inserts land after it.
                f.RichEdit.Document.CaretPosition = f.RichEdit.Document.Range.End;
                foreach (string metin in new[] { "Ödeme emri", "Haciz" })
                {
                    // The last tree node prompts through frmMetinSor. The callback fills txtMetin
                    // and confirms, and is registered before each double-click. The two texts
                    // become SerbestSaha1 and SerbestSaha2 in this order.
                    FormYardimcisi.Acilinca<Form>(m => { m.Controls["txtMetin"].Text = metin; m.DialogResult = DialogResult.OK; }, m => m.Name == "frmMetinSor");
                    CiftTikla(f, agacSonu(f), 0);
                }
                // Saves the template into tblrapor, which sets the builder's code and body.
                FormYardimcisi.Cagir(f, "btnRaporKaydet_Click");
            });
            rapor.ShowKullaniciRaporHazirlama();
            yardimci.Bitir();

            Assert.Contains("Varolan bir parametre sahası içine", mesaj);
            Assert.Equal(1, rapor.RaporKodu);
            Assert.Equal("Yeni Dilekçe", ReportRecord.GetByRaporKodu(1).RaporAdi);
            Assert.Equal(rapor.ReportBody, ReportRecord.GetByRaporKodu(1).RaporIcerigi);
            // Collects variables again from the saved body. Only three exist, so the refused
            // insertion added nothing.
            rapor.KullaniciRaporParametreleriniHazirla();
            Assert.Equal(3, rapor.DocumentVariablesKeys.Length);
            Assert.Equal("1", rapor.GetDocumentVariable("GununTarihi"));
            Assert.Equal("Ödeme emri", rapor.GetDocumentVariable("SerbestSaha1"));
            Assert.Equal("Haciz", rapor.GetDocumentVariable("SerbestSaha2"));

            List<string> adlar = new List<string>();
            // topla starts as null so the lambda can call itself while it walks subcategories.
            Action<ReportParameterCategory> topla = null;
            topla = k => { k.Parameters.ForEach(p => adlar.Add(p.Name)); k.SubCategories.ForEach(topla); };
            topla(ReportParameterCategory.SkeletonInstance);
            // The count of names equals the count of distinct names only if no parameter name
            // repeats anywhere in the tree.
            Assert.Equal(adlar.Count, new HashSet<string>(adlar).Count);
        }

        /// <summary>
        /// Index of the last top-level node, i.e. Nodes.Count - 1.
        /// </summary>
        private static int agacSonu(frmEditorMain Editor)
        {
            return FormYardimcisi.Ozel<TreeList>(Editor, "trParametreler").Nodes.Count - 1;
        }

        // Rapor Aç: frmRaporSec warns when the find panel leaves no row, gives -1 on Vazgeç (the
        // document stays), and the chosen template loads into the editor and the builder.
        [Fact]
        public void RaporAcSecilenSablonuYukler()
        {
            IReportBuilder rapor = SqlSunucusu.Baglan(new ReportBuilder());
            Calistir("DELETE FROM tblrapor");
            new ReportRecord { RaporAdi = "Birinci", RaporIcerigi = @"{\rtf1 bir}" }.InsertElseUpdate();
            new ReportRecord { RaporAdi = "İkinci", RaporIcerigi = @"{\rtf1 iki \u350?}" }.InsertElseUpdate();
            string mesaj = null, vazgecSonrasi = null, secimSonrasi = null;
            FormYardimcisi yardimci = FormYardimcisi.Acilinca<frmEditorMain>(f =>
            {
                // Placeholder text that shows a cancelled pick leaves the document untouched.
                f.RichEdit.Text = "eski";
                FormYardimcisi.Acilinca<frmRaporSec>(s =>
                {
                    // "yok" matches neither title, so the grid has no row and Aç raises the
                    // warning.
                    FormYardimcisi.Ozel<GridView>(s, "gvMain").FindFilterText = "yok";
                    FormYardimcisi.MesajiKapat(m => mesaj = m);
                    FormYardimcisi.Cagir(s, "btnOpen_Click");
                    // Vazgeç closes the picker. The editor is checked afterwards to still hold
                    // "eski".
                    FormYardimcisi.Cagir(s, "btnCancel_Click");
                });
                FormYardimcisi.Cagir(f, "btnRaporAc_Click");
                vazgecSonrasi = f.RichEdit.Document.Text;
                FormYardimcisi.Acilinca<frmRaporSec>(s =>
                {
                    // "kinci" is found only in "İkinci", so the second template is the one opened.
                    FormYardimcisi.Ozel<GridView>(s, "gvMain").FindFilterText = "kinci";
                    FormYardimcisi.Cagir(s, "btnOpen_Click");
                });
                FormYardimcisi.Cagir(f, "btnRaporAc_Click");
                secimSonrasi = f.RichEdit.Document.Text;
            });
            rapor.ShowKullaniciRaporHazirlama();
            yardimci.Bitir();

            Assert.Contains("geçerli bir rapor satırı", mesaj);
            Assert.Equal("eski", vazgecSonrasi);
            Assert.Equal("iki Ş", secimSonrasi);
            // The builder takes the opened row's code and title.
            Assert.Equal(2, rapor.RaporKodu);
            Assert.Equal("İkinci", rapor.RaporBasligi);
        }

        // Föye Kaydet stores the previewed report in the case file as number 1, and a second
        // press updates that row instead of adding another.
        [Fact]
        public void FoyeKaydetRaporuDosyayaYazar()
        {
            // The builder is the filled report from EditorTests.DoluRapor, connected to the
            // server.
            IReportBuilder rapor = SqlSunucusu.Baglan(EditorTests.DoluRapor());
            Calistir("DELETE FROM tblfoy_rapor");
            FormYardimcisi yardimci = FormYardimcisi.Acilinca<frmEditorMain>(f =>
            {
                FormYardimcisi.Cagir(f, "btnFoyeKaydet_Click");
                // A second press on the same report. Only one row may exist afterwards.
                FormYardimcisi.Cagir(f, "btnFoyeKaydet_Click");
            });
            rapor.ShowReport();
            yardimci.Bitir();

            using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
            using (IDataReader dr = cn.GetReader("SELECT foykodu, foyraporkodu, raporkodu, raporadi, kullanici, rapor FROM tblfoy_rapor", null))
            {
                Assert.True(dr.Read());
                Assert.Equal(new object[] { 7, 1, 3, "İhtarname", "avukat" }, new object[] { dr.GetInt32(0), dr.GetInt32(1), dr.GetInt32(2), dr.GetString(3), dr.GetString(4) });
                DevExpress.XtraRichEdit.RichEditDocumentServer kayitli = new DevExpress.XtraRichEdit.RichEditDocumentServer();
                // Column 5 is read as bytes through SafeDataReader and decoded as UTF-16, then
                // loaded as RTF so its plain text can be checked.
                kayitli.RtfText = new System.Text.UnicodeEncoding().GetString(((SafeDataReader)dr).GetBytes(5));
                Assert.Contains("Borçlu Ali Öztürk adına", kayitli.Text);
                // No second row, so the second press updated the first.
                Assert.False(dr.Read());
            }
        }

        // The common-parameters dialog: a field at the caret, FoyNo and X into the footer at 8 pt, a
        // field refused inside another, a message when no row is focused, and the open dialog asked for
        // by a second editor inserts into that editor.
        [Fact]
        public void OrtakParametrelerKurallari()
        {
            // Runs without the builder or the database, on an editor created directly.
            using (frmEditorMain editor = new frmEditorMain())
            {
                editor.RichEdit.Text = "Sayın ";
                // The caret sits after "Sayın ", at position 6.
                editor.RichEdit.Document.CaretPosition = editor.RichEdit.Document.Range.End;
                // Binds the shared dialog to this editor's RichEdit.
                frmCommonReportParameters ortak = frmCommonReportParameters.GetSkeletonInstance(editor.RichEdit);
                ortak.Show();
                GridView liste = FormYardimcisi.Ozel<GridView>(ortak, "gvParametreler");
                string[] mesajlar = new string[2];
                // Going by the assertions, row 8 inserts Borclu at the caret, and rows 4 and 13
                // put FoyNo and X into the footer.
                foreach (int satir in new[] { 8, 4, 13 })
                {
                    liste.FocusedRowHandle = satir;
                    FormYardimcisi.Cagir(ortak, "btnEkle_Click");
                }
                using (frmEditorMain ikinci = new frmEditorMain())
                {
                    // A second editor receives the same dialog instance, now bound to its
                    // RichEdit, so row 5 inserts Alacakli there.
                    Assert.Same(ortak, frmCommonReportParameters.GetSkeletonInstance(ikinci.RichEdit));
                    liste.FocusedRowHandle = 5;
                    FormYardimcisi.Cagir(ortak, "btnEkle_Click");
                    Assert.Equal("DOCVARIABLE Alacakli", ikinci.RichEdit.Document.GetText(ikinci.RichEdit.Document.Fields[0].CodeRange));
                }
                // Binds the dialog back to the first editor before the remaining checks.
                frmCommonReportParameters.GetSkeletonInstance(editor.RichEdit);
                // Position 8 lies inside the Borclu field that starts at 6, so inserting there is
                // refused.
                editor.RichEdit.Document.CaretPosition = editor.RichEdit.Document.CreatePosition(8);
                liste.FocusedRowHandle = 8;
                FormYardimcisi.MesajiKapat(m => mesajlar[0] = m);
                FormYardimcisi.Cagir(ortak, "gvParametreler_DoubleClick");
                // No focused row, which makes Ekle show the "choose a parameter" message.
                liste.FocusedRowHandle = DevExpress.XtraGrid.GridControl.InvalidRowHandle;
                FormYardimcisi.MesajiKapat(m => mesajlar[1] = m);
                FormYardimcisi.Cagir(ortak, "btnEkle_Click");
                ortak.Close();

                DevExpress.XtraRichEdit.API.Native.Document belge = editor.RichEdit.Document;
                Assert.Equal("Sayın DOCVARIABLE Borclu\r\n", belge.GetText(belge.Range) + "\r\n");
                // The body holds one field: footer fields are not counted, and the refused insert
                // added none.
                Assert.Equal(1, belge.Fields.Count);
                DevExpress.XtraRichEdit.API.Native.SubDocument altBilgi = belge.Sections[0].BeginUpdateFooter();
                Assert.Equal(new[] { "DOCVARIABLE FoyNo", "DOCVARIABLE X" }, new[] { altBilgi.GetText(altBilgi.Fields[0].CodeRange), altBilgi.GetText(altBilgi.Fields[1].CodeRange) });
                // Reads the font size over the whole footer range.
                Assert.Equal(8f, altBilgi.BeginUpdateCharacters(altBilgi.Range).FontSize.Value);
                Assert.Contains("Varolan bir parametre sahası içine", mesajlar[0]);
                Assert.Contains("geçerli bir parametre seçiniz", mesajlar[1]);
            }
        }
    }
}
