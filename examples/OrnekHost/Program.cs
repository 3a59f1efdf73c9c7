// The example host: plays the case program that drives the library through COM. It creates the
// COM classes and calls them only through their interfaces, as a COM client does.
using System;
using System.IO;
using DRAREVEL.RTFDilekce;

namespace OrnekHost
{
    internal static class Program
    {
        /// <summary>
        /// [STAThread] puts the thread in a single-threaded COM apartment before any COM object is
        /// created. Main returns 0 after a known command, or 1 after printing the usage text.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // With no arguments the command is empty, so it matches no case and ends in the usage
            // text with exit code 1.
            string komut = args.Length > 0 ? args[0] : "";
            // ReportBuilder implements its members explicitly, so they are reached only through
            // this IReportBuilder cast, just as a COM client reaches them.
            IReportBuilder rapor = (IReportBuilder)new ReportBuilder();
            // The database is the SQL Server stand-in when RTFDILEKCE_BAGLANTI holds its connection string.
            string baglanti = Environment.GetEnvironmentVariable("RTFDILEKCE_BAGLANTI");
            // The first argument is 2 without a connection string and 1 with one. The rest are
            // fixed example values that the yazdir branch later reads back from the builder.
            rapor.AssignValues(string.IsNullOrEmpty(baglanti) ? 2 : 1, 7, 0, "Örnek Rapor", "", 1, "avukat", true, false);
            rapor.ConnectionString = baglanti;
            switch (komut)
            {
                case "degiskenler":
                    // Borclu is set twice and FoyNo gets an int, so the listing below shows what
                    // the builder keeps for a repeated name and for a non-string value.
                    rapor.SetDocumentVariable("Borclu", "Ayşe Yılmaz");
                    rapor.SetDocumentVariable("FoyNo", 2024);
                    rapor.SetDocumentVariable("Borclu", "Ali Öztürk");
                    rapor.SetDocumentVariable("GununTarihi", "14.12.2026");
                    rapor.AddFormattedDocVariable("Adres", "Cumhuriyet Cad. 5\nKadıköy / İstanbul");
                    // The keys come back as objects, so each is turned into a string for the
                    // lookup.
                    foreach (object ad in rapor.DocumentVariables.Keys)
                        Console.WriteLine("{0} = {1}", ad, rapor.GetDocumentVariable(ad.ToString()));
                    Console.WriteLine("DocumentVariables: {0}", rapor.DocumentVariables.Count);
                    return 0;
                case "tablo":
                    object tablolar = TablolariHazirla();
                    // The table builder returns its document as object, and the cast reaches its
                    // RTF for the file named in args[1]. Without that argument, args[1] throws
                    // IndexOutOfRangeException.
                    File.WriteAllText(args[1], ((DevExpress.XtraRichEdit.RichEditDocumentServer)tablolar).Document.RtfText);
                    Console.WriteLine(((DevExpress.XtraRichEdit.RichEditDocumentServer)tablolar).Text);
                    return 0;
                case "parametreler":
                    // Only the template is loaded and no values are set, so each listed variable
                    // shows what KullaniciRaporParametreleriniHazirla left in it.
                    rapor.ReportBody = File.ReadAllText(args[1]);
                    rapor.KullaniciRaporParametreleriniHazirla();
                    foreach (string ad in rapor.DocumentVariablesKeys)
                        Console.WriteLine("{0} = {1}", ad, rapor.GetDocumentVariable(ad));
                    return 0;
                // Both commands fill the template the same way, and yazdir also needs a printer
                // name and a copy count.
                case "onizle":
                case "yazdir":
                    rapor.ReportBody = File.ReadAllText(args[1]);
                    Doldur(rapor);
                    if (komut == "yazdir")
                    {
                        // This re-sends the values the builder already holds and replaces only the
                        // fifth and sixth arguments with args[2] and the parsed args[3], and the
                        // eighth flag with false. A non-numeric count makes int.Parse throw
                        // FormatException before ShowReport runs.
                        rapor.AssignValues(rapor.DBType, rapor.FoyKodu, 0, rapor.RaporBasligi, args[2], int.Parse(args[3]), rapor.Kullanici, false, false);
                    }
                    rapor.ShowReport();
                    return 0;
                case "kayitli":
                    rapor.ReportBody = File.ReadAllText(args[1]);
                    // The flag is set before ShowReport and Doldur is not called, so the stored
                    // text is shown without filling any variables.
                    rapor.KayitliRaporGoster = true;
                    rapor.ShowReport();
                    return 0;
                case "hazirla":
                    rapor.ShowKullaniciRaporHazirlama();
                    // RaporKodu is read only after ShowKullaniciRaporHazirlama returns.
                    Console.WriteLine("RaporKodu = {0}", rapor.RaporKodu);
                    return 0;
                case "motor":
                    rapor.PrepareEngine();
                    Console.WriteLine("motor hazır");
                    return 0;
            }
            Console.WriteLine("komutlar: degiskenler | tablo <out.rtf> | parametreler <sablon.rtf> | onizle <sablon.rtf> | kayitli <rapor.rtf> | hazirla | motor | yazdir <sablon.rtf> <yazıcı> <kopya>");
            return 1;
        }

