// Stand-in for the commerce runtime's global configuration (a COM object): every resource's properties,
// from the site's SQLite database, as a recordset a resource.
namespace Microsoft.CommerceServer.Interop.Configuration
{
	using System.Data;
	using Mono.Data.Sqlite;
	using Microsoft.CommerceServer.Runtime;

	/// <summary>
	/// In this stub the connection argument is ignored and the resources always come from the
	/// site's SQLite store, whereas the real Initialize reads from the connection it is given.
	/// </summary>
	public interface GlobalConfig
	{
		void Initialize(object connection);
		ADODB.Fields Fields { get; }
		void SaveConfig();
	}

	public class GlobalConfigClass : GlobalConfig
	{
		ADODB.Recordset resources = new ADODB.Recordset();

		public void Initialize(object connection)
		{
			DataRow row = resources.Table.Rows.Add();
			using (SqliteConnection store = CommerceContext.Open())
			using (SqliteDataReader reader = new SqliteCommand("SELECT resource, property, value FROM Resources", store).ExecuteReader())
				while (reader.Read())
				{
					if (!resources.Table.Columns.Contains(reader.GetString(0)))
					{
						resources.Table.Columns.Add(reader.GetString(0), typeof(ADODB.Recordset));
						row[reader.GetString(0)] = new ADODB.Recordset();
					}
					DataTable properties = ((ADODB.Recordset) row[reader.GetString(0)]).Table;
					properties.Columns.Add(reader.GetString(1));
					if (properties.Rows.Count == 0)
						properties.Rows.Add();
					properties.Rows[0][reader.GetString(1)] = reader.GetValue(2);
					properties.AcceptChanges();
				}
		}

		public ADODB.Fields Fields
		{
			get { return resources.Fields; }
		}

		/// <summary>
		/// Writes the changed properties back.
		/// </summary>
		public void SaveConfig()
		{
			using (SqliteConnection store = CommerceContext.Open())
				foreach (DataColumn resource in resources.Table.Columns)
				{
					DataRow properties = ((ADODB.Recordset) resources.Table.Rows[0][resource]).Table.Rows[0];
					foreach (DataColumn property in properties.Table.Columns)
						if (!properties[property, DataRowVersion.Original].Equals(properties[property]))
							CommerceContext.Command(store, "UPDATE Resources SET value = @p0 WHERE resource = @p1 AND property = @p2",
								properties[property], resource.ColumnName, property.ColumnName).ExecuteNonQuery();
					properties.AcceptChanges();
				}
		}
	}
}
