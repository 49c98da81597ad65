// Stand-in for the commerce runtime (Microsoft.CommerceServer.Runtime, .Profiles and .Orders): only the
// members that the site calls, storing resources, profiles and baskets in one SQLite database (the
// appSetting "CommerceDatabase", under the site's root). Sign-in is a plain cookie, not a sign-in service.
namespace Microsoft.CommerceServer.Runtime
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Security.Cryptography;
	using System.Web;
	using Mono.Data.Sqlite;
	using Microsoft.CommerceServer.Runtime.Orders;
	using Microsoft.CommerceServer.Runtime.Profiles;

	/// <summary>
	/// The commerce context of one request.
	/// </summary>
	public class CommerceContext
	{
		public AuthenticationInfo AuthenticationInfo = new AuthenticationInfo();
		public QueryStringBuilder QueryStringBuilder = new QueryStringBuilder();
		public ProfileContext ProfileSystem = new ProfileContext();
		public OrderContext OrderSystem = new OrderContext();
		public CommerceResourceCollection Resources = new CommerceResourceCollection();

		public static CommerceContext Current
		{
			get
			{
				if (HttpContext.Current.Items["CommerceContext"] == null)
					HttpContext.Current.Items["CommerceContext"] = new CommerceContext();
				return (CommerceContext) HttpContext.Current.Items["CommerceContext"];
			}
		}

		/// <summary>
		/// The signed-in user's id, else an anonymous id kept in a cookie.
		/// </summary>
		public string UserID
		{
			get
			{
				if (AuthenticationInfo.IsAuthenticated())
					return AuthenticationInfo.AuthTicket["userId"];

				HttpCookie anonymous = HttpContext.Current.Request.Cookies["MSCSProfile"];
				if (anonymous == null)
				{
					anonymous = new HttpCookie("MSCSProfile", Guid.NewGuid().ToString());
					HttpContext.Current.Response.Cookies.Add(anonymous);
				}
				return anonymous.Value;
			}
		}

		/// <summary>
		/// The signed-in user's profile, else null.
		/// </summary>
		public Profile UserProfile
		{
			get { return AuthenticationInfo.IsAuthenticated() ? ProfileSystem.GetProfile("GeneralInfo.user_id", UserID, "UserObject") : null; }
		}

		/// <summary>
		/// The stand-in's objects hold no open handles, so there is nothing to dispose.
		/// </summary>
		public void RegisterDisposable(object disposable)
		{
		}

		internal static string ConnectionString
		{
			get { return "Data Source=" + HttpRuntime.AppDomainAppPath + ConfigurationManager.AppSettings["CommerceDatabase"]; }
		}

		internal static SqliteConnection Open()
		{
			SqliteConnection connection = new SqliteConnection(ConnectionString);
			connection.Open();
			return connection;
		}

		/// <summary>
		/// A command whose values are the parameters @p0, @p1, ...
		/// </summary>
		internal static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
		{
			SqliteCommand command = new SqliteCommand(sql, connection);
			for (int i = 0; i < values.Length; i++)
				command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			return command;
		}
	}

	public class CommerceResourceCollection
	{
		/// <summary>
		/// A resource's properties; a site resource linked to a global one gives the global one's.
		/// </summary>
		public Dictionary<string, object> this[string resource]
		{
			get
			{
				Dictionary<string, object> properties = new Dictionary<string, object>();
				using (SqliteConnection connection = CommerceContext.Open())
				using (SqliteDataReader reader = CommerceContext.Command(connection, "SELECT property, value FROM Resources WHERE resource = COALESCE((SELECT global FROM SiteResources WHERE site = @p0), @p0)", resource).ExecuteReader())
					while (reader.Read())
						properties[reader.GetString(0)] = reader.GetValue(1);
				return properties;
			}
		}
	}

	public class AuthenticationInfo
	{
		public AuthTicket AuthTicket = new AuthTicket();

		public bool IsAuthenticated()
		{
			return AuthTicket["userId"] != null;
		}

		public bool SupportsPersistentCookies
		{
			get { return HttpContext.Current.Request.Cookies.Count > 0; }
		}

		public bool SupportsSessionCookies
		{
			get { return HttpContext.Current.Request.Cookies.Count > 0; }
		}

		/// <summary>
		/// Issues the ticket of a signed-in user.
		/// </summary>
		public void SetAuthTicket(string userId)
		{
			AuthTicket["userId"] = userId;
		}

		public string GenerateEncryptionKey()
		{
			byte[] key = new byte[30];
			new RNGCryptoServiceProvider().GetBytes(key);
			return Convert.ToBase64String(key);
		}
	}

	/// <summary>
	/// The ticket: a cookie that holds the user id and the properties kept with it.
	/// </summary>
	public class AuthTicket
	{
		HttpCookie cookie = HttpContext.Current.Request.Cookies["MSCSAuth"] ?? new HttpCookie("MSCSAuth");

		public string this[string property]
		{
			get { return cookie[property]; }
			set
			{
				cookie[property] = value;
				HttpContext.Current.Response.Cookies.Set(cookie);
			}
		}

		public void SignOut()
		{
			cookie = new HttpCookie("MSCSAuth");
			cookie.Expires = DateTime.Now.AddYears(-1);
			HttpContext.Current.Response.Cookies.Set(cookie);
		}
	}

	public class QueryStringBuilder
	{
		/// <summary>
		/// The URL under the application root; there is no TLS here, so secure changes nothing.
		/// </summary>
		public string BuildUrl(string url, bool secure)
		{
			return VirtualPathUtility.ToAbsolute("~/" + url);
		}
	}
}

