/*
 * Base page for signed-in users. On Load it redirects unauthenticated visitors to sign in.
 * Otherwise it sets firstName from the authentication ticket, or reads it from the user profile
 * and stores it in the ticket for later requests.
 */
using System;
using System.Web;
using Microsoft.CommerceServer.Runtime;

 namespace DranoLix.Classes.Session
 {
	/// <summary>
	/// Summary description for AuthenticatedPage.
	/// </summary>
	public class AuthenticatedPage : DranoLix.Classes.Session.ProfiledPage
	{
		public AuthenticatedPage()
		{
			// The handler is attached in the constructor, so every derived page gets this check
			// without wiring it up itself.
			Load += new EventHandler(this.Page_Load);
		}

		private void Page_Load(object sender, EventArgs e)
		{
			// Is it possible we're not authenticated?
			if (!current.AuthenticationInfo.IsAuthenticated())
			{
				// Response.Redirect(string) ends the response, so firstName is never set on this
				// path.
				SignInUser();
			}
			// Do we have a stored first name?
			else if (current.AuthenticationInfo.AuthTicket["firstName"] != null)
			{
				firstName = current.AuthenticationInfo.AuthTicket["firstName"];
			}
			else
			{
				firstName = (string)current.UserProfile["GeneralInfo.first_name"].Value;
				// Caching the name in the ticket means later requests skip the profile read.
				current.AuthenticationInfo.AuthTicket["firstName"] = firstName;
			}
		}

		protected string firstName;

		/// <summary>
		/// Use this method to sign in a user
		/// </summary>
		protected void SignInUser()
		{
			// Remember the requested page so the user can return to it after signing in
			HttpCookie firstRequest = new HttpCookie("MSCSFirstRequest", Request.CurrentExecutionFilePath);
			// The cookie holds the path of the page the visitor asked for.
			Response.Cookies.Add(firstRequest);

			Response.Redirect(current.QueryStringBuilder.BuildUrl("Authentication/SignIn.aspx", true));
		}

	}
}
