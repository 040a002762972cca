/*
 * Interface for per-WealthType amounts: get, set, consume with a TransactionType, add locally with
 * a time, plus enchant flags and a LastHeartIncrease timestamp.
 */
using System;

public interface PlayerWealth
{

    int Get(WealthType resourceType);

    void Set(WealthType resourceType, int amount);

    bool HasEnchant(WealthType itemType);

    void GiveEnchant(WealthType itemType);

    bool Consume(WealthType resourceType, int value, TransactionType type);

    DateTime LastHeartIncrease { get; set; }

    void AddLocally(WealthType key, int amount, TransactionType txType, DateTime when);
}
