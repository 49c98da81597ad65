namespace DranoLix.Controls.Forms.Buy
{
	using System;
	using System.Web.UI;
	using Microsoft.CommerceServer.Runtime;
	using Microsoft.CommerceServer.Runtime.Profiles;

	/// <summary>
	///		The form of the Address profile that AddressId names.
	/// </summary>
	public class Address : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox FirstName;
		protected System.Web.UI.WebControls.TextBox LastName;
		protected System.Web.UI.WebControls.TextBox AddressLine;
		protected System.Web.UI.WebControls.TextBox City;
		protected System.Web.UI.WebControls.TextBox Region;
		protected System.Web.UI.WebControls.TextBox PostalCode;
		protected System.Web.UI.WebControls.DropDownList Country;

		static string[] properties = { "GeneralInfo.first_name", "GeneralInfo.last_name", "GeneralInfo.address_line1",
			"GeneralInfo.city", "GeneralInfo.region_code", "GeneralInfo.postal_code", "GeneralInfo.country_code" };

		/// <summary>
		///		The id of the Address profile, kept across the postback.
		/// </summary>
		public string AddressId
		{
			get { return (string) ViewState["AddressId"]; }
			set { ViewState["AddressId"] = value; }
		}

		private ITextControl[] Fields
		{
			get { return new ITextControl[] { FirstName, LastName, AddressLine, City, Region, PostalCode, Country }; }
		}

		private Profile Find()
		{
			return CommerceContext.Current.ProfileSystem.GetProfile("GeneralInfo.address_id", AddressId, "Address");
		}

		/// <summary>
		///		Fills the fields from the profile; they stay empty while it doesn't exist.
		/// </summary>
		public override void DataBind()
		{
			Profile address = Find();
			if (address != null)
				for (int i = 0; i < properties.Length; i++)
					Fields[i].Text = (string) address[properties[i]].Value;
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Write the posted fields into the profile, creating it when missing
			if (IsPostBack)
			{
				Profile address = Find() ?? CommerceContext.Current.ProfileSystem.CreateProfile(AddressId, "Address");
				for (int i = 0; i < properties.Length; i++)
					address[properties[i]].Value = Fields[i].Text;
				address.Update();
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
