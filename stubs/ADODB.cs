// Stand-in for ADO (ADODB), a COM library that these machines lack: a command runs profile SQL on the
// SQLite profile store and hands back its rows as a recordset.
namespace ADODB
{
	using System.Data;
	using System.Text.RegularExpressions;
	using Mono.Data.Sqlite;

	public class Connection
	{
		public string ConnectionString;
	}

	public class Command
	{
		public Connection ActiveConnection;
		public string CommandText;

		/// <summary>
		/// Runs the SQL with the values of its ? parameters, quoting the profile properties (Group.property) outside string literals.
		/// </summary>
		public Recordset Execute(out object RecordsAffected, ref object Parameters, int Options)
		{
			Recordset recordset = new Recordset();
			string sql = Regex.Replace(CommandText, @"'(?:[^']|'')*'|[A-Za-z_]\w*\.[A-Za-z_]\w*",
				match => match.Value[0] == '\'' ? match.Value : "\"" + match.Value + "\"");
			using (SqliteConnection connection = new SqliteConnection(ActiveConnection.ConnectionString))
			{
				SqliteDataAdapter adapter = new SqliteDataAdapter(sql, connection);
				foreach (object value in Parameters as object[] ?? new object[0])
					adapter.SelectCommand.Parameters.Add(new SqliteParameter { Value = value });
				RecordsAffected = adapter.Fill(recordset.Table);
			}
			return recordset;
		}
	}

	/// <summary>
	/// Rows, of which the first is the current record.
	/// </summary>
	public class Recordset
	{
		internal DataTable Table = new DataTable();

		public Fields Fields
		{
			get { return new Fields(Table.Rows[0]); }
		}
	}

	public class Fields
	{
		DataRow row;

		internal Fields(DataRow row)
		{
			this.row = row;
		}

		public Field this[string name]
		{
			get { return new Field(row, name); }
		}
	}

	public class Field
	{
		DataRow row;
		string name;

		internal Field(DataRow row, string name)
		{
			this.row = row;
			this.name = name;
		}

		public object Value
		{
			get { return row[name]; }
			set { row[name] = value; }
		}
	}
}
