/*
 * Builds tables through ITableBuilder from ITablo descriptions and inspects the resulting
 * RichEditDocumentServer document: counts, cell text, widths and which borders are drawn. Metin
 * and Cizgiler reduce a cell to short strings, so each assertion compares text.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DRAREVEL.RTFDilekce;
using Xunit;

namespace RTFDilekce.Tests
{
    public class TableBuilderTests
    {
        /// <summary>
        /// Trim drops the surrounding whitespace and line breaks that the cell range includes.
        /// </summary>
        private static string Metin(Document belge, TableCell hucre)
        {
            return belge.GetText(hucre.Range).Trim();
        }

        private static string Cizgiler(TableCell hucre)
        {
            TableCellBorders c = hucre.Borders;
            // Only Single lines count, always in L, T, R, B order. For example, a cell with left
            // and bottom lines gives "LB", and any other line style leaves its letter out.
            return string.Concat(c.Left.LineStyle == TableBorderLineStyle.Single ? "L" : "", c.Top.LineStyle == TableBorderLineStyle.Single ? "T" : "",
                c.Right.LineStyle == TableBorderLineStyle.Single ? "R" : "", c.Bottom.LineStyle == TableBorderLineStyle.Single ? "B" : "");
        }

        // A captioned table with headers, data, "_Toplam" and a merged closing row, then a
        // second table without headers, in one document with a paragraph between them.
        [Fact]
        public void TablolarBirBelgedeOlusur()
        {
            ITableBuilder tablolar = new TableBuilder();
            tablolar.AddNewTable(Sablonlar.HesapTablosu());
            ITablo ikinci = new Tablo();
            ikinci.SutunBasliklariniYaz = false;
            ikinci.IcerikCerceveTipi = (int)CerceveTipleri.SadeceDikeyler;
            ikinci.SonSatirCerceveTipi = (int)CerceveTipleri.SadeceDikeyler;
            ikinci.AddSutun("Borçlu", 50);
            ikinci.AddSutun("Adres", 70);
            ikinci.InitTabloVerisi(2, 2);
            ikinci.SetTabloHucreDegeri(0, 0, "Ali Öztürk");
            ikinci.SetTabloHucreDegeri(1, 1, "İzmir");
            tablolar.AddNewTable(ikinci);

            // GetTablesDocument is cast to RichEditDocumentServer to reach its Document.
            Document belge = ((RichEditDocumentServer)tablolar.GetTablesDocument()).Document;
            Assert.Equal(2, belge.Tables.Count);
            Table hesap = belge.Tables[0];
            // Six rows: the caption, the column headers and the four data rows from
            // InitTabloVerisi(4, 2).
            Assert.Equal(6, hesap.Rows.Count);
            // The caption row is a single merged cell.
            Assert.Equal(1, hesap.Rows[0].Cells.Count);
            Assert.Equal("Hesap Dökümü", Metin(belge, hesap.Rows[0].FirstCell));
            Assert.Equal("Açıklama", Metin(belge, hesap.Rows[1].FirstCell));
            Assert.Equal("Tutar", Metin(belge, hesap.Rows[1].LastCell));
            Assert.Equal("Asıl alacak", Metin(belge, hesap.Rows[2].FirstCell));
            Assert.Equal("1.150,00", Metin(belge, hesap.Rows[4].LastCell));
            // The leading "_" of "_Toplam" is a marker and is not printed.
            Assert.Equal("Toplam", Metin(belge, hesap.Rows[4].FirstCell));
            Assert.Equal(1, hesap.Rows[5].Cells.Count);
            Assert.Equal("Yalnız bin yüz elli TL", Metin(belge, hesap.Rows[5].FirstCell));
            // Row 3 is "Faiz", a body row. Border type 15 boxes it on all four sides.
            Assert.Equal("LTRB", Cizgiler(hesap.Rows[3].FirstCell));
            // widths come from the columns, in millimetres
            Assert.Equal(Helpers.MilliMetersToDocumentsF(60), hesap.Rows[2].FirstCell.PreferredWidth, 0);

            // Without caption or headers, the rows are just the two data rows.
            Table borclular = belge.Tables[1];
            Assert.Equal(2, borclular.Rows.Count);
            Assert.Equal("Ali Öztürk", Metin(belge, borclular.Rows[0].FirstCell));
            // With SadeceDikeyler, the first row keeps the table's top edge and the last row its
            // bottom edge, beside the vertical lines.
            Assert.Equal("LTR", Cizgiler(borclular.Rows[0].FirstCell));
            Assert.Equal("LRB", Cizgiler(borclular.Rows[1].LastCell));
            // the paragraph after the last table is gone, the one between the tables stays
            Assert.Equal(10 + 4 + 1, belge.Paragraphs.Count);
        }

        // The border types in header, body and closing rows: bit values, the two named types, the
        // "_" marker that forces a top line, and the caption's full box.
        [Fact]
        public void CerceveTipleriSatirlaraGoreCizilir()
        {
            // Layout: row 0 is the caption, row 1 the headers, rows 2 to 4 the three data rows.
            ITableBuilder tablolar = new TableBuilder();
            ITablo tablo = new Tablo();
            tablo.Baslik = "Başlık";
            tablo.TabloBaslikSatiriCerceveTipi = (int)CerceveTipleri.SadeceDikeyler;
            tablo.SutunBasliklariCerceveTipi = (int)CerceveTipleri.SadeceEnDistakiler;
            tablo.IcerikCerceveTipi = 5;
            tablo.SonSatirCerceveTipi = (int)CerceveTipleri.SadeceEnDistakiler;
            tablo.AddSutun("A", 10);
            tablo.AddSutun("B", 10);
            tablo.AddSutun("C", 10);
            tablo.InitTabloVerisi(3, 3);
            // Data row 1 is table row 3, whose middle cell is expected to gain a top line from the
            // "_" marker.
            tablo.SetTabloHucreDegeri(1, 1, "_ara");
            tablolar.AddNewTable(tablo);
            Table t = ((RichEditDocumentServer)tablolar.GetTablesDocument()).Document.Tables[0];

            // The caption is fully boxed even though its type is SadeceDikeyler.
            Assert.Equal("LTRB", Cizgiler(t.Rows[0].FirstCell));
            // SadeceEnDistakiler draws only the outer edges: left on the first cell, right on the
            // last, none in between.
            Assert.Equal(new[] { "L", "", "R" }, new[] { Cizgiler(t.Rows[1].Cells[0]), Cizgiler(t.Rows[1].Cells[1]), Cizgiler(t.Rows[1].Cells[2]) });
            // Type 5 draws left and right lines on every body cell.
            Assert.Equal(new[] { "LR", "LR", "LR" }, new[] { Cizgiler(t.Rows[2].Cells[0]), Cizgiler(t.Rows[2].Cells[1]), Cizgiler(t.Rows[2].Cells[2]) });
            Assert.Equal(new[] { "LR", "LTR", "LR" }, new[] { Cizgiler(t.Rows[3].Cells[0]), Cizgiler(t.Rows[3].Cells[1]), Cizgiler(t.Rows[3].Cells[2]) });
            // The closing row with SadeceEnDistakiler adds the bottom edge under every cell.
            Assert.Equal(new[] { "LB", "B", "RB" }, new[] { Cizgiler(t.Rows[4].Cells[0]), Cizgiler(t.Rows[4].Cells[1]), Cizgiler(t.Rows[4].Cells[2]) });

            // A fresh builder is used so Tables[0] is the rebuilt table, not the first one.
            tablolar = new TableBuilder();
            tablo.Baslik = "";
            tablo.SutunBasliklariniYaz = false;
            tablo.IcerikCerceveTipi = (int)CerceveTipleri.Hicbiri;
            tablo.SonSatiriMergeEt = true;
            tablo.SonSatirCerceveTipi = (int)CerceveTipleri.SadeceDikeyler;
            tablolar.AddNewTable(tablo);
            t = ((RichEditDocumentServer)tablolar.GetTablesDocument()).Document.Tables[0];
            Assert.Equal("", Cizgiler(t.Rows[0].Cells[2]));
            // The "_" marker draws a top line even when the body type is Hicbiri. Without caption
            // and headers, data row 1 is table row 1.
            Assert.Equal("T", Cizgiler(t.Rows[1].Cells[1]));
            Assert.Equal(1, t.Rows[2].Cells.Count);
            // The merged closing row, as a single cell, is boxed on all four sides.
            Assert.Equal("LTRB", Cizgiler(t.Rows[2].FirstCell));
        }
    }
}
