/*
 * Drives research, staff training and game development the way a player would. Each test starts
 * its own GameSession and makes a new save, then issues commands and advances time with wait. It
 * reads the result from GameSession.Player, the printed screen or the saved Player0.json. A new
 * save starts with 50000 money and 10 SC, and the cost checks below count from those values.
 * Several tests leave the save part way through a task and load it again, to see the task pick up
 * where it stopped and complete without being repeated.
 */
using Xunit;

public class ResearchTrainingDevelopmentTests
{
    [Fact]
    public void ResearchChargesRunsOnTheProgressScreenThenUnlocksAndShowsTheTutorialOnce()
    {
        using var game = new GameSession();
        game.NewGame();
        string list = game.Run("call DialogManager.ShowResearch Theme", "show DialogManager");
        // Skill1 is not offered because theme 1 is already unlocked on a new save; after this
        // research the unlocked list reads 1 and 2.
        Assert.DoesNotContain("Skill1", list);
        Assert.Contains("txtName \"武侠\"", list);
        Assert.Contains("txtCost \"20K + 5科技点\"", list);

        string start = game.Run("click Skill2", "wait 1", "show DialogProcessing");
        Assert.Contains("txtContent \"技术研究中\"", start);
        // From 50000 money and 10 SC, the 20K + 5 cost leaves 30000 and 5, so the cost is charged
        // when research starts, not when it ends.
        Assert.Equal((30000, 5), (GameSession.Player.CurrentData.currentMoney, GameSession.Player.CurrentData.currentSC));

        // One plus fifteen seconds is enough for this research to finish: the progress screen is
        // gone, a finish message and title appear, and the unlock is saved as a hyphen-joined
        // list.
        string end = game.Run("wait 15", "show DialogManager");
        Assert.Equal(new System.Collections.Generic.List<int>() { 1, 2 }, GameSession.Player.UnlockTheme);
        Assert.DoesNotContain("DialogProcessing", end);
        Assert.Contains("研发已完成", end);
        Assert.Contains("txtTitle \"研发完成\"", end);
        Assert.Contains("\"unlockTheme\": \"1-2\"", game.File("Player0.json"));

        // After the tutorial is closed, a second research (genre level 2) finishes within 17
        // seconds and no tutorial panel comes back.
        game.Run("click PanelTutorial(Clone)/btnConfirm", "call DialogManager.ShowResearch Genre", "click Skill2", "wait 17");
        Assert.Equal(2, GameSession.Player.CurrentData.skilList[(int)GameSKillType.Genre]);
        Assert.DoesNotContain("PanelTutorial", game.Run("show DialogManager"));
    }

    [Fact]
    public void AResearchUnderWayResumesAfterTheSaveIsReloadedAndFinishesOnce()
    {
        using var game = new GameSession();
        game.NewGame();
        // Research is left five seconds in by exiting to title through settings, and reading the
        // latest save brings the research screen back.
        game.Run("call DialogManager.ShowResearch Genre", "click Skill3", "wait 5", "call DialogManager.ShowSetting", "click btnExit", "wait 0.2");
        Assert.Contains("技术研究中", game.Run("call PlayerFileManager.ReadLatestPlayerFile", "wait 0.2", "show DialogProcessing"));
        int resumed = GameSession.Player.CurResearchInfo.researchTime;
        // Time already spent is kept, at least the five seconds that passed before exiting.
        Assert.True(resumed >= 5);
        game.Run("wait 1");
        // One more second adds exactly one, so the reload did not leave a second timer counting
        // alongside the first.
        Assert.Equal(resumed + 1, GameSession.Player.CurResearchInfo.researchTime);
        game.Run("wait 12");
        // Genre 3 appears once in the unlocked list after the remaining time.
        Assert.Equal(new System.Collections.Generic.List<int>() { 1, 3 }, GameSession.Player.UnlockGenre);
    }

    [Fact]
    public void AResearchStartedWhileAGameIsInDevelopmentReplacesItsScreenAndTheGameGoesOn()
    {
        using var game = new GameSession();
        game.NewGame();
        // A 40-second game is set under development through a JSON command and its progress screen
        // is opened, then two seconds pass.
        game.Run("call PlayerData.CurrentDevGame {\"name\":\"Dragon\",\"themeID\":1,\"genreID\":1,\"totalCostTime\":40}", "call DialogManager.ShowProcessing Making 0 40", "wait 2");
        int developed = GameSession.Player.CurrentDevGameTime;
        // Starting research puts the research screen in place of the development one, yet the
        // game's progress still grows by one per second.
        string screen = game.Run("call DialogManager.ShowResearch Theme", "click Skill2", "wait 2", "show DialogManager");
        Assert.Contains("txtContent \"技术研究中\"", screen);
        Assert.DoesNotContain("游戏研发中", screen);
        Assert.Equal(developed + 2, GameSession.Player.CurrentDevGameTime);
    }

    [Fact]
    public void TheResearchPanelOffersOnlyWhatCanBeStarted()
    {
        using var game = new GameSession();
        game.NewGame();
        // With 4 SC left, below the 5 that Skill2 needs, its button is disabled.
        Assert.Contains("Skill2 [button, disabled]", game.Run("call PlayerData.MinusSCPoint 6", "call DialogManager.ShowResearch Theme", "show PanelResearch(Clone)"));
        // SC goes back to 10 and money down to 10000; Skill2 is still offered while Skill3 is not.
        string poor = game.Run("click PanelResearch(Clone)/btnClose", "call PlayerData.AddSCPoint 6", "call PlayerData.MinusPlayerMoney 40000", "call DialogManager.ShowResearch Theme", "show PanelResearch(Clone)");
        Assert.Contains("Skill2 [button]", poor);
        Assert.Contains("Skill3 [button, disabled]", poor);

        // While theme research runs, the genre panel offers nothing to start. Clicking its
        // disabled Skill2 leaves the running research and the money as they were: 10000 minus the
        // 20K theme cost gives -10000.
        string busy = game.Run("click Skill2", "call DialogManager.ShowResearch Genre", "show PanelResearch(Clone)");
        Assert.Contains("Skill2 [button, disabled]", busy);
        game.Run("click Skill2");
        Assert.Equal((GameSKillType.Theme, -10000), (GameSession.Player.CurResearchInfo.type, GameSession.Player.CurrentData.currentMoney));
    }

