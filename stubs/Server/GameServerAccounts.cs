// Stand-in for the game's own web server (not part of this project): its accounts and
// leaderboards, kept in memory. A device asks for an automatic account (a new name and password);
// an account with an email signs in with its password; each account keeps the progress last sent
// to it (the saved player with its score, coins, prize money and prize money earned) and the
// device it came from; the leaderboards rank the accounts by score or by prize money earned. The
// setting GAME_SERVER_ACCOUNTS adds accounts last used on another device, one entry an account
// apart by ";": "name,email,password,score,coins,money,earned". When the server gives no answer
// (GAME_SERVER_OFFLINE=1), a request ends in a WebException, as a request that finds no server.
using System;
using System.Collections.Generic;
using System.Net;

public static partial class GameServer
{
	public class Account
	{
		public string UserName, Email, Password, Device, SaveData;
		public int Score, Coins, PrizeMoney, PrizeMoneyEarned;

		public Account Copy() { return (Account)MemberwiseClone(); }
	}

	public static List<Account> Accounts = ReadAccounts(Environment.GetEnvironmentVariable("GAME_SERVER_ACCOUNTS"));

	// A new automatic account for the device
	public static Account Register(string device)
	{
		Answer();
		Account account = new Account { UserName = "Shooter" + (1000 + Accounts.Count), Password = Guid.NewGuid().ToString("N"), Device = device };
		Accounts.Add(account);
		return account.Copy();
	}

	// The account with this email and password, or null
	public static Account SignIn(string email, string password)
	{
		Answer();
		Account account = Accounts.Find(a => a.Email != null && a.Email.Equals(email, StringComparison.OrdinalIgnoreCase) && a.Password == password);
		return account == null ? null : account.Copy();
	}

	// The account's progress as last sent, or null when the name and password match no account
	public static Account Fetch(string userName, string password)
	{
		Answer();
		Account account = Find(userName, password);
		return account == null ? null : account.Copy();
	}

	// Keeps the progress sent from the device; false when the name and password match no account
	public static bool Submit(string userName, string password, string device, Account progress)
	{
		Answer();
		Account account = Find(userName, password);
		if (account == null) return false;
		account.Device = device;
		account.SaveData = progress.SaveData;
		account.Score = progress.Score;
		account.Coins = progress.Coins;
		account.PrizeMoney = progress.PrizeMoney;
		account.PrizeMoneyEarned = progress.PrizeMoneyEarned;
		return true;
	}

	// The accounts ranked by score, or by prize money earned, the highest first
	public static Account[] Leaderboard(bool byPrizeMoneyEarned)
	{
		Answer();
		List<Account> ranked = Accounts.ConvertAll(a => a.Copy());
		ranked.Sort((a, b) => byPrizeMoneyEarned ? b.PrizeMoneyEarned.CompareTo(a.PrizeMoneyEarned) : b.Score.CompareTo(a.Score));
		return ranked.ToArray();
	}

	static Account Find(string userName, string password)
	{
		return Accounts.Find(a => a.UserName == userName && a.Password == password);
	}

	static void Answer()
	{
		if (Offline) throw new WebException("The server gives no answer", WebExceptionStatus.ConnectFailure);
	}

	static List<Account> ReadAccounts(string setting)
	{
		List<Account> accounts = new List<Account>();
		if (string.IsNullOrEmpty(setting)) return accounts;
		foreach (string entry in setting.Split(';', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] field = entry.Split(',');
			accounts.Add(new Account { UserName = field[0].Trim(), Email = field[1].Trim(), Password = field[2].Trim(), Device = "another device",
				Score = int.Parse(field[3]), Coins = int.Parse(field[4]), PrizeMoney = int.Parse(field[5]), PrizeMoneyEarned = int.Parse(field[6]) });
		}
		return accounts;
	}
}
