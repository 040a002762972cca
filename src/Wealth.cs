using System;
using System.Collections.Generic;
using UnityEngine;

// What the player owns (rubies, lives, the premium account), kept on the device. Lives come back one by one with time.
// Every change is recorded as a transaction, and the transactions are reported to the game server.
public static class Wealth
{
	public const int MaxLives = 5;
	public const int LifeRestoreMinutes = 30;

	private const string TransactionsKey = "Transactions";
	private const string UnlimitedLivesKey = "UnlimitedLivesUntil";
	private const string LastHeartIncreaseKey = "LastHeartIncrease";

	private static WWWRequest reporting;

	public static int Get(WealthType resourceType)
	{
		if (resourceType == WealthType.LIVES)
		{
			RestoreLives();
		}
		return PlayerPrefs.GetInt(GetKey(resourceType), resourceType == WealthType.LIVES ? MaxLives : 0);
	}

	// Takes value away when there is that much; false when there is not
	public static bool Consume(WealthType resourceType, int value, TransactionType type)
	{
		int balance = Get(resourceType);
		if (balance < value)
		{
			return false;
		}
		Record(resourceType, -value, balance - value, type);
		return true;
	}

	public static void AddLocally(WealthType key, int amount, TransactionType txType, DateTime when)
	{
		Record(key, amount, Get(key) + amount, txType);
	}

	public static bool HasEnchant(WealthType itemType)
	{
		return Get(itemType) > 0;
	}

	public static void GiveEnchant(WealthType itemType)
	{
		PlayerPrefs.SetInt(GetKey(itemType), 1);
	}

	public static bool HasUnlimitedLives()
	{
		return DateTime.UtcNow < GetDate(UnlimitedLivesKey, DateTime.MinValue);
	}

	// Unlimited lives for duration more, from now or from the end of those already had
	public static void AddUnlimitedLives(TimeSpan duration)
	{
		DateTime now = DateTime.UtcNow;
		DateTime until = GetDate(UnlimitedLivesKey, now);
		PlayerPrefs.SetString(UnlimitedLivesKey, ((until > now ? until : now) + duration).Ticks.ToString());
	}

	// When the last life came back; the next one comes LifeRestoreMinutes later
	public static DateTime LastHeartIncrease
	{
		get { return GetDate(LastHeartIncreaseKey, DateTime.UtcNow); }
		set { PlayerPrefs.SetString(LastHeartIncreaseKey, value.Ticks.ToString()); }
	}

	// The lives come back while there are fewer than MaxLives; the time counts from when the first of them was lost
	private static void RestoreLives()
	{
		int lives = PlayerPrefs.GetInt(GetKey(WealthType.LIVES), MaxLives);
		if (lives >= MaxLives)
		{
			return;
		}
		TimeSpan restoreTime = TimeSpan.FromMinutes(LifeRestoreMinutes);
		int restored = Math.Min((int)((DateTime.UtcNow - LastHeartIncrease).Ticks / restoreTime.Ticks), MaxLives - lives);
		if (restored > 0)
		{
			LastHeartIncrease += TimeSpan.FromTicks(restoreTime.Ticks * restored);
			Record(WealthType.LIVES, restored, lives + restored, TransactionType.LifeIncomeByTimer);
		}
	}

	private static void Record(WealthType type, int delta, int balance, TransactionType txType)
	{
		if (type == WealthType.LIVES && balance < MaxLives && PlayerPrefs.GetInt(GetKey(type), MaxLives) >= MaxLives)
		{
			LastHeartIncrease = DateTime.UtcNow;
		}
		PlayerPrefs.SetInt(GetKey(type), balance);
		TransactionContainer transactions = LoadTransactions();
		transactions.transactionQueue.Add(new Transaction(type, delta, balance, txType));
		PlayerPrefs.SetString(TransactionsKey, transactions.Serialize());
		GuiBase.UpdateAllResourceListeners();
		ReportTransactions();
	}

	// Sends the transactions not reported yet; those the server took are forgotten, the others wait for the next report
	public static void ReportTransactions()
	{
		if ((reporting != null && !reporting.isDone) || Auth.currentAuth == null)
		{
			return;
		}
		TransactionContainer transactions = LoadTransactions();
		if (transactions.GetUnreportedTransactionsCount() == 0)
		{
			return;
		}
		List<AbstractRequest> transactionsCopy = new List<AbstractRequest>(transactions.transactionQueue.ToArray());
		reporting = Server.SendPostRequestArray(ReportTransactionsRequest.GetReportTransactionsRequest(transactionsCopy), transactionsCopy, (WWWRequest request) =>
		{
			TransactionContainer left = LoadTransactions();
			left.transactionQueue.RemoveRange(0, Math.Min(transactionsCopy.Count, left.transactionQueue.Count));
			PlayerPrefs.SetString(TransactionsKey, left.Serialize());
			ReportTransactions();
		}, null);
	}

	private static TransactionContainer LoadTransactions()
	{
		return TransactionContainer.Deserialize(PlayerPrefs.GetString(TransactionsKey, "{}"));
	}

	private static string GetKey(WealthType type)
	{
		return "Wealth" + type;
	}

	private static DateTime GetDate(string key, DateTime defaultValue)
	{
		string ticks = PlayerPrefs.GetString(key, string.Empty);
		return ticks == string.Empty ? defaultValue : new DateTime(long.Parse(ticks), DateTimeKind.Utc);
	}
}
