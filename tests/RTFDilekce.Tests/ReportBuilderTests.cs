using System.Collections;
using System.Linq;
using DRAREVEL.RTFDilekce;
using Xunit;

// The library keeps its settings in the static DatabaseFactory, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RTFDilekce.Tests
{
    public class ReportBuilderTests
    {
        // Values in and out through IReportBuilder, and the database settings reach DatabaseFactory.
        [Fact]
        public void DegerlerArayuzdenGirerVeCikar()
        {
            IReportBuilder rapor = new ReportBuilder();
            rapor.AssignValues(1, 7, 3, "Başlık", "PDF", 2, "avukat", true, false);
            Assert.Equal(VeritabaniTipleri.MSSQLServer, DatabaseFactory.VeritabaniTipi);
            rapor.DBType = 2;
            Assert.Equal(VeritabaniTipleri.MSAccess, DatabaseFactory.VeritabaniTipi);
            rapor.ConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=x";
            Assert.Equal("Data Source=127.0.0.1,1;Initial Catalog=x", DatabaseFactory.ConnectionString);

            rapor.SetDocumentVariable("Borclu", "Ayşe");
            rapor.SetDocumentVariable("Borclu", "Ali");
            rapor.SetDocumentVariable("FoyNo", 12);
            rapor.SetDocumentVariable("Bos", null);
            rapor.AddFormattedDocVariable("Adres", "Satır 1\nSatır 2");

            Assert.Equal("Ali", rapor.GetDocumentVariable("Borclu"));
            Assert.Equal("12", rapor.GetDocumentVariable("FoyNo"));
            Assert.Equal("", rapor.GetDocumentVariable("Bos"));
            Assert.Equal("", rapor.GetDocumentVariable("Yok"));
            Assert.Equal(4, rapor.DocumentVariables.Count);
            Assert.Throws<System.ArgumentException>(() => rapor.AddFormattedDocVariable("Borclu", "x"));
        }
    
        // Every variable the template asks for with its first argument; SerbestSaha only with
        // "-1", and then its text; a field without arguments, as the common-parameters dialog inserts it.
        [Fact]
        public void SablonunDegiskenleriToplanir()
        {
            IReportBuilder rapor = new ReportBuilder();
            rapor.ReportBody = Sablonlar.Dilekce;
            rapor.KullaniciRaporParametreleriniHazirla();

            Assert.Equal(new[] { "Adres", "Borclu", "IcraMudurlugu", "SerbestSaha1", "Tablo" }, rapor.DocumentVariablesKeys.OrderBy(k => k).ToArray());
            Assert.Equal("19", rapor.GetDocumentVariable("IcraMudurlugu"));
            Assert.Equal("40", rapor.GetDocumentVariable("Borclu"));
            Assert.Equal("Ödeme emri", rapor.GetDocumentVariable("SerbestSaha1"));

            rapor.ReportBody = @"{\rtf1 {\field{\*\fldinst DOCVARIABLE FoyNo}{\fldrslt }}}";
            rapor.KullaniciRaporParametreleriniHazirla();
            Assert.Contains("FoyNo", rapor.DocumentVariablesKeys);
            Assert.Equal("", rapor.GetDocumentVariable("FoyNo"));
        }
    }
}
