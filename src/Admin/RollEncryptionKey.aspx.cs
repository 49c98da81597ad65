/*
 * Shows the archived keys from the EncryptionKeys table in a grid, and on a button click archives
 * the current authentication encryption key with a timestamp and writes a newly generated key into
 * the global configuration. Page_Load fills the shared keyData DataSet on every request. The click
 * handler runs after Load, so it adds its row to that freshly filled table, and the adapter's
 * INSERT command then saves only that added row.
 */
namespace DranoLix.Admin
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for RollEncryptionKey.
	/// </summary>
	public class RollEncryptionKey : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button rollKey;
		protected System.Web.UI.WebControls.Label rollText;
		protected System.Data.SqlClient.SqlDataAdapter sqlDataAdapter1;
		protected System.Data.SqlClient.SqlConnection sqlConnection1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		protected System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		protected System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		protected System.Data.SqlClient.SqlCommand sqlDeleteCommand1;

		/// <summary>
		/// Captured when the page object is built and shared by both handlers for configuration
		/// resources and authentication.
		/// </summary>
		Microsoft.CommerceServer.Runtime.CommerceContext current = 
            Microsoft.CommerceServer.Runtime.CommerceContext.Current;

		/// <summary>
		/// Rows loaded by Fill are Unchanged, so a later Update sends only rows added during the
		/// same request.
		/// </summary>
		DataSet keyData = new DataSet();


		/// <summary>
		/// Replaces the designer connection string with the configured one after dropping
		/// everything up to the first semicolon. For example, "Provider=SQLOLEDB;Data Source=x"
		/// becomes "Data Source=x", and a string with no semicolon is kept whole because IndexOf
		/// returns -1 and Substring(0) is used. This runs on postbacks too, so the grid is refilled
		/// and rebound on every request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Retrieve the Data Warehouse connection string to get the EncryptionKeys table. 
			string Connection = 
				(string) current.Resources["Biz Data Service"]["s_BizDataStoreConnectionString"];

			// Remove the provider information and open the database.
			sqlConnection1.ConnectionString = 
				Connection.Substring(Connection.IndexOf(";")+1);

			// Fill the DataSet using the SqlClient DataAdapter.
			sqlDataAdapter1.Fill(keyData,"keyData");

			// Set the data source of the WebForm datagrid to the DataSet.
			this.DataGrid1.DataSource=keyData;
			this.DataGrid1.DataBind();

			// Display instructions if the user hasn't accessed them already.
			if (!IsPostBack)
			{
				// On postbacks the label keeps the text carried in view state, and the click
				// handler sets its own message after Load.
				rollText.Text = "This page will roll the encryption key. " + 
					"Import all web log files into the Data Warehouse before rolling the key.";
			}  
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent creates the SqlClient objects and attaches Page_Load, so it must run
		/// before the Load stage uses them.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sqlDataAdapter1 = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.sqlInsertCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
			this.rollKey.Click += new System.EventHandler(this.rollKey_Click);
			// 
			// sqlDataAdapter1
			// 
			this.sqlDataAdapter1.DeleteCommand = this.sqlDeleteCommand1;
			this.sqlDataAdapter1.InsertCommand = this.sqlInsertCommand1;
			this.sqlDataAdapter1.SelectCommand = this.sqlSelectCommand1;
			this.sqlDataAdapter1.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																									   new System.Data.Common.DataTableMapping("Table", "EncryptionKeys", new System.Data.Common.DataColumnMapping[] {
																																																						 new System.Data.Common.DataColumnMapping("EncryptionKey", "EncryptionKey"),
																																																						 new System.Data.Common.DataColumnMapping("ArchiveDate", "ArchiveDate")})});
			this.sqlDataAdapter1.UpdateCommand = this.sqlUpdateCommand1;
			// 
			// sqlDeleteCommand1
			// 
			this.sqlDeleteCommand1.CommandText = @"DELETE FROM EncryptionKeys WHERE (EncryptionKey = @Original_EncryptionKey) AND (ArchiveDate = @Original_ArchiveDate)";
			this.sqlDeleteCommand1.Connection = this.sqlConnection1;
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_EncryptionKey", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "EncryptionKey", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_ArchiveDate", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ArchiveDate", System.Data.DataRowVersion.Original, null));
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = "data source=sqlhost.example;initial catalog=DranoLix_commerce;integrated security=SSPI;p" +
				"ersist security info=False;workstation id=sqlhost.example;packet size=4096";
			// 
			// sqlInsertCommand1
			// 
			this.sqlInsertCommand1.CommandText = "INSERT INTO EncryptionKeys(EncryptionKey, ArchiveDate) VALUES (@EncryptionKey, @Arc" +
				"hiveDate); SELECT EncryptionKey, ArchiveDate FROM EncryptionKeys WHERE (Encrypti" +
				"onKey = @EncryptionKey)";
			this.sqlInsertCommand1.Connection = this.sqlConnection1;
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EncryptionKey", System.Data.SqlDbType.VarChar, 50, "EncryptionKey"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ArchiveDate", System.Data.SqlDbType.DateTime, 8, "ArchiveDate"));
			// 
			// sqlSelectCommand1
			// 
			this.sqlSelectCommand1.CommandText = "SELECT EncryptionKey, ArchiveDate FROM EncryptionKeys";
			this.sqlSelectCommand1.Connection = this.sqlConnection1;
			// 
			// sqlUpdateCommand1
			// 
			this.sqlUpdateCommand1.CommandText = @"UPDATE EncryptionKeys SET EncryptionKey = @EncryptionKey, ArchiveDate = @ArchiveDate WHERE (EncryptionKey = @Original_EncryptionKey) AND (ArchiveDate = @Original_ArchiveDate); SELECT EncryptionKey, ArchiveDate FROM EncryptionKeys WHERE (EncryptionKey = @EncryptionKey)";
			this.sqlUpdateCommand1.Connection = this.sqlConnection1;
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@EncryptionKey", System.Data.SqlDbType.VarChar, 50, "EncryptionKey"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ArchiveDate", System.Data.SqlDbType.DateTime, 8, "ArchiveDate"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_EncryptionKey", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "EncryptionKey", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_ArchiveDate", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ArchiveDate", System.Data.DataRowVersion.Original, null));
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Archives the old key first and then saves the new one, so the table lists every key that
		/// was replaced together with when it was replaced.
		/// </summary>
		private void rollKey_Click(object sender, System.EventArgs e)
		{

			// Get the current encryption key as a string.
			string OldKey = 
				current.Resources["Site CS Authentication"]
				["s_AuthManager_EncryptionKey"].ToString();

			// Retrieve a new machine generated key that will be used going forward.
			string NewKey = current.AuthenticationInfo.GenerateEncryptionKey();

			// Create a new DataRow in the Keys DataSet and Add it to the Rows collection.
			DataRow newKeyData = 
				keyData.Tables["keyData"].NewRow();
			
			// The outgoing key is archived, not the new one, stamped with the server's local time.
			newKeyData["EncryptionKey"] = OldKey;
			newKeyData["ArchiveDate"] = DateTime.Now;
			keyData.Tables["keyData"].Rows.Add(newKeyData);

			// If the insert succeeds but a later step throws, the archived row stays in the table
			// and the configured key is not changed.
			try
			{
				// The Update method calls the INSERT statement to add the old key and date to the table.
				sqlDataAdapter1.Update(keyData,"keyData");

				// Use the global configuration to make changes to the database.
				Microsoft.CommerceServer.Interop.Configuration.GlobalConfig globalConfig = 
					new Microsoft.CommerceServer.Interop.Configuration.GlobalConfigClass();

				// Registering the COM configuration object lets the context dispose of it at the
				// end of the request.
				Microsoft.CommerceServer.Runtime.CommerceContext.Current.RegisterDisposable(globalConfig);

				globalConfig.Initialize(null);

				// Get the resource file.
				ADODB.Recordset myRecordset = 
					(ADODB.Recordset) globalConfig.Fields["CS Authentication(AuthSession)"].Value;

				// Update the resource file with the new key and save it.
				myRecordset.Fields["s_AuthManager_EncryptionKey"].Value = NewKey;
				// Saves the changed recordset back to the global configuration; as the message
				// says, the site only uses the new key after an IIS restart.
				globalConfig.SaveConfig();

				// Inform user of success and prompt user to restart IIS.
				rollText.Text = "The encryption key has been sucessfully rolled. Restart IIS for changes to take effect.";
				// The button is disabled after both success and failure, so the rendered page
				// cannot trigger a second roll.
				rollKey.Enabled = false;
			
				// Rebind the datagrid to reflect the change in the keys.
				DataGrid1.DataBind();
			}
			catch (Exception ex)
			{
				rollText.Text = "The encryption key was not rolled: " + ex.Message;
				rollText.Font.Bold = true;
				rollKey.Enabled = false;
			}
		
		}

	}
}