        /// <summary>
        /// Gives every variable the template asks for a value: Tablo gets the tables, Adres a
        /// formatted value, SerbestSaha fields keep their text, the rest "&lt;name&gt; değeri".
        /// </summary>
        private static void Doldur(IReportBuilder rapor)
        {
            // This works on the ReportBody that the caller set just before.
            rapor.KullaniciRaporParametreleriniHazirla();
            foreach (string ad in rapor.DocumentVariablesKeys)
            {
                // Names are matched exactly and case-sensitively. An empty name is left unset, as
                // are SerbestSaha names, and Adres is removed before AddFormattedDocVariable adds
                // it again.
                if (ad == "Tablo") rapor.SetDocumentVariable(ad, TablolariHazirla());
                else if (ad == "Adres") { rapor.DocumentVariables.Remove(ad); rapor.AddFormattedDocVariable(ad, "Cumhuriyet Cad. 5\nKadıköy / İstanbul"); }
                else if (!ad.StartsWith("SerbestSaha") && ad != "") rapor.SetDocumentVariable(ad, ad + " değeri");
            }
        }

        /// <summary>
        /// Builds two tables in one TableBuilder and returns its document as object. The tablo
        /// command casts it to RichEditDocumentServer, and Doldur stores it as the Tablo variable.
        /// </summary>
        private static object TablolariHazirla()
        {
            ITableBuilder tablolar = (ITableBuilder)new TableBuilder();

            ITablo hesap = new Tablo();
            hesap.Baslik = "Hesap Dökümü";
            hesap.BaslikGorunumu.FontBold = true;
            // Alignment 1 centres the caption, and on the Tutar column 2 right-aligns the amounts.
            // AddSutun returns the new column, so its cell look is set in the same statement.
            hesap.BaslikGorunumu.YatayHizalamaTipi = 1;
            hesap.AddSutun("Açıklama", 60);
            hesap.AddSutun("Tutar", 30).IcerikGorunumu.YatayHizalamaTipi = 2;
            // Creates a 4 × 2 grid of "" cells. SetTabloHucreDegeri only indexes into this grid,
            // so the call must come first: a row above 3 throws ArgumentOutOfRangeException, and a
            // column above 1 throws IndexOutOfRangeException. Cell (3,1) stays "" while the last
            // row is flagged for merging.
            hesap.InitTabloVerisi(4, 2);
            hesap.SetTabloHucreDegeri(0, 0, "Asıl alacak");
            hesap.SetTabloHucreDegeri(0, 1, "1.000,00");
            hesap.SetTabloHucreDegeri(1, 0, "Faiz");
            hesap.SetTabloHucreDegeri(1, 1, "150,00");
            hesap.SetTabloHucreDegeri(2, 0, "_Toplam");
            hesap.SetTabloHucreDegeri(2, 1, "1.150,00");
            hesap.SetTabloHucreDegeri(3, 0, "Yalnız bin yüz elli TL");
            hesap.SonSatiriMergeEt = true;
            hesap.IcerikCerceveTipi = 15;
            tablolar.AddNewTable(hesap);

            ITablo borclular = new Tablo();
            // Headers default to shown and every border type to Sol|Ust|Sag|Alt. This table turns
            // headers off and keeps only vertical lines in the content and last row, casting the
            // enum to int because the properties are int.
            borclular.SutunBasliklariniYaz = false;
            borclular.IcerikCerceveTipi = (int)CerceveTipleri.SadeceDikeyler;
            borclular.SonSatirCerceveTipi = (int)CerceveTipleri.SadeceDikeyler;
            borclular.AddSutun("Borçlu", 50);
            borclular.AddSutun("Adres", 70);
            // The column count is passed separately from the AddSutun calls, so keep the two in
            // step when adding columns.
            borclular.InitTabloVerisi(2, 2);
            borclular.SetTabloHucreDegeri(0, 0, "Ali Öztürk");
            borclular.SetTabloHucreDegeri(0, 1, "Ankara");
            borclular.SetTabloHucreDegeri(1, 0, "Ayşe Yılmaz");
            borclular.SetTabloHucreDegeri(1, 1, "İzmir");
            tablolar.AddNewTable(borclular);

            return tablolar.GetTablesDocument();
        }
    }
}
