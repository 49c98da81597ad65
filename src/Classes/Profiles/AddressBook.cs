using System;
using System.Collections.Generic;
using Microsoft.CommerceServer.Runtime;
using Microsoft.CommerceServer.Runtime.Profiles;

 namespace DranoLix.Classes.Profiles
 {
	/// <summary>
	/// The signed-in user's address book: the Address profiles whose ids the user's profile lists.
	/// </summary>
	public class AddressBook
	{
		Profile user = CommerceContext.Current.UserProfile;

		/// <summary>
		/// Each address profile id with its nickname.
		/// </summary>
		public Dictionary<string, string> Nicknames = new Dictionary<string, string>();

		public AddressBook()
		{
			string list = (string) user["GeneralInfo.address_list"].Value ?? "";
			foreach (string id in list.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				Nicknames[id] = (string) CommerceContext.Current.ProfileSystem.GetProfile("GeneralInfo.address_id", id, "Address")["GeneralInfo.address_name"].Value;
		}

		/// <summary>
		/// Saves the address and records its id on the user's profile.
		/// </summary>
		public void Add(Profile address)
		{
			address.Update();
			Nicknames[(string) address["GeneralInfo.address_id"].Value] = (string) address["GeneralInfo.address_name"].Value;
			user["GeneralInfo.address_list"].Value = string.Join(";", new List<string>(Nicknames.Keys).ToArray());
			user.Update();
		}
	}
}
