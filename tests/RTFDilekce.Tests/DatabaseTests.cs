/*
 * Integration tests against a live SQL Server through the project's database layer. Each test
 * first clears the tables it reads with raw SQL through Calistir, then works through the record
 * classes or the reader and checks the rows that result. xUnit builds a new instance for every
 * test, so the constructor's SqlSunucusu.Baglan call runs again before each one. The tests share
 * tables and depend on those deletes, so rows left over from one test never change another test's
 * counts.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DRAREVEL.RTFDilekce;
using Xunit;

namespace RTFDilekce.Tests
{
    public class DatabaseTests
    {
        public DatabaseTests()
        {
            SqlSunucusu.Baglan(new ReportBuilder());
        }

        private static void Calistir(string Sql)
        {
            // Each statement gets its own layer instance, disposed straight away; the parameters
            // are null. An exception thrown by Execute passes through the using block to the
            // caller, and BosDegerlerVeHatalar relies on that.
            using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
            {
                cn.Execute(Sql, null);
            }
        }

        // The database layer and the case-file numbering: a case file's report is inserted with the
        // next number, then updated in place; the number is the highest plus one, or 1 for an empty
        // case file.
        [Fact]
        public void FoyRaporuEklenirSonraGuncellenir()
        {
            // Without this delete, rows from earlier runs would shift every expected number below.
            Calistir("DELETE FROM tblfoy_rapor");
            using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
                Assert.IsType<SqlServerOperations>(cn);
            // Case file 40 has no rows yet, so the next number is 1.
            Assert.Equal(1, FoyReportRecord.GetNewFoyRaporKodu(40));
            // The gap at 3 and 4 is deliberate: the expected 6 is the highest number plus one,
            // whereas counting the rows would give 4.
            foreach (int no in new[] { 1, 2, 5 })
                Calistir("INSERT INTO tblfoy_rapor (foykodu, foyraporkodu) VALUES (40, " + no + ")");
            Assert.Equal(6, FoyReportRecord.GetNewFoyRaporKodu(40));

            // FoyRaporKodu is left unset; because case file 41 is empty, the insert gives it 1.
            FoyReportRecord kayit = new FoyReportRecord { FoyKodu = 41, RaporKodu = 3, RaporAdi = "İhtar", Kullanici = "avukat", RaporIcerigi = "{\\rtf1 Öztürk}" };
            kayit.InsertElseUpdate();
            Assert.Equal(1, kayit.FoyRaporKodu);
            Assert.True(kayit.RecordExists());
            // The second InsertElseUpdate must update the same row. The next number staying at 2
            // and the reader finding one row for case file 41 both confirm that no second row was
            // added.
            kayit.RaporIcerigi = "{\\rtf1 ikinci}";
            kayit.InsertElseUpdate();
            Assert.Equal(2, FoyReportRecord.GetNewFoyRaporKodu(41));
            Assert.False(new FoyReportRecord { FoyKodu = 41, FoyRaporKodu = 9 }.RecordExists());
            using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
            using (IDataReader dr = cn.GetReader("SELECT rapor, raporadi, rtfmi FROM tblfoy_rapor WHERE foykodu = 41", null))
            {
                Assert.True(dr.Read());
                // The RTF is stored as UTF-16 bytes, so the reader is cast to SafeDataReader to
                // read the whole column as bytes, and it is decoded with UnicodeEncoding.
                Assert.Equal("{\\rtf1 ikinci}", new System.Text.UnicodeEncoding().GetString(((SafeDataReader)dr).GetBytes(0)));
                Assert.Equal("İhtar", dr.GetString(1));
                // The rtfmi column is expected to hold 1 for a report saved through
                // FoyReportRecord.
                Assert.Equal(1, dr.GetInt32(2));
                Assert.False(dr.Read());
            }
        }

        // A template saved, listed and read back with its Turkish text; saving it again updates it.
        [Fact]
        public void SablonKaydedilirListelenirOkunur()
        {
            Calistir("DELETE FROM tblrapor");
            ReportRecord sablon = new ReportRecord { RaporAdi = "Ödeme İhtarı", RaporIcerigi = "{\\rtf1 Şükrü Ğ}" };
            sablon.InsertElseUpdate();
            Assert.Equal(1, sablon.RaporKodu);
            sablon.RaporIcerigi = "{\\rtf1 değişti}";
            sablon.InsertElseUpdate();
            new ReportRecord { RaporAdi = "İkinci" }.InsertElseUpdate();

            Assert.Equal(new[] { "1 Ödeme İhtarı", "2 İkinci" }, ReportRecord.GetList().Select(r => r.RaporKodu + " " + r.RaporAdi).ToArray());
            Assert.Equal("{\\rtf1 değişti}", ReportRecord.GetByRaporKodu(1).RaporIcerigi);
            Assert.Null(ReportRecord.GetByRaporKodu(9));
        }

        // NULL columns read as empty values through SafeDataReader; bad SQL reaches the caller; the
        // shared connection stays open while another instance still uses it.
        [Fact]
        public void BosDegerlerVeHatalar()
        {
            IDatabaseOperations ilk = DatabaseFactory.CreateDalbase();
            using (IDatabaseOperations ikinci = DatabaseFactory.CreateDalbase())
            {
                // The first instance is disposed while the second is still open. The scalar query
                // through the second instance proves that disposing one instance leaves the
                // connection working for the other.
                ilk.Dispose();
                Assert.Equal(0, System.Convert.ToInt32(ikinci.ExecuteScalar("SELECT COUNT(*) FROM tblfoy_rapor WHERE foykodu = 0", null)));
            }
            Calistir("DELETE FROM tblfoy_rapor");
            // Only the key columns are written, so raporkodu, raporadi and rapor are NULL in this
            // row.
            Calistir("INSERT INTO tblfoy_rapor (foykodu, foyraporkodu) VALUES (50, 1)");
            using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
            using (IDataReader dr = cn.GetReader("SELECT raporkodu, raporadi, rapor FROM tblfoy_rapor", null))
            {
                Assert.True(dr.Read());
                // The NULL columns come back as 0, an empty string and an empty byte array.
                Assert.Equal(0, dr.GetInt32(0));
                Assert.Equal("", dr.GetString(1));
                Assert.Empty(((SafeDataReader)dr).GetBytes(2));
            }
            // The table does not exist, so SQL Server rejects the statement and the SqlException
            // reaches the test.
            Assert.Throws<SqlException>(() => Calistir("SELECT * FROM yok"));
        }
    }
}
