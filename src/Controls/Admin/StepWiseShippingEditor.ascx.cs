namespace DranoLix.Controls.Admin
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	using Microsoft.CommerceServer.Runtime;

	/// <summary>
	///		Edits the step-wise shipping rates: steps of (order total up to, charge) in the ShippingRates table.
	/// </summary>
	public class StepWiseShippingEditor : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Repeater Steps;
		protected System.Web.UI.WebControls.Label ErrorMessage;
		protected System.Web.UI.WebControls.Button UpdateButton;
		protected System.Web.UI.WebControls.Button CancelButton;

		public delegate void EventHandler(object sender, StepWiseShippingEditorEventArgs e);
		public event EventHandler Canceled;
		public event EventHandler Updated;

		private SqlConnection Connect()
		{
			// The Biz Data Service connection string without its provider information
			string connection = (string) CommerceContext.Current.Resources["Biz Data Service"]["s_BizDataStoreConnectionString"];
			return new SqlConnection(connection.Substring(connection.IndexOf(";") + 1));
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			ErrorMessage.Visible = false;

			// Show the steps and one empty row for a new step
			if (!IsPostBack)
			{
				DataTable steps = new DataTable();
				new SqlDataAdapter("SELECT UpTo, Charge FROM ShippingRates ORDER BY UpTo", Connect()).Fill(steps);
				steps.Rows.Add(steps.NewRow());
				Steps.DataSource = steps;
				Steps.DataBind();
			}
		}

		private void UpdateButton_Click(object sender, System.EventArgs e)
		{
			List<double[]> rates = new List<double[]>();
			foreach (RepeaterItem item in Steps.Items)
			{
				string upTo = ((TextBox) item.FindControl("UpTo")).Text.Trim();
				string charge = ((TextBox) item.FindControl("Charge")).Text.Trim();
				double[] rate = new double[2];

				if (upTo.Length == 0 && charge.Length == 0)
					continue;
				if (!double.TryParse(upTo, out rate[0]) || !double.TryParse(charge, out rate[1]))
				{
					ErrorMessage.Visible = true;
					return;
				}
				rates.Add(rate);
			}

			using (SqlConnection connection = Connect())
			{
				connection.Open();
				new SqlCommand("DELETE FROM ShippingRates", connection).ExecuteNonQuery();
				foreach (double[] rate in rates)
				{
					SqlCommand insert = new SqlCommand("INSERT INTO ShippingRates (UpTo, Charge) VALUES (@UpTo, @Charge)", connection);
					insert.Parameters.AddWithValue("@UpTo", rate[0]);
					insert.Parameters.AddWithValue("@Charge", rate[1]);
					insert.ExecuteNonQuery();
				}
			}
			if (Updated != null)
				Updated(this, new StepWiseShippingEditorEventArgs());
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			if (Canceled != null)
				Canceled(this, new StepWiseShippingEditorEventArgs());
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
			this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
