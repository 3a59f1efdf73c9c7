using System;

namespace DRAREVEL.RTFDilekce
{
    /// <summary>
    /// Shared settings of the library: which database, its connection string, and the mode the editor
    /// opens in. ReportBuilder sets them; the records and the editor read them.
    /// </summary>
    public static class DatabaseFactory
    {
        private static VeritabaniTipleri _VeritabaniTipi = VeritabaniTipleri.MSAccess;
        private static string _ConnectionString;
        private static EditorCalismaSekilleri _CalismaSekli = EditorCalismaSekilleri.OnIzleme;

        public static VeritabaniTipleri VeritabaniTipi
        {
            get { return _VeritabaniTipi; }
            set { _VeritabaniTipi = value; }
        }

        public static string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        public static EditorCalismaSekilleri CalismaSekli
        {
            get { return _CalismaSekli; }
            set { _CalismaSekli = value; }
        }

        /// <summary>
        /// A new database access layer on ConnectionString; the caller disposes it.
        /// </summary>
        public static IDatabaseOperations CreateDalbase()
        {
            if (_VeritabaniTipi == VeritabaniTipleri.MSSQLServer)
            {
                return new SqlServerOperations(_ConnectionString);
            }
            return new AccessOperations(_ConnectionString);
        }
    }
}
