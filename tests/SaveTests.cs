/*
 * Covers what a save holds and how it is chosen and loaded. That includes creating a save, the
 * Index.json list kept next to each PlayerN.json, and continuing the most recently played save. It
 * also covers how money, SC, fans, staff, offices, daily counts, training and released games
 * change and persist. Each test works through GameSession commands and then checks
 * GameSession.Player, singleton managers or the JSON text on disk. Restart stands for the host
 * starting again, so checks after it see only what was written to disk.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class SaveTests
{
    [Fact]
    public void NewGameNeedsANameThenWritesTheIndexAndTheSaveAndLoadsTheMainScene()
    {
        using var game = new GameSession();
        // With the name field empty the confirm button refuses the click.
        Assert.Contains("btnConfirm is disabled", game.Run("call DialogManager.ShowCreateFile", "click btnConfirm"));
        // Typing a name enables it. A second later the main scene is up, the name is in the index,
        // and Player0.json holds 50000 money, 10 SC and office 1.
        string run = game.Run("type inputName \"Lily\"", "click btnConfirm", "wait 1", "show");
        Assert.Contains("Scene: Game/Main/MainScene", run);
        Assert.Contains("PanelBackgroud", run);
        Assert.Contains("\"name\": \"Lily\"", game.File("Index.json"));
        string save = game.File("Player0.json");
        Assert.Contains("\"currentMoney\": 50000", save);
        Assert.Contains("\"currentSC\": 10", save);
        Assert.Contains("\"workPlaceID\": 1", save);
        // A new save starts with a ten-place ranking from 10000 down to 1000 in steps of 1000.
        Assert.Equal(new List<int>() { 10000, 9000, 8000, 7000, 6000, 5000, 4000, 3000, 2000, 1000 }, GameSession.Player.CurrentRank);
    }

    [Fact]
    public void ContinueLoadsTheLatestLivingSaveAndWorksAfterExitToTitle()
    {
        using var game = new GameSession();
        game.NewGame("Ann");
        game.Run("call PlayerData.AddFans 7", "call DialogManager.ShowSetting", "click btnExit", "wait 0.2");
        // Ann is saved with 7 fans, then Bob is created as a second save with 3 fans; continuing
        // picks Bob, the last one played.
        game.NewGame("Bob");
        Assert.Equal("Bob", GameSession.Player.CurrentData.name);
        game.Run("call PlayerData.AddFans 3", "call DialogManager.ShowSetting", "click btnExit", "wait 0.2");
        game.Run("call PlayerFileManager.ReadLatestPlayerFile", "wait 0.2");
        Assert.Equal("Bob", GameSession.Player.CurrentData.name);

        // Ann played last, after the host restarts.
        string index = Path.Combine(game.Dir, "Index.json");
        var data = UnityEngine.JsonUtility.FromJson<IndexData>(File.ReadAllText(index));
        // Moving Ann's lastPlayTime 1000 later in the index makes her the most recent. After a
        // restart, continuing loads Ann with her 7 fans, so the choice follows lastPlayTime in
        // Index.json.
        data.data[0].lastPlayTime += 1000;
        File.WriteAllText(index, UnityEngine.JsonUtility.ToJson(data));
        game.Restart();
        Assert.Contains("= true", game.Run("call PlayerFileManager.IsPlayerFileExist"));
        game.Run("call PlayerFileManager.ReadLatestPlayerFile", "wait 0.2");
        Assert.Equal("Ann", GameSession.Player.CurrentData.name);
        Assert.Equal(7, GameSession.Player.CurrentFans);
    }

    [Fact]
    public void MoneySCAndFansChangeAreShownAndSavedWithTheirFloors()
    {
        using var game = new GameSession();
        game.NewGame();
        string run = game.Run("call PlayerData.AddPlayerMoney 1500", "show txtFinacial");
        // 1500 shows as +1K, because the money format drops the hundreds rather than rounding; the
        // popup is gone within three seconds.
        Assert.Contains("txtFinacial \"+1K\"", run);
        Assert.Contains("no active object txtFinacial", game.Run("wait 3", "show txtFinacial"));
        // Taking 50 SC from 10 and 9 fans from 5 both stop at 0, while money is 50000 + 1500 =
        // 51500.
        game.Run("call PlayerData.MinusSCPoint 50", "call PlayerData.AddFans 5", "call PlayerData.MinusFans 9");
        string save = game.File("Player0.json");
        Assert.Contains("\"currentMoney\": 51500", save);
        Assert.Contains("\"currentSC\": 0", save);
        Assert.Contains("\"currentFan\": 0", save);
    }

    [Fact]
    public void StaffAreHiredUpToTheOfficeLimitFiredAndRaisedByTenPercent()
    {
        using var game = new GameSession();
        game.NewGame();
        game.Run("call PlayerData.HireStuff {\"id\":1,\"iconID\":1,\"Salary\":3000}", "call PlayerData.HireStuff {\"id\":2,\"iconID\":2,\"Salary\":2000}",
            "call PlayerData.HireStuff {\"id\":3,\"iconID\":3,\"Salary\":1000}");
        // Of three hires in the starting office only two are kept, the office limit, so id 3 is
        // dropped.
        Assert.Equal(2, GameSession.Player.CurrentData.stuffList.Count);
        // Exiting and loading the save again rebuilds the office figures from the saved staff.
        game.Run("call DialogManager.ShowSetting", "click btnExit", "call PlayerFileManager.ReadLatestPlayerFile", "wait 0.5");
        Assert.Contains("Figure2 [image Head2]", game.Run("show FigureParent"));

        string raise = game.Run("call DialogManager.ShowRaiseNew", "show DialogRaiseNew(Clone)");
        Assert.Contains("imgHead [image Head1]", raise);
        // The raise dialog shows the old 3K while the stored salary is already 3000 × 1.1 = 3300.
        // The other raise dialog raises it again to 3300 × 1.1 = 3630.
        Assert.Contains("txtSalary \"3K\"", raise);
        Assert.Equal(3300, GameSession.Player.CurrentData.stuffList[0].Salary);
        string old = game.Run("call DialogManager.ShowRaise", "show DialogRaise(Clone)");
        Assert.Contains("txtTitle \"3K\"", old);
        Assert.Equal(3630, GameSession.Player.CurrentData.stuffList[0].Salary);

        // Firing id 2 removes its figure and its record from the save.
        game.Run("call PlayerData.FireStuff 2", "wait 0.2");
        Assert.DoesNotContain("Figure2", game.Run("show FigureParent"));
        Assert.DoesNotContain("\"id\": 2", game.File("Player0.json"));
    }

    [Fact]
    public void ANewDayResetsTheDailyCountsAndAnOfficeIsBoughtWithMoneyAndSC()
    {
        using var game = new GameSession();
        game.NewGame();
        // A head-hunter purchase, a free draw, a bet and 30 more SC move the daily counts off
        // their start and bring SC to 40.
        game.Run("call PlayerData.HeadHunter 1000", "call PlayerData.DrawStuffFree", "call DialogManager.ShowBet", "click Locked1", "call PlayerData.AddSCPoint 30");
        PlayerData data = GameSession.Player;
        // Buying office 2 takes SC from 40 to 20 and leaves money at -51000, and the staff limit
        // is not reached afterwards.
        data.PurchaseWorkPlace(Singleton<WorkPlaceManager>.Instance.GetInfoWithID(2));
        Assert.Equal((2, 20, -51000), (data.CurrentData.workPlaceID, data.CurrentData.currentSC, data.CurrentData.currentMoney));
        Assert.False(data.IsStuffMax);

        // Setting lastPlayTime two days back makes the next second a new day. That resets free
        // draws to 3, head-hunter uses to 0, and the bet and lottery strings.
        data.CurrentData.lastPlayTime -= 2 * 24 * 3600;
        game.Run("wait 1");
        Assert.Equal((3, 0), (data.LeftFreeDrawStuffTime, data.HeadHunterTime));
        Assert.StartsWith("1|", data.BetRelate);
        Assert.Equal("5-3", data.LotteryRelate);
    }

    [Fact]
    public void AbilitiesAreCappedAndTheBoughtTrainingFillsThem()
    {
        using var game = new GameSession();
        game.NewGame();
        // SC rises to 310, and the 300 SC training is bought between two hires. Both staff end at
        // 100 in all three abilities, so it lifts staff hired later too and no ability passes 100.
        game.Run("call PlayerData.AddSCPoint 300", "call PlayerData.HireStuff {\"id\":1,\"codeAbility\":30}", "call PlayerData.PurchaseTranning",
            "call PlayerData.HireStuff {\"id\":2,\"artAbility\":5}");
        foreach (Stuff stuff in GameSession.Player.CurrentData.stuffList)
        {
            Assert.Equal((100, 100, 100), (stuff.codeAbility, stuff.designAbility, stuff.artAbility));
        }
        Assert.Equal(10, GameSession.Player.CurrentData.currentSC);
    }

    [Fact]
    public void ReleasedGamesAreKeptAndTheFirstAchievementIsGivenOnce()
    {
        using var game = new GameSession();
        game.NewGame();
        // A first release with 50 comments brings the first achievement dialog, 5 SC, 10 fame and
        // one good game.
        GameSession.Player.RelaseGame(new GameHistory() { id = 1, CommentAll = 50 });
        Assert.Contains("txtName \"初出茅庐\"", game.Run("show DialogManager"));
        PlayerFile data = GameSession.Player.CurrentData;
        Assert.Equal((15, 10, 1), (data.currentSC, data.fame, data.GoodGameCount));
        // A second release with 10 comments adds neither SC nor a good-game count.
        GameSession.Player.RelaseGame(new GameHistory() { id = 2, CommentAll = 10 });
        Assert.Equal((15, 1), (data.currentSC, data.GoodGameCount));

        // After a restart the history holds both games, keyed by id, with the first one's comment
        // total intact.
        game.Restart();
        game.Run("call PlayerFileManager.ReadLatestPlayerFile", "wait 0.2");
        Assert.Equal(50, Singleton<HistoryManager>.Instance.historyDict[1].CommentAll);
        Assert.Equal(2, Singleton<HistoryManager>.Instance.historyDict.Count);
    }
}
