namespace DranoLix.Authentication
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.CommerceServer.Runtime;

	/// <summary>
	/// Summary description for CheckCookie.
	/// </summary>
	public class CheckCookie : System.Web.UI.Page
	{
		CommerceContext current;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Initialize commerce context
			current = CommerceContext.Current;

			// Go back to default if we don't have a check query parameter
			if (Request.QueryString["checkType"] == null)
				Response.Redirect(current.QueryStringBuilder.BuildUrl("default.aspx", false));

			// Check the cookies
			switch (Request.QueryString["checkType"])
			{
				// C# has no implicit fall-through. "both" and "persisted" share the
				// persistent-cookie test, then jump to the session test with goto.
				case "both" :
                case "persisted" :
					if (!current.AuthenticationInfo.SupportsPersistentCookies)
						// No persistent cookies, so redirect to page about this
						Response.Redirect(current.QueryStringBuilder.BuildUrl("AuthFiles/noCookie.aspx", false));

					// Continue with the session check so that the next block works with
					// both codes, in sequence
					goto case "session";

				case "session" :
					if (current.AuthenticationInfo.SupportsSessionCookies)
						// Session cookies work, so return to calling page, else to the default page. This is left 
						// intentionally vague, because the calling page could vary on each
						// site.
						Response.Redirect(Request.Cookies["MSCSFirstRequest"] != null ? Request.Cookies["MSCSFirstRequest"].Value : current.QueryStringBuilder.BuildUrl("default.aspx", false));
					else
						// No session cookies, so go to noCookie page
						Response.Redirect(current.QueryStringBuilder.BuildUrl("AuthFiles/noCookie.aspx", false));

					// Never reached, since both branches redirect. The compiler still requires it,
					// because Redirect is not known to end the method.
					break;

				default :
					// Bogus value, so send to default page
					Response.Redirect(current.QueryStringBuilder.BuildUrl("default.aspx", false));

					break;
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
