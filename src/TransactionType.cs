/// <summary>
/// Transaction types numbered 0 to 16 in one contiguous run; ConvertRubies is 0, so an unset
/// TransactionType reads as ConvertRubies.
/// </summary>
public enum TransactionType
{
    ConvertRubies = 0,
    PurchaseStars = 1,

    PurchaseLives = 2,

    PurchasePremium = 3,

    PurchaseRubies = 4,
    SpendLife = 5,
    ReturnLife = 6,
    LifeIncomeByTimer = 7,
    LifeGift = 8,
    ConvertRubiesWithBonus = 9,
    RollbackRubies = 10,
    BonusIncome = 11,
    Cheats = 12,
    ConvertRubiesToKeys = 13,
    AdminRubies = 14,
    QuestSystem = 15,
    PurchaseBuildingConstruction = 16,
}
