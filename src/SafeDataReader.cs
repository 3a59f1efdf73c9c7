/*
 * Wraps an IDataReader so that typed reads of a NULL column return a default (0, "", false,
 * DateTime.MinValue, Guid.Empty, an empty array, or null from GetValue) instead of throwing.
 * SqlServerOperations.GetReader returns every reader in this wrapper, and
 * ReportRecord.GetByRaporKodu casts back to it for GetBytes(int). Navigation, schema and disposal
 * calls are forwarded unchanged, so Read, Close and Dispose act on the wrapped reader.
 */
using System;
using System.Data;

namespace DRAREVEL.RTFDilekce
{
    /// <summary>
    /// Wraps the reader the database layer returns so that NULL columns read as empty values (0, "",
    /// false, an empty array) instead of throwing.
    /// </summary>
    public class SafeDataReader : IDataReader
    {
        /// <summary>
        /// This field is never null-checked, so a null reader throws NullReferenceException on
        /// first use.
        /// </summary>
        private IDataReader _Reader;

        public SafeDataReader(IDataReader Reader)
        {
            _Reader = Reader;
        }

        /// <summary>
        /// The numeric getters convert the boxed value with Convert instead of calling the inner
        /// typed getter, so a column of another type is accepted. A double 2.5 read by GetInt32
        /// gives 2 (round half to even), a string "12" gives 12, and an out-of-range value throws
        /// OverflowException. GetString uses ToString, so a double prints in the current culture.
        /// </summary>
        public string GetString(int i) { return _Reader.IsDBNull(i) ? "" : _Reader.GetValue(i).ToString(); }
        public int GetInt32(int i) { return _Reader.IsDBNull(i) ? 0 : Convert.ToInt32(_Reader.GetValue(i)); }
        public short GetInt16(int i) { return _Reader.IsDBNull(i) ? (short)0 : Convert.ToInt16(_Reader.GetValue(i)); }
        public long GetInt64(int i) { return _Reader.IsDBNull(i) ? 0 : Convert.ToInt64(_Reader.GetValue(i)); }
        public byte GetByte(int i) { return _Reader.IsDBNull(i) ? (byte)0 : Convert.ToByte(_Reader.GetValue(i)); }
        public bool GetBoolean(int i) { return !_Reader.IsDBNull(i) && Convert.ToBoolean(_Reader.GetValue(i)); }
        public double GetDouble(int i) { return _Reader.IsDBNull(i) ? 0 : Convert.ToDouble(_Reader.GetValue(i)); }
        public float GetFloat(int i) { return _Reader.IsDBNull(i) ? 0 : Convert.ToSingle(_Reader.GetValue(i)); }
        public decimal GetDecimal(int i) { return _Reader.IsDBNull(i) ? 0 : Convert.ToDecimal(_Reader.GetValue(i)); }
        /// <summary>
        /// These three call the inner typed getter, so only NULL is handled, and a column of
        /// another type still throws InvalidCastException.
        /// </summary>
        public DateTime GetDateTime(int i) { return _Reader.IsDBNull(i) ? DateTime.MinValue : _Reader.GetDateTime(i); }
        public char GetChar(int i) { return _Reader.IsDBNull(i) ? char.MinValue : _Reader.GetChar(i); }
        public Guid GetGuid(int i) { return _Reader.IsDBNull(i) ? Guid.Empty : _Reader.GetGuid(i); }
        /// <summary>
        /// NULL gives null here and through both indexers, not DBNull.Value, so a check against
        /// DBNull.Value never matches.
        /// </summary>
        public object GetValue(int i) { return _Reader.IsDBNull(i) ? null : _Reader.GetValue(i); }

        /// <summary>The column's bytes; a NULL column gives an empty array.</summary>
        public byte[] GetBytes(int i) { return _Reader.IsDBNull(i) ? new byte[0] : (byte[])_Reader.GetValue(i); }

        /// <summary>
        /// For NULL nothing is copied into buffer and 0 is returned.
        /// </summary>
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return _Reader.IsDBNull(i) ? 0 : _Reader.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return _Reader.IsDBNull(i) ? 0 : _Reader.GetChars(i, fieldoffset, buffer, bufferoffset, length); }

        public IDataReader GetData(int i) { return _Reader.GetData(i); }
        public string GetDataTypeName(int i) { return _Reader.GetDataTypeName(i); }
        public Type GetFieldType(int i) { return _Reader.GetFieldType(i); }
        public string GetName(int i) { return _Reader.GetName(i); }
        public int GetOrdinal(string name) { return _Reader.GetOrdinal(name); }
        /// <summary>
        /// GetValues forwards unchanged, so NULL columns arrive as DBNull.Value in the array.
        /// </summary>
        public int GetValues(object[] values) { return _Reader.GetValues(values); }
        /// <summary>
        /// IsDBNull is forwarded so callers can still tell NULL apart from a stored 0 or "".
        /// </summary>
        public bool IsDBNull(int i) { return _Reader.IsDBNull(i); }
        public int FieldCount { get { return _Reader.FieldCount; } }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(_Reader.GetOrdinal(name)); } }
        public int Depth { get { return _Reader.Depth; } }
        public bool IsClosed { get { return _Reader.IsClosed; } }
        public int RecordsAffected { get { return _Reader.RecordsAffected; } }
        public void Close() { _Reader.Close(); }
        public DataTable GetSchemaTable() { return _Reader.GetSchemaTable(); }
        public bool NextResult() { return _Reader.NextResult(); }
        public bool Read() { return _Reader.Read(); }
        /// <summary>
        /// Disposing the wrapper disposes the inner reader, which the using blocks in ReportRecord
        /// rely on.
        /// </summary>
        public void Dispose() { _Reader.Dispose(); }
    }
}
