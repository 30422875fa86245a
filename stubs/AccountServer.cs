// Stand-in for the game's account server, which no file names: not a server. It keeps the
// accounts registered while the program runs and answers each call at once through its callback,
// with an error text (null when the call went through) and a copy of the account. It refuses a
// taken email or user name, an unknown email or user, and a wrong password.
using System;
using System.Collections.Generic;

public class Account
{
	public string userName, email, password, firstName, lastName, gender, birthday, facebookId;

	internal Account Copy()
	{
		return (Account)MemberwiseClone();
	}
}

public static class AccountServer
{
	const string unknownUser = "No account with this user name";
	static List<Account> accounts = new List<Account>();

	public static void Register(Account account, Action<string, Account> reply)
	{
		if (accounts.Exists(a => a.email == account.email))
		{
			Answer(null, "This email is already registered", reply);
		}
		else if (accounts.Exists(a => a.userName == account.userName))
		{
			Answer(null, "This user name is already taken", reply);
		}
		else
		{
			accounts.Add(account.Copy());
			Answer(account, null, reply);
		}
	}

	public static void Login(string email, string password, Action<string, Account> reply)
	{
		Account account = accounts.Find(a => a.email == email);
		Answer(account, account == null ? "No account with this email" : account.password != password ? "Wrong password" : null, reply);
	}

	public static void SendPasswordReset(string email, Action<string, Account> reply)
	{
		Account account = accounts.Find(a => a.email == email);
		Answer(account, account == null ? "No account with this email" : null, reply);
	}

	public static void FindFacebookUser(string facebookId, Action<string, Account> reply)
	{
		Account account = accounts.Find(a => !string.IsNullOrEmpty(a.facebookId) && a.facebookId == facebookId);
		Answer(account, account == null ? "No account for this Facebook user" : null, reply);
	}

	public static void GetProfile(string userName, Action<string, Account> reply)
	{
		Account account = ByUserName(userName);
		Answer(account, account == null ? unknownUser : null, reply);
	}

	public static void CheckPassword(string userName, string password, Action<string, Account> reply)
	{
		Account account = ByUserName(userName);
		Answer(account, account == null ? unknownUser : account.password != password ? "Wrong password" : null, reply);
	}

	public static void ChangePassword(string userName, string newPassword, Action<string, Account> reply)
	{
		Account account = ByUserName(userName);
		if (account != null)
		{
			account.password = newPassword;
		}
		Answer(account, account == null ? unknownUser : null, reply);
	}

	/// <summary>
	/// Saves the names, gender and birthday, and the email when changes gives one.
	/// </summary>
	public static void UpdateProfile(string userName, Account changes, Action<string, Account> reply)
	{
		Account account = ByUserName(userName);
		string error = account == null ? unknownUser
			: changes.email != null && accounts.Exists(a => a != account && a.email == changes.email) ? "This email is already registered" : null;
		if (error == null)
		{
			account.firstName = changes.firstName;
			account.lastName = changes.lastName;
			account.gender = changes.gender;
			account.birthday = changes.birthday;
			account.email = changes.email ?? account.email;
		}
		Answer(account, error, reply);
	}

	static Account ByUserName(string userName)
	{
		return accounts.Find(a => a.userName == userName);
	}

	static void Answer(Account account, string error, Action<string, Account> reply)
	{
		reply(error, error == null ? account.Copy() : null);
	}
}
