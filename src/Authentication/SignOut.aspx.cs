namespace DranoLix.Authentication
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.CommerceServer.Runtime; 

	/// <summary>
	/// Summary description for SignOut.
	/// </summary>
	public class SignOut : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Sometimes the user signs out and there was no sign
			// in. It's important to catch that situation, because
			// you'll get an error if you try to sign someone out
			// who wasn't signed in first.
			CommerceContext current;
			// This page derives from Page, not ProfiledPage, so it fetches the commerce context
			// itself.
			current = CommerceContext.Current;

			// Only authenticated users are signed out. Anyone else simply gets the page.
			if (current.AuthenticationInfo.IsAuthenticated())
			{
				// Clear the auth ticket cookie and end the profile security context
				current.AuthenticationInfo.AuthTicket.SignOut();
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
