using System;

 namespace DranoLix.Classes.Session
 {
	public class EmployeePage: AuthenticatedPage
	{
		public EmployeePage()
		{
			// The base constructor runs first, so users who are not authenticated are already
			// redirected before this handler runs.
			this.Load += new EventHandler(Page_Load);
		}

		private void Page_Load(object sender, EventArgs e)
		{
			// Do we have a stored employee id
			if (current.AuthenticationInfo.AuthTicket["employeeId"] == null)
			{
				// "Fault" Back to Profile
				string id = (string)current.UserProfile["AccountInfo.employee_id"].Value;

				if (id == null)
				{
					// This page is for employees only
					SignInUser();
				}
				else
				{
					// The employee id is cached in the ticket, so the profile is read only when
					// the ticket has no employee id yet.
					current.AuthenticationInfo.AuthTicket["employeeId"] = id;
				}
			}
		}
	}
}
