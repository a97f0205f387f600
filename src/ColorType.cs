/// <summary>
/// Text colours used by Tools.Colored.
/// </summary>
public enum ColorType
{
    GameName,
    CompName,
    Money,
    FlashMoney,
    SaleCount,
    Platform,
    Fobbiden,
    Black
}
