// Stand-in for System.Data.OleDb.OleDbDataAdapter.Fill(DataTable, object), which Mono does not implement:
// it fills the table from a recordset of the ADO stand-in. Compiled into the site, where it wins over System.Data's.
namespace System.Data.OleDb
{
	public class OleDbDataAdapter
	{
		/// <summary>
		/// Fills the table from the recordset and gives the number of rows.
		/// </summary>
		public int Fill(DataTable dataTable, object ADODBRecordSet)
		{
			DataTable rows = ((ADODB.Recordset) ADODBRecordSet).Table;
			dataTable.Merge(rows);
			return rows.Rows.Count;
		}
	}
}
