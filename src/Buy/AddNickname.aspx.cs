namespace DranoLix.Buy
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DranoLix.Classes.Session;

	/// <summary>
	/// Summary description for AddNickname.
	/// </summary>
	public class AddNickname : ProfiledPage
	{
		protected System.Web.UI.WebControls.TextBox Nickname;
		protected System.Web.UI.WebControls.Button AddButton;
		protected System.Web.UI.WebControls.Label ErrorMessage;

		protected Microsoft.CommerceServer.Runtime.Orders.Basket basket;

		private void Page_Load(object sender, System.EventArgs e)
		{
			ErrorMessage.Visible = false;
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
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

				
		private void AddButton_Click(object sender, System.EventArgs e)
		{
			Classes.Profiles.AddressBook MyAddressBook = new Classes.Profiles.AddressBook();

			// Test to see if the input value is duplicated
			if (MyAddressBook.Nicknames.ContainsValue(Nickname.Text) == true)
			{
				ErrorMessage.Visible = true;
			}
			else
			{ 
				// Create a GUID for the Profile ID
				Guid newGuid = Guid.NewGuid();

				// Create a new address profile using the GUID for the profile ID.
				Microsoft.CommerceServer.Runtime.Profiles.Profile MyAddress =
					current.ProfileSystem.CreateProfile(newGuid.ToString(), "Address");

				// Set the nickname
				MyAddress["GeneralInfo.address_name"].Value = Nickname.Text;

				// Add the nickname to the address book
				MyAddressBook.Add(MyAddress);

				// Get the line item index of the item for shipping address selection
				int LineItemID = Convert.ToInt32(Request.QueryString["lineItemIndex"]);

				// Obtain a reference to the shopper's basket.
				Microsoft.CommerceServer.Runtime.Orders.Basket basket = 
					current.OrderSystem.GetBasket(new Guid(current.UserID));

				// Get the line item in question, and set the shipping address.
				basket.OrderForms[0].LineItems[LineItemID].ShippingAddress = newGuid.ToString();

				// Save the basket and return to the Shopping Basket.
				basket.Save();
				// Redirect runs only after the basket has been saved.
				Response.Redirect(current.QueryStringBuilder.BuildUrl("Buy/ShoppingBasket.aspx", false));
			}
		}

	}
}
