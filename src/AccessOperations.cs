using System;
using System.Data;
using System.Data.OleDb;

namespace DRAREVEL.RTFDilekce
{
    public class AccessOperations : IDatabaseOperations, IDisposable
    {
        //CHECK FOR MULTIPLE DISPOSE CALLS
        private bool _Disposed;

        //CONNECTION STRING
        private string _ConnectionString;

        //CONNECTION OBJECT
        private static OleDbConnection _Conn ;
        /// <summary>
        /// How many instances, not yet disposed, use the static connection. The last of them to be
        /// disposed closes it, so no instance loses the connection while another still uses it.
        /// </summary>
        private static int _KullananSayisi ;

        //COMMAND OBJECT  
        private OleDbCommand _Cmd;

        public AccessOperations(string ConnectionString)
        {

            _ConnectionString = ConnectionString;

            //OPEN CONNECTION
            //eğer daha önceden açık Connection varsa yeniden açma 
            if (_Conn == null || _Conn.State != ConnectionState.Open)
            {
                _Conn =  new OleDbConnection(_ConnectionString);
                _Conn.Open();
            }
            _KullananSayisi++;
            //CREATE COMMAND OBJECT
            _Cmd = _Conn.CreateCommand();

            //DEFAULT _Cmd.CommandType 
            _Cmd.CommandType = CommandType.Text;

        }

        public IDataParameter CreateParameter(string Name, object value)
        {
            return new OleDbParameter(Name, value);
        }

        //good for SELECT operations
        public IDataReader GetReader(string SQL, IDataParameter[] Parameters)
        {
            _Cmd.CommandText = SQL;

            AddCommandParameters(Parameters);

            return new SafeDataReader(_Cmd.ExecuteReader());

        }

        //good for INSERT/UPDATE/DELETE operations
        public void Execute(string SQL, IDataParameter[] Parameters)
        {
            _Cmd.CommandText = SQL;

            AddCommandParameters(Parameters);

            _Cmd.ExecuteNonQuery();
        }

        //good for SQL Functions operations
        public object ExecuteScalar(string SQL, IDataParameter[] Parameters)
        {
            _Cmd.CommandText = SQL;

            AddCommandParameters(Parameters);

            return _Cmd.ExecuteScalar();
        }

        private void AddCommandParameters(IDataParameter[] Parameters)
        {
            // The command object is reused across calls, so parameters from the previous query
            // must be cleared or they would pile up.
            _Cmd.Parameters.Clear();

            //If Parameters are not null then add command parameters
            if (Parameters != null)
            {
                // OLE DB binds parameters by position to the ? placeholders, not by name, so the
                // array order must match the SQL.
                foreach (IDataParameter param in Parameters)
                {
                    _Cmd.Parameters.Add(param);
                }
            }
        }

        #region "IDisposable Support"

        ~AccessOperations()
        {
            // From the finalizer the connection and command are not touched.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            //CHECK FOR MULTIPLE DISPOSE CALLS
            if (!_Disposed)
            {
                //CHECK IF DISPOSING IS TRUE...
                if (disposing)
                {
                    //DISPOSE _Conn OBJECT

                    //bağlantıyı kullanan başka bir nesne kalmadıysa bu script içinde 
                    //dispose edilir
                    _KullananSayisi--;
                    if (_KullananSayisi == 0  && _Conn != null)
                    {
                        _Conn.Dispose();
                    }

                    //DISPOSE _Cmd OBJECT
                    if (_Cmd != null)
                    {
                        _Cmd.Dispose();
                    }


                }

                _Disposed = true;
            }
        }

        #endregion
    }
}
