using DevExpress.XtraRichEdit.API.Native;

namespace DRAREVEL.RTFDilekce
{
    public static class Helpers
    {
        /// <summary>
        /// Document units are 1/300 inch and an inch is 25.4 mm, so 25.4 mm gives 300.
        /// </summary>
        public static float MilliMetersToDocumentsF(float MilliMeters)
        {
            return MilliMeters * 300f / 25.4f;
        }

        /// <summary>
        /// The field that holds the position strictly inside it, or null. The places just before and
        /// just after a field are outside it.
        /// </summary>
        public static Field GetFieldAtPosition(Document MyDocument, DocumentPosition Position)
        {
            foreach (Field _Field in MyDocument.Fields)
            {
                if (_Field.Range.Start.ToInt() < Position.ToInt() && Position.ToInt() < _Field.Range.End.ToInt())
                {
                    return _Field;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// One parameter a template can ask for: Name is the DOCVARIABLE name, Code the number the host
    /// fills it by, Caption what the user sees.
    /// </summary>
    public class ReportParameter
    {
        private string _Caption;
        private int _Code;
        private string _Name;

        public ReportParameter(string Name)
            : this(Name, 0, Name)
        {
        }

        public ReportParameter(string Caption, int Code, string Name)
        {
            _Caption = Caption;
            _Code = Code;
            _Name = Name;
        }

        public string Caption { get { return _Caption; } }

        public int Code { get { return _Code; } }

        public string Name { get { return _Name; } }
    }
}
