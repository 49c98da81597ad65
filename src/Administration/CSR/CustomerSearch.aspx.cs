/*
 * Lets an operator search user profiles by first name, with optional last name, email, phone and
 * postal code, and shows the matches in a repeater. On postback it builds a query against the
 * profile system's OLE DB provider, runs it through an ADODB command with positional parameters,
 * copies the returned recordset into a DataTable with an OleDbDataAdapter, and binds that table.
 */
namespace DranoLix.Administration.CSR
{
        using System;
        using System.ComponentModel;
        using System.Data;
        using System.Web;
        using System.Web.UI.WebControls;
        using System.Web.UI.HtmlControls;
        using Microsoft.CommerceServer.Runtime;

        using DranoLix.Classes.Session;

	/// <summary>
	///		Summary description for CustomerSearch.
	/// </summary>
	public class CustomerSearch : ProfiledPage
	{
		protected System.Web.UI.WebControls.TextBox firstName;
		protected System.Web.UI.WebControls.TextBox lastName;
		protected System.Web.UI.WebControls.TextBox emailAddress;
		protected System.Web.UI.WebControls.TextBox phoneNumber;
		protected System.Web.UI.WebControls.TextBox zipCode;
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.Button Search;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The first GET only renders the empty form and runs no query.
			if (IsPostBack == true)
			{
				CommerceContext commerceContext = CommerceContext.Current;

				ADODB.Connection conn;
				
				conn = commerceContext.ProfileSystem.CommerceOleDbProvider;
				
				// The first-name filter is always applied, and an empty box yields LIKE '%'.
				// Single quotes are doubled so that O'Neil becomes O''Neil inside the literal.
				string SQLString = "SELECT GeneralInfo.first_name, GeneralInfo.last_name, GeneralInfo.logon_name, GeneralInfo.tel_number FROM " +
				"UserObject WHERE GeneralInfo.first_name LIKE '" + firstName.Text.Replace("'", "''") + "%'";

				// Narrow the search by each other field that is filled in; a postal code matches any address in the address book.
				string[] conditions = { "GeneralInfo.last_name LIKE ?", "GeneralInfo.email_address LIKE ?", "GeneralInfo.tel_number LIKE ?",
					"EXISTS (SELECT * FROM Address WHERE GeneralInfo.postal_code LIKE ? AND ';' || GeneralInfo.address_list || ';' LIKE '%;' || GeneralInfo.address_id || ';%')" };
				// The order here must match the conditions array, because index i pairs each box
				// with its clause.
				TextBox[] fields = { lastName, emailAddress, phoneNumber, zipCode };
				System.Collections.ArrayList values = new System.Collections.ArrayList();
				for (int i = 0; i < fields.Length; i++)
					if (fields[i].Text.Length > 0)
					{
						// Clauses and values are appended together so the ? placeholders and
						// values stay in the same order. For example, last name "Sm" and postal
						// code "98" give two placeholders with values "Sm%" and "98%", which are
						// prefix matches.
						SQLString += " AND " + conditions[i];
						values.Add(fields[i].Text + "%");
					}
				
				ADODB.Command cmd = new ADODB.Command();
				cmd.ActiveConnection = conn;
				cmd.CommandText = SQLString;
				
				// The collected values are passed as the Execute parameters array and bind to the
				// ? placeholders in order.
				object commandParameter = values.ToArray();
				ADODB.Recordset customers = cmd.Execute(out commandParameter, ref commandParameter, 0);

				// Create Adapter to fill DataTable from Recordset
#pragma warning disable 0436
				System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter();
				DataTable table = new DataTable();
				// Fill copies the ADODB recordset rows into the table so the repeater can bind to
				// a plain DataTable.
				adapter.Fill(table, customers);
#pragma warning restore 0436

				// Bind the table to the repeater
				Repeater1.DataSource = table;
				Repeater1.DataBind(); 
			}
		}

		#region Web Form Designer generated code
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
