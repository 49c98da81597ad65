namespace DranoLix.Controls.Forms
{
	using System;
	using System.Web.UI.WebControls;
	using Microsoft.CommerceServer.Runtime;
	using Microsoft.CommerceServer.Runtime.Profiles;

	/// <summary>
	///		The sign-in form: bubbles Success, BadLogonName or BadPassword up to its page.
	/// </summary>
	public class SignIn : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox LogonName;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.Button Submit;

		private void Submit_Click(object sender, System.EventArgs e)
		{
			CommerceContext current = CommerceContext.Current;
			Profile user = current.ProfileSystem.GetProfile("GeneralInfo.logon_name", LogonName.Text, "UserObject");
			string result = "Success";

			if (user == null)
				result = "BadLogonName";
			else if ((string) user["GeneralInfo.user_security_password"].Value != Password.Text)
				result = "BadPassword";
			else
				// Issue the auth ticket for the user's id
				current.AuthenticationInfo.SetAuthTicket((string) user["GeneralInfo.user_id"].Value);

			RaiseBubbleEvent(this, new CommandEventArgs(result, null));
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
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
		}
		#endregion
	}
}
