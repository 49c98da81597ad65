using System;
using Microsoft.CommerceServer.Runtime;

 namespace DranoLix.Classes.Session
 {
	/// <summary>
	/// Base page that gives the commerce context of the request.
	/// </summary>
	public class ProfiledPage : System.Web.UI.Page
	{
		protected CommerceContext current = CommerceContext.Current;
	}
}
