/*
 * Checks the text helpers for money, counts, minutes, game dates and default game names, in
 * Chinese and English; tests that switch language or need a save start a GameSession.
 */
using Xunit;

public class ToolsTests
{
    [Fact]
    public void MoneyCommasAndMinutesAreFormatted()
    {
        // 1999 gives 1K and -5000 gives -5K, so thousands are cut, not rounded, and 125 seconds
        // reads 02:05.
        Assert.Equal(new[] { "999", "1K", "1.25M", "-5K", "1,234,567", "02:05", "007" }, new[]
        {
            Tools.FormatMoney(999), Tools.FormatMoney(1999), Tools.FormatMoney(1250000), Tools.FormatMoney(-5000),
            Tools.FormatComma(1234567), Tools.FormatMinuteTime(125), Tools.FormatNumberWithFrontZero(7)
        });
    }

    [Fact]
    public void GameTimeIsFormattedInBothLanguagesWithTheRightOrdinals()
    {
        using var game = new GameSession();
        Assert.Equal("第1年2月第3周", Tools.GetFormatTime(new GameTimeLoop.FormatTime(24)));
        // 200 is one full year of 192 plus a rest that makes no whole month.
        Assert.Equal("1年0个月", Tools.FormatDevelopTime(200));
        game.Run("call ConfigSaveFile.IsChinese false");
        Assert.Equal("1 Years 0 Months", Tools.FormatDevelopTime(200));
        Assert.Equal("1 year 2 month 3 week", Tools.FormatTimeWithInt(24));
    }

    [Theory]
    [InlineData(1, "1st")]
    [InlineData(2, "2nd")]
    [InlineData(3, "3rd")]
    [InlineData(4, "4th")]
    [InlineData(11, "11th")]
    [InlineData(12, "12th")]
    [InlineData(13, "13th")]
    [InlineData(21, "21st")]
    public void EnglishYearsTakeTheirOrdinal(int year, string ordinal)
    {
        using var game = new GameSession();
        game.Run("call ConfigSaveFile.IsChinese false");
        // A year is 192 units, so (year - 1) × 192 lands on the first week of January of that
        // year.
        Assert.Equal(ordinal + " Year Jan.\n1st Week", Tools.GetFormatTime(new GameTimeLoop.FormatTime((year - 1) * 192)));
    }

    [Fact]
    public void DefaultGameNamesCountTheReleasedGames()
    {
        using var game = new GameSession();
        game.NewGame();
        // The number is the released-game count plus one, padded to three digits, and the prefix
        // follows the language.
        Assert.Equal("#游戏001", Tools.GetDefaultGameName());
        GameSession.Player.RelaseGame(new GameHistory() { id = 1, CommentAll = 50 });
        game.Run("call ConfigSaveFile.IsChinese false");
        Assert.Equal("#Game002", Tools.GetDefaultGameName());
    }
}
