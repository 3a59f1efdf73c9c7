/*
 * Holds one row of tblfoy_rapor and writes it through connections from DatabaseFactory. Callers
 * set the properties and then call InsertElseUpdate, which uses FoyRaporKodu and RecordExists to
 * choose Insert or Update. Insert first replaces FoyRaporKodu with the next number for the same
 * FoyKodu, then binds the values built by GetParameters_ForInsert, while Update binds those from
 * GetParameters_ForUpdate. The report text is stored as UTF-16 bytes in a binary parameter whose
 * provider type depends on the configured database type.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;


namespace DRAREVEL.RTFDilekce
{
	public class FoyReportRecord
	{
		private int _FoyKodu;
		private int _FoyRaporKodu;
		private int _RaporKodu;
		private string _Tarih;
		private string _Kullanici;
		private string _RaporAdi;
		private string _RaporIcerigi;
		private byte _RTFmi;

		//*****************************************************************

		private void Init()
		{
			this.FoyKodu = 0;
			this.FoyRaporKodu = 0;
			this.RaporKodu = 0;

			// The date is kept as an eight-digit year-month-day string, not as a DateTime, and is
			// written to the database in that form.
			this.Tarih = System.DateTime.Now.ToString("yyyyMMdd");
			this.Kullanici = "";
			this.RaporIcerigi = "";
			this.RaporAdi = "";
            this.RTFmi = 1; //Artik butun raporlar RTF olacak
		}  // Init()


	//*****************************************************************

		public FoyReportRecord()  // Constructor
		{
			this.Init();
		}  // FoyReportRecord()


		#region Properties

		public int FoyKodu
		{
			get { return _FoyKodu; }
			set { _FoyKodu = value; }
		}

		public int FoyRaporKodu
		{
			get { return _FoyRaporKodu; }
			set { _FoyRaporKodu = value; }
		}
		
		public int RaporKodu
		{
			get { return _RaporKodu; }
			set { _RaporKodu = value; }
		}

		public string Tarih
		{
			get { return _Tarih; }
			set { _Tarih = value; }
		}

		public string Kullanici
		{
			get { return _Kullanici; }
			set { _Kullanici = value; }
		}

		public string RaporAdi
		{
			get { return _RaporAdi; }
			set { _RaporAdi = value; }
		}

		public string RaporIcerigi
		{
			get { return _RaporIcerigi; }
			set { _RaporIcerigi = value; }
		}

		public byte RTFmi
		{
			get { return _RTFmi; }
			set { _RTFmi = value; }
		}

		#endregion

		private IDataParameter[] GetParameters_ForInsert()
		{
			// The eight parameters are filled in the same order as the placeholders in the INSERT
			// text of Insert, so the order must change together with that statement.
			IDataParameter[] parametreler = new IDataParameter[8];

			UnicodeEncoding unicode = new UnicodeEncoding();

			// The connection is used only to create the parameter objects, which are returned
			// after it is disposed.
			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			{
				parametreler[0] = cn.CreateParameter("@foykodu", this.FoyKodu);
				parametreler[1] = cn.CreateParameter("@foyraporkodu", this.FoyRaporKodu);
				parametreler[2] = cn.CreateParameter("@raporkodu", this.RaporKodu);

				// The parameter is created with an empty string and then retyped. The cast
				// requires the factory to return an OleDbParameter for Access and a SqlParameter
				// otherwise.
				parametreler[3] = cn.CreateParameter("@rapor", "");
				if (DatabaseFactory.VeritabaniTipi == VeritabaniTipleri.MSAccess)
				{
					((OleDbParameter)parametreler[3]).OleDbType = OleDbType.LongVarBinary;
					// UnicodeEncoding writes two bytes per character, so a 1000-character report
					// becomes 2000 bytes.
					parametreler[3].Value = unicode.GetBytes(this.RaporIcerigi);
				}
				else
				{
					((System.Data.SqlClient.SqlParameter)parametreler[3]).SqlDbType = SqlDbType.Image;
					parametreler[3].Value = unicode.GetBytes(this.RaporIcerigi);
				}

				parametreler[4] = cn.CreateParameter("@tarih", this.Tarih);
				parametreler[5] = cn.CreateParameter("@kullanici", this.Kullanici);
				parametreler[6] = cn.CreateParameter("@raporadi", this.RaporAdi);
                parametreler[7] = cn.CreateParameter("@rtfmi", this.RTFmi);
			}

			return parametreler;
		}  // GetParameters_ForInsert()



		private IDataParameter[] GetParameters_ForUpdate()
		{
			IDataParameter[] parametreler = new IDataParameter[8];

			UnicodeEncoding unicode = new UnicodeEncoding();

			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			{
				// The order follows the UPDATE text: the SET values come first, and the two key
				// columns used in WHERE come last.
				parametreler[0] = cn.CreateParameter("@raporkodu", this.RaporKodu);

				parametreler[1] = cn.CreateParameter("@rapor", "");
				if (DatabaseFactory.VeritabaniTipi == VeritabaniTipleri.MSAccess)
				{
					((OleDbParameter)parametreler[1]).OleDbType = OleDbType.LongVarBinary;
					parametreler[1].Value = unicode.GetBytes(this.RaporIcerigi);
				}
				else
				{
					((System.Data.SqlClient.SqlParameter)parametreler[1]).SqlDbType = SqlDbType.Image;
					parametreler[1].Value = unicode.GetBytes(this.RaporIcerigi);
				}

				parametreler[2] = cn.CreateParameter("@tarih", this.Tarih);
				parametreler[3] = cn.CreateParameter("@kullanici", this.Kullanici);
				parametreler[4] = cn.CreateParameter("@raporadi", this.RaporAdi);
				parametreler[5] = cn.CreateParameter("@rtfmi", this.RTFmi);

				parametreler[6] = cn.CreateParameter("@foykodu", this.FoyKodu);
				parametreler[7] = cn.CreateParameter("@foyraporkodu", this.FoyRaporKodu);
			}

			return parametreler;
		}  // GetParameters_ForUpdate()



		public void Insert()
		{
			string q = "";

			q = "INSERT INTO tblfoy_rapor (foykodu, foyraporkodu, raporkodu, rapor, tarih, kullanici, raporadi, rtfmi) VALUES (@foykodu, @foyraporkodu, @raporkodu, @rapor, @tarih, @kullanici, @raporadi, @rtfmi)";

			// Any FoyRaporKodu set by the caller is overwritten here, so Insert always creates a
			// new numbered report under FoyKodu.
			this.FoyRaporKodu = FoyReportRecord.GetNewFoyRaporKodu(this.FoyKodu);

			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			{
				cn.Execute(q, this.GetParameters_ForInsert());
			}
		}  // Insert()


		public void Update()
		{
			string q = "";

			q = "UPDATE tblfoy_rapor SET raporkodu = @raporkodu, rapor = @rapor, tarih = @tarih, kullanici = @kullanici, raporadi = @raporadi, rtfmi = @rtfmi WHERE foykodu = @foykodu AND foyraporkodu = @foyraporkodu";

			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			{
				cn.Execute(q, this.GetParameters_ForUpdate());
			}
		}  // Update()


		public bool RecordExists()
		{
			// The connection is created outside a using block, and the finally block disposes it
			// even when the query throws.
			IDatabaseOperations cn = DatabaseFactory.CreateDalbase();

			string q = "SELECT COUNT(*) FROM tblfoy_rapor WHERE foykodu = @foykodu AND foyraporkodu = @foyraporkodu";

			int sayi = 0;
			
			try
			{
				IDataParameter[] parametreler = new IDataParameter[2];
				parametreler[0] = cn.CreateParameter("@foykodu", this.FoyKodu);
				parametreler[1] = cn.CreateParameter("@foyraporkodu", this.FoyRaporKodu);

				sayi = System.Convert.ToInt32(cn.ExecuteScalar(q, parametreler));
			}
			finally
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}

			// Any count above zero means that a row with this FoyKodu and FoyRaporKodu pair
			// already exists.
			return (sayi > 0);
		}  // RecordExists()


		public void InsertElseUpdate()
		{
			// Zero marks a report that was never saved. The short-circuit then skips the database
			// check and goes straight to Insert.
			if (this.FoyRaporKodu == 0 || ! this.RecordExists())
			{
				Insert();
			}
			else
			{
				Update();
			}
		}  // InsertElseUpdate()


        /// <summary>
        /// Returns the next free report number within one FoyKodu. It is read on its own
        /// connection, separately from the INSERT that uses it.
        /// </summary>
        public static int GetNewFoyRaporKodu(int FoyKodu)
		{
			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			{
				int raporkodu = 0;

				try
				{
					string q = "SELECT MAX(foyraporkodu) FROM tblfoy_rapor WHERE foykodu = @foykodu";

					IDataParameter[] parametreler = new IDataParameter[1];
					parametreler[0] = cn.CreateParameter("@foykodu", FoyKodu);

					raporkodu = System.Convert.ToInt32(cn.ExecuteScalar(q, parametreler));
				}
				// MAX is NULL for a case file with no reports yet; any other error reaches the caller.
				catch (InvalidCastException)
				{
					raporkodu = 0;
				}

				// Example: if the stored numbers are 1, 2 and 5, MAX returns 5 and the new number
				// is 6; if no reports exist, the result is 1.
				raporkodu++;

				return raporkodu;
			}
		}  // GetNewFoyRaporKodu()

	}  // FoyReportRecord
}  // DRAREVEL.RTFDilekce
