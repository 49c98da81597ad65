namespace DranoLix.Buy
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DranoLix.Classes.Session;

	/// <summary>
	/// Summary description for Billing.
	/// </summary>
	public class Billing : ProfiledPage
	{
		protected System.Web.UI.WebControls.Button NextButton;
		protected DranoLix.Controls.Forms.Buy.Address Address1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Populates the Address1 drop down list
			if (!IsPostBack)
			{
				// Get the basket from the profile service and obtain the billing address
				Microsoft.CommerceServer.Runtime.Orders.Basket basket = 
					current.OrderSystem.GetBasket(new Guid(current.UserID));

				// Check to see if a billing address exists
				string billingKey = basket.OrderForms[0].BillingAddress;

				// If a billing address does not exist, create one.
				if (billingKey == null)
				{				
					billingKey = Guid.NewGuid().ToString();
					basket.OrderForms[0].BillingAddress = billingKey;
					basket.Save();
				}
					
				// Set the address id for the address control using this profile id
				Address1.AddressId = billingKey;
				Address1.DataBind();
			}
		}

		/// <summary>
		/// PreRender comes after postback event handling, so the address control's submit work is
		/// done before leaving. Every postback leaves for Payment.
		/// </summary>
		private void Page_PreRender(object sender, System.EventArgs e)
		{
			// If the user has clicked the submit button, go to the Payment page.
			if (IsPostBack)
			{
				Response.Redirect(current.QueryStringBuilder.BuildUrl("Buy/Payment.aspx", true));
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
			this.PreRender += new System.EventHandler(this.Page_PreRender);
		}
		#endregion
	}
}
