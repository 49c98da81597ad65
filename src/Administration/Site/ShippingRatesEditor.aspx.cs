namespace DranoLix.Administration.Site
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for ShippingRatesEditor.
	/// </summary>
	public class ShippingRatesEditor : System.Web.UI.Page
	{
		protected DranoLix.Controls.Admin.StepWiseShippingEditor StepWiseShippingEditor1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Event subscriptions do not survive between requests, so both handlers must be
			// attached again on every Load, postbacks included.
			StepWiseShippingEditor1.Canceled += new DranoLix.Controls.Admin.StepWiseShippingEditor.EventHandler(this.Canceled);
			StepWiseShippingEditor1.Updated += new DranoLix.Controls.Admin.StepWiseShippingEditor.EventHandler(this.Updated);
		}

		private void Canceled(object sender, DranoLix.Controls.Admin.StepWiseShippingEditorEventArgs e)
		{
			Response.Redirect("ShippingRates.aspx");
		}

		/// <summary>
		/// Saving and cancelling both lead back to the rates list. Nothing from the event arguments
		/// is used.
		/// </summary>
		private void Updated(object sender, DranoLix.Controls.Admin.StepWiseShippingEditorEventArgs e)
		{
			Response.Redirect("ShippingRates.aspx");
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