    [Fact]
    public void TrainingResumesAfterAReloadThenRaisesTheAbilitiesCappedAndStoresTheLessonLevel()
    {
        using var game = new GameSession();
        game.NewGame();
        // A staff member with code 95 and art 50 is hired so the training result can be read
        // against known values.
        game.Run("call PlayerData.HireStuff {\"id\":4,\"codeAbility\":95,\"artAbility\":50}");
        string list = game.Run("call DialogManager.ShowTrainning 4", "show DialogTranning(Clone)");
        Assert.Contains("Lesson3 [button]", list);
        Assert.Contains("txtName \"美术进修\"", list);
        // Training is cut off by Restart alone, without exiting to title, so what resumes comes
        // from the save written while it ran.
        game.Run("click Lesson3", "wait 5");
        game.Restart();
        Assert.Contains("员工培训中", game.Run("call PlayerFileManager.ReadLatestPlayerFile", "wait 0.2", "show DialogProcessing"));
        game.Run("wait 12");
        Stuff stuff = GameSession.Player.CurrentData.stuffList[0];
        // Lesson 3 takes code from 95 to 97 and art from 50 to 60, and its level is stored at
        // index 2 of Train; the training record is cleared afterwards.
        Assert.Equal((97, 60), (stuff.codeAbility, stuff.artAbility));
        Assert.Equal(new[] { 0, 0, 1 }, stuff.Train);
        Assert.Null(GameSession.Player.CurTrainningInfo);
        // Carriage returns are stripped so the check on the indented JSON array holds with either
        // line ending.
        Assert.Contains("\"train\": [\n        0,\n        0,\n        1", game.File("Player0.json").Replace("\r", string.Empty));
    }

    [Fact]
    public void DevelopmentFollowsTheManagerWithBoostCardAndMarketingUntilTheFinishPanel()
    {
        using var game = new GameSession();
        game.NewGame();
        game.Run("call PlayerData.CurrentDevGame {\"name\":\"Dragon\",\"themeID\":1,\"genreID\":1,\"totalCostTime\":40}");
        string screen = game.Run("call DialogManager.ShowProcessing Making 0 40", "show DialogProcessing");
        Assert.Contains("txtName \"Dragon\"", screen);
        Assert.Contains("btnPromotion [button]", screen);

        // The boost jumps development ahead by DEV_GAME_BOOST_TIME, then one waited second adds
        // one more, and the button hides after one use.
        game.Run("click btnBoost", "wait 1");
        Assert.Equal(ConstantData.DEV_GAME_BOOST_TIME + 1, GameSession.Player.CurrentDevGameTime);
        Assert.Contains("no active object btnBoost", game.Run("show btnBoost"));

        // Marketing sets MarketFactor to 1.5 and saves it, and the promotion button then hides.
        game.Run("click btnPromotion", "click btnMarket", "wait 0.2");
        Assert.True(GameSession.Player.CurrentDevGame.MarketFactor > 0);
        Assert.Contains("\"MarketFactor\": 1.5", game.File("Player0.json"));
        Assert.Contains("no active object btnPromotion", game.Run("show btnPromotion"));

        // With a boost card active each second adds two: three seconds add six, and the card's
        // remaining time drops to 9.
        game.Run("call PlayerData.AddBoostTime 1");
        int before = GameSession.Player.CurrentDevGameTime;
        game.Run("wait 3");
        Assert.Equal(before + 6, GameSession.Player.CurrentDevGameTime);
        Assert.Equal(9, GameSession.Player.CurrentData.boostCardLeftTime);

        // Within nine more seconds development ends: the progress screen closes, the finish dialog
        // names the game and the manager stops developing.
        string end = game.Run("wait 9", "show DialogManager");
        Assert.DoesNotContain("DialogProcessing", end);
        Assert.Contains("DialogFinishMaking(Clone)", end);
        Assert.Contains("txtName \"Dragon\"", end);
        Assert.False(Singleton<GameDevelopManager>.Instance.isDeveloping);
    }

    [Fact]
    public void AGameUnderWayShowsItsProgressWhenTheSaveIsLoaded()
    {
        using var game = new GameSession();
        game.NewGame();
        // A 20-second game with marketing already bought runs for five seconds and is saved, then
        // the host restarts.
        game.Run("call PlayerData.CurrentDevGame {\"name\":\"Moon\",\"themeID\":1,\"genreID\":1,\"totalCostTime\":20,\"MarketFactor\":1.5}", "wait 5");
        game.Restart();
        string loaded = game.Run("call PlayerFileManager.ReadLatestPlayerFile", "wait 0.2", "show DialogProcessing");
        Assert.DoesNotContain("Error", loaded);
        // The main scene is built before the progress screen that its Timeline configures.
        Assert.True(loaded.IndexOf("Scene: Game/Main/MainScene") < loaded.IndexOf("Sound: ResearchClip"));
        // With marketing already bought there is no promotion button, and 5 of 20 seconds shows as
        // 25%.
        Assert.DoesNotContain("btnPromotion", loaded);
        Assert.Contains("txtContent \"游戏研发中\"", loaded);
        Assert.Contains("txtProgress \"25%\"", loaded);
    }
}
