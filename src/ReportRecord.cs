using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;

namespace DRAREVEL.RTFDilekce
{
	/// <summary>
	/// One user template in tblrapor: its code, its name and its RTF text, which is stored as UTF-16
	/// bytes like the reports of a case file.
	/// </summary>
	public class ReportRecord
	{
		private int _RaporKodu;
		private string _RaporAdi = "";
		private string _RaporIcerigi = "";

		public int RaporKodu
		{
			get { return _RaporKodu; }
			set { _RaporKodu = value; }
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

		/// <summary>
		/// Every template's code and name, by code; the RTF text is not read here.
		/// </summary>
		public static List<ReportRecord> GetList()
		{
			List<ReportRecord> liste = new List<ReportRecord>();

			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			using (IDataReader dr = cn.GetReader("SELECT raporkodu, raporadi FROM tblrapor ORDER BY raporkodu", null))
			{
				while (dr.Read())
				{
					ReportRecord rr = new ReportRecord();
					rr.RaporKodu = dr.GetInt32(0);
					rr.RaporAdi = dr.GetString(1);
					liste.Add(rr);
				}
			}

			return liste;
		}

		/// <summary>
		/// The template with this code, or null when there is none.
		/// </summary>
		public static ReportRecord GetByRaporKodu(int RaporKodu)
		{
			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			using (IDataReader dr = cn.GetReader("SELECT raporkodu, raporadi, rapor FROM tblrapor WHERE raporkodu = @raporkodu", new IDataParameter[] { cn.CreateParameter("@raporkodu", RaporKodu) }))
			{
				if (!dr.Read())
				{
					return null;
				}
				ReportRecord rr = new ReportRecord();
				rr.RaporKodu = dr.GetInt32(0);
				rr.RaporAdi = dr.GetString(1);
				rr.RaporIcerigi = new UnicodeEncoding().GetString(((SafeDataReader)dr).GetBytes(2));
				return rr;
			}
		}

		/// <summary>
		/// Inserts the template with the next free code when it has none or its code is not in the
		/// table; otherwise updates its name and text.
		/// </summary>
		public void InsertElseUpdate()
		{
			string q;

			if (this.RaporKodu <= 0 || GetByRaporKodu(this.RaporKodu) == null)
			{
				this.RaporKodu = GetNewRaporKodu();
				q = "INSERT INTO tblrapor (raporadi, rapor, raporkodu) VALUES (@raporadi, @rapor, @raporkodu)";
			}
			else
			{
				q = "UPDATE tblrapor SET raporadi = @raporadi, rapor = @rapor WHERE raporkodu = @raporkodu";
			}

			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			{
				// The order matches both statements, since OLE DB binds by position.
				IDataParameter[] parametreler = new IDataParameter[3];
				parametreler[0] = cn.CreateParameter("@raporadi", this.RaporAdi);
				parametreler[1] = cn.CreateParameter("@rapor", "");
				if (DatabaseFactory.VeritabaniTipi == VeritabaniTipleri.MSAccess)
				{
					((OleDbParameter)parametreler[1]).OleDbType = OleDbType.LongVarBinary;
				}
				else
				{
					((System.Data.SqlClient.SqlParameter)parametreler[1]).SqlDbType = SqlDbType.Image;
				}
				parametreler[1].Value = new UnicodeEncoding().GetBytes(this.RaporIcerigi);
				parametreler[2] = cn.CreateParameter("@raporkodu", this.RaporKodu);

				cn.Execute(q, parametreler);
			}
		}

		/// <summary>
		/// The highest code plus one; 1 for an empty table.
		/// </summary>
		public static int GetNewRaporKodu()
		{
			using (IDatabaseOperations cn = DatabaseFactory.CreateDalbase())
			{
				object enBuyuk = cn.ExecuteScalar("SELECT MAX(raporkodu) FROM tblrapor", null);
				return (enBuyuk == null || enBuyuk == DBNull.Value ? 0 : Convert.ToInt32(enBuyuk)) + 1;
			}
		}
	}
}
