/*
 * Exercises the betting station: its board of spots and countdown, the rules that refuse a bet,
 * extra slots unlocked by video, and the draw that pays covered spots and survives a reload. Every
 * test opens the station through OpenStation. Each bet costs the 10-point stake shown in txtLimit.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class BettingTests
{
    /// <summary>
    /// Adds sc minus 10 points and opens the bet dialog; OpenStation(100) leaves the player holding
    /// 100 points, as the 90 left after one 10-point bet confirms.
    /// </summary>
    static GameSession OpenStation(int sc)
    {
        var game = new GameSession();
        game.NewGame();
        game.Run("call PlayerData.AddSCPoint " + (sc - 10), "call DialogManager.ShowBet");
        return game;
    }

    [Fact]
    public void TheStationShowsTheSpotsTheCountdownTheStakeAndOneOpenSlot()
    {
        using var game = OpenStation(100);
        string shown = game.Run("show DialogBet(Clone)");
        // The board has 58 clickable spots, and BetArea51 is the one that covers the odd numbers.
        Assert.Equal(58, shown.Split('\n').Count(l => l.TrimStart().StartsWith("BetArea") && l.Contains("[button]")));
        Assert.Contains("txtName \"单\\n1,3...49\"", game.Run("show BetArea51"));
        Assert.Contains("txtCountDownCN \"10:00\"", shown);
        Assert.Contains("txtLimit \"10\"", shown);
        // Only slot 0 starts open; the other two show the unlock label.
        Assert.Contains("Locked0 [button] [image NotBet]\n    desc \"可押注\"", shown.Replace("\r", string.Empty));
        Assert.Equal(2, shown.Split('\n').Count(l => l.Contains("desc \"解锁\"")));
        Assert.Contains("txtCountDownCN \"09:50\"", game.Run("wait 10", "show txtCountDownCN"));
    }

    [Fact]
    public void ABetTakesTheStakeAndTheRulesRefuseTheOthers()
    {
        using var game = OpenStation(100);
        // Clicking a spot first asks for confirmation, naming the spot, before the stake is taken.
        Assert.Contains("txtPos \"30\"", game.Run("click BetArea30", "show PanelConfirm(Clone)"));
        game.Run("click PanelConfirm(Clone)/btnConfirm");
        Assert.Equal(90, GameSession.Player.CurrentData.currentSC);
        Assert.Contains("BetArea30 [button, disabled]", game.Run("show BetArea30"));
        Assert.Contains("txtPos \"30\"", game.Run("show Locked0"));

        BettingManager station = Singleton<BettingManager>.Instance;
        // Each refusal is checked after the previous reason is removed: 31 with no free slot, 30
        // again once a slot is unlocked, 31 with only 5 points left after losing 85, and 31 once
        // the countdown reaches the block time.
        Assert.False(station.Bet(31));
        game.Run("click Locked1");
        Assert.False(station.Bet(30));
        GameSession.Player.MinusSCPoint(85);
        Assert.False(station.Bet(31));
        GameSession.Player.AddSCPoint(20);
        // Waiting the full wait time minus the block time brings the countdown into the closed
        // window, which shows PanelStop.
        game.Run("wait " + (ConstantData.BET_WAIT_TIME - ConstantData.BET_BLOCK_TIME));
        Assert.Contains("PanelStop", game.Run("show DialogBet(Clone)"));
        Assert.False(station.Bet(31));
        Assert.Equal(new List<int>() { 30 }, station.BetList);
    }

    [Fact]
    public void LockedSlotsOpenAfterAVideoUpToTheMaximum()
    {
        using var game = OpenStation(100);
        Assert.Contains("Locked1 [button, disabled]", game.Run("call AdsManager.AdsAvailable false", "show Locked1"));
        game.Run("call AdsManager.AdsAvailable true", "click Locked1", "click Locked2");
        // Slot 0 plus the two unlocked slots make three, the maximum; a further unlock attempt
        // changes nothing.
        Assert.Equal(3, Singleton<BettingManager>.Instance.CurBetPosition);
        Assert.DoesNotContain("解锁", game.Run("show DialogBet(Clone)"));
        Singleton<BettingManager>.Instance.TryUnlockPosition();
        Assert.Equal(3, Singleton<BettingManager>.Instance.CurBetPosition);
    }

    [Fact]
    public void TheDrawPaysTheCoveringSpotsKeepsTheHistoryAndSurvivesAReload()
    {
        using var game = OpenStation(100);
        // Unlocking both slots makes room for the three bets below.
        game.Run("click Locked1", "click Locked2");
        BettingManager station = Singleton<BettingManager>.Instance;
        Assert.True(station.Bet(51));
        Assert.True(station.Bet(56));
        Assert.True(station.Bet(7));
        string drawn = game.Run("wait " + ConstantData.BET_WAIT_TIME, "show DialogBet(Clone)");
        int number = station.GetHistory().Single();
        // Payout per covering spot: 20 for 51 on an odd number, 38 for 56 on 13 to 25, and 500 for
        // 7 on itself. A draw of 7 pays 20 + 500 = 520, so LastWin is 490 and points go from 70 to
        // 590; a draw of 14 pays 38, so LastWin is 8.
        int payout = (number % 2 == 1 ? 20 : 0) + (number >= 13 && number <= 25 ? 38 : 0) + (number == 7 ? 500 : 0);
        Assert.Equal(payout - 30, station.LastWin);
        Assert.Equal(70 + payout, GameSession.Player.CurrentData.currentSC);
        Assert.Empty(station.BetList);
        // After the draw, the bets are cleared and the countdown restarts at 10:00.
        Assert.Contains("txtCountDownCN \"10:00\"", drawn);
        Assert.Contains("txtLastCN \"" + (payout - 30) + "\"", drawn);
        Assert.Contains("\"" + number + "\"", game.Run("show HistoryParent"));

        // Restarting and reading the latest save restores the three slots, the draw history and
        // the last win.
        game.Restart();
        game.Run("call PlayerFileManager.ReadLatestPlayerFile", "wait 0.2");
        station = Singleton<BettingManager>.Instance;
        Assert.Equal((3, number, payout - 30), (station.CurBetPosition, station.GetHistory().Single(), station.LastWin));
    }
}
