// Stands in for the Windows-only Jet OLE DB provider: a parameter is bound by its position alone,
// so only its value is kept.
namespace System.Data.OleDb
{
    public class OleDbParameter
    {
        public object Value { get; }

        public OleDbParameter(string name, object value)
        {
            Value = value;
        }
    }
}
