namespace DranoLix.Authentication
{
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DranoLix.Classes.Session;

	/// <summary>
	/// Summary description for SignIn.
	/// </summary>
	public class SignIn : ProfiledPage
	{
		protected System.Web.UI.WebControls.Label DefaultError;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Message that displays on sign in failure
			DefaultError.Visible = false;
		}

		/// <summary>
		/// Handles commands bubbled up from child controls. Returning true stops the event from
		/// bubbling further up the page.
		/// </summary>
		protected override bool OnBubbleEvent(object sender, EventArgs e)
		{
			bool HandledEvent = false;

			if ( e is CommandEventArgs )
			{
				CommandEventArgs ce = (CommandEventArgs) e;

				switch (ce.CommandName)
				{
					case "Cancel" :
						// User clicked cancel, redirect to default page
						Response.Redirect(current.QueryStringBuilder.BuildUrl("default.aspx", false));
						HandledEvent = true;

						break;

					case "Success" :
						// Send back to original requested page if exists
						if (Request.Cookies["MSCSFirstrequest"] != null)
							Response.Redirect(Request.Cookies["MSCSFirstRequest"].Value, true);
						else
							// Send back to default page
							Response.Redirect(current.QueryStringBuilder.BuildUrl("default.aspx", false));

						HandledEvent = true;

						break;

					// Both failures show the same message, so the page never says which of the two
					// was wrong.
					case "BadPassword" :
					case "BadLogonName" :
						// User clicked submit, but there's something wrong
						DefaultError.Visible = true;
						HandledEvent = true;

						break;

					default :
						break;
				}
			}

			// Unrecognised commands and non-command events return false and keep bubbling.
			return HandledEvent;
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
