using DRAREVEL.RTFDilekce;

namespace RTFDilekce.Tests
{
    /// <summary>Templates and tables the tests share.</summary>
    internal static class Sablonlar
    {
        /// <summary>
        /// A template as a word processor writes it: Turkish letters as \'hh in code page 1254, coded
        /// fields, a SerbestSaha with -1 and one without, a formatted value, a table value, a page break.
        /// </summary>
        public const string Dilekce = @"{\rtf1\ansi\ansicpg1254\deff0{\fonttbl{\f0\froman\fcharset162 Times New Roman;}}{\*\generator Test;}
\pard\qc {\b\fs28 {\field{\*\fldinst { DOCVARIABLE IcraMudurlugu 19 }}{\fldrslt {x}}}}\par
\pard\qj\fi708 Bor\'e7lu {\field{\*\fldinst DOCVARIABLE Borclu 40 \\* MERGEFORMAT }{\fldrslt Borclu}} ad\'fdna {\field{\*\fldinst DOCVARIABLE SerbestSaha1 -1 ""\'d6deme emri"" }{\fldrslt }}{\field{\*\fldinst DOCVARIABLE SerbestSaha2 5 ""yok"" }{\fldrslt }}:\par
\pard {\field{\*\fldinst DOCVARIABLE Adres 41 }{\fldrslt }}\par
\pard {\field{\*\fldinst DOCVARIABLE Tablo 50 }{\fldrslt }}\par
\pard \page Sayg\'fdlar\'fdmla\par
}";

        /// <summary>A caption, two columns with headers, "_Toplam" and a merged closing row.</summary>
        public static ITablo HesapTablosu()
        {
            ITablo tablo = new Tablo();
            tablo.Baslik = "Hesap Dökümü";
            tablo.AddSutun("Açıklama", 60);
            tablo.AddSutun("Tutar", 30);
            tablo.InitTabloVerisi(4, 2);
            tablo.SetTabloHucreDegeri(0, 0, "Asıl alacak");
            tablo.SetTabloHucreDegeri(0, 1, "1.000,00");
            tablo.SetTabloHucreDegeri(1, 0, "Faiz");
            tablo.SetTabloHucreDegeri(1, 1, "150,00");
            tablo.SetTabloHucreDegeri(2, 0, "_Toplam");
            tablo.SetTabloHucreDegeri(2, 1, "1.150,00");
            tablo.SetTabloHucreDegeri(3, 0, "Yalnız bin yüz elli TL");
            tablo.SonSatiriMergeEt = true;
            tablo.IcerikCerceveTipi = 15;
            return tablo;
        }
    }
}