namespace Microsoft.CommerceServer.Runtime.Profiles
{
	using System.Collections.Generic;
	using System.Data;
	using Mono.Data.Sqlite;

	/// <summary>
	/// Profiles: a profile type is a table, a property a column named "Group.property", the first column the key.
	/// </summary>
	public class ProfileContext
	{
		public ADODB.Connection CommerceOleDbProvider
		{
			get
			{
				ADODB.Connection connection = new ADODB.Connection();
				connection.ConnectionString = CommerceContext.ConnectionString;
				return connection;
			}
		}

		public Profile CreateProfile(string id, string type)
		{
			Profile profile = Select(type, "0", null);
			profile[profile.names[0]].Value = id;
			return profile;
		}

		/// <summary>
		/// The profile whose property keyName holds keyValue, else null.
		/// </summary>
		public Profile GetProfile(string keyName, string keyValue, string type)
		{
			return Select(type, "\"" + keyName + "\" = @p0", keyValue);
		}

		Profile Select(string type, string condition, string value)
		{
			using (SqliteConnection connection = CommerceContext.Open())
			using (SqliteDataReader reader = CommerceContext.Command(connection, "SELECT * FROM " + type + " WHERE " + condition, value).ExecuteReader())
			{
				bool found = reader.Read();
				return found || value == null ? new Profile(type, reader, found) : null;
			}
		}
	}

	public class Profile
	{
		string type;
		internal List<string> names = new List<string>();
		Dictionary<string, ProfileProperty> properties = new Dictionary<string, ProfileProperty>();

		internal Profile(string type, IDataRecord record, bool found)
		{
			this.type = type;
			for (int i = 0; i < record.FieldCount; i++)
			{
				names.Add(record.GetName(i));
				properties[record.GetName(i)] = new ProfileProperty();
				if (found && !record.IsDBNull(i))
					properties[record.GetName(i)].Value = record.GetValue(i);
			}
		}

		public ProfileProperty this[string name]
		{
			get { return properties[name]; }
		}

		/// <summary>
		/// Saves the profile.
		/// </summary>
		public void Update()
		{
			object[] values = new object[names.Count];
			string[] parameters = new string[names.Count];
			for (int i = 0; i < names.Count; i++)
			{
				values[i] = properties[names[i]].Value;
				parameters[i] = "@p" + i;
			}
			using (SqliteConnection connection = CommerceContext.Open())
				CommerceContext.Command(connection, "INSERT OR REPLACE INTO " + type + " (\"" + string.Join("\", \"", names.ToArray()) + "\") VALUES (" + string.Join(", ", parameters) + ")", values).ExecuteNonQuery();
		}
	}

	public class ProfileProperty
	{
		public object Value;
	}
}

namespace Microsoft.CommerceServer.Runtime.Orders
{
	using System;
	using System.Collections.Generic;
	using Mono.Data.Sqlite;

	public class OrderContext
	{
		public Basket GetBasket(Guid userId)
		{
			return new Basket(userId.ToString());
		}
	}

	/// <summary>
	/// A user's basket: one order form with its billing address and line items.
	/// </summary>
	public class Basket
	{
		string userId;
		public List<OrderForm> OrderForms = new List<OrderForm>();

		internal Basket(string userId)
		{
			this.userId = userId;
			OrderForm form = new OrderForm();
			OrderForms.Add(form);
			using (SqliteConnection connection = CommerceContext.Open())
			{
				form.BillingAddress = CommerceContext.Command(connection, "SELECT billing_address FROM Baskets WHERE user_id = @p0", userId).ExecuteScalar() as string;
				using (SqliteDataReader reader = CommerceContext.Command(connection, "SELECT shipping_address FROM LineItems WHERE user_id = @p0 ORDER BY idx", userId).ExecuteReader())
					while (reader.Read())
						form.LineItems.Add(new LineItem(reader.GetValue(0) as string));
			}
		}

		public void Save()
		{
			using (SqliteConnection connection = CommerceContext.Open())
			{
				CommerceContext.Command(connection, "INSERT OR REPLACE INTO Baskets (user_id, billing_address) VALUES (@p0, @p1)", userId, OrderForms[0].BillingAddress).ExecuteNonQuery();
				for (int i = 0; i < OrderForms[0].LineItems.Count; i++)
					CommerceContext.Command(connection, "UPDATE LineItems SET shipping_address = @p0 WHERE user_id = @p1 AND idx = @p2", OrderForms[0].LineItems[i].ShippingAddress, userId, i).ExecuteNonQuery();
			}
		}
	}

	public class OrderForm
	{
		public string BillingAddress;
		public List<LineItem> LineItems = new List<LineItem>();
	}

	public class LineItem
	{
		public string ShippingAddress;

		internal LineItem(string shippingAddress)
		{
			ShippingAddress = shippingAddress;
		}
	}
}
