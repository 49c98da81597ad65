namespace DranoLix.Administration.CSR
{
	using System;

	using DranoLix.Classes.Session;


	/// <summary>
	///		Summary description for _default.
	/// </summary>
	public class _default : EmployeePage
	{
		protected System.Web.UI.WebControls.TextBox customerEmailAddress;
		protected System.Web.UI.WebControls.Button findCustomer;
		protected System.Web.UI.WebControls.TextBox customerOrderNumber;
		protected System.Web.UI.WebControls.Label errorMessages;
		protected System.Web.UI.WebControls.Button findOrder;


		/// <summary>
		/// Empty on purpose. EmployeePage's Load handlers, added in the constructors, run first and
		/// send users without an employee id to the sign-in page.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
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
