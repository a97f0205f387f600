/*
 * Covers the settings dialog on the title and inside a save. It checks how sound, music and
 * language choices reach the screen and Config.json, and the exit and restart paths out of a save.
 * It also checks the game clock, which counts one per second but stops while a pausing dialog is
 * open.
 */
using Xunit;

public class SettingsTimeSoundTests
{
    [Fact]
    public void SettingsSwitchSoundMusicAndLanguageAndKeepThemAfterRestart()
    {
        using var game = new GameSession();
        string title = game.Run("call DialogManager.ShowSetting", "show DialogManager");
        // Without a loaded save the dialog offers neither exit nor restart.
        Assert.DoesNotContain("btnExit", title);
        Assert.DoesNotContain("btnRestart", title);
        Assert.Contains("txtTitle \"设置\"", title);

        // With effects and music off nothing is played, not even the requested background music,
        // and the dialog switches to English.
        string off = game.Run("click btnEffect", "click btnMusic", "click btnEN", "call BGMManager.PlayBGM Research", "show DialogSetting(Clone)");
        Assert.DoesNotContain("Sound:", off);
        Assert.Contains("txtTitle \"Setting\"", off);
        Assert.Contains("btnEffect [button] [image OffSprite]", off);
        Assert.Contains("txtButton \"OFF\"", off);

        // Switching both back on plays the click sound and the requested research music again.
        string on = game.Run("click btnEffect", "click btnMusic", "click btnCN");
        Assert.Contains("Sound: ResearchClip", on);
        Assert.Contains("Sound: ClickClip", on);

        // English and music off are what the restart reads back from Config.json, while effects
        // stay on.
        game.Run("click btnEN", "click btnMusic");
        game.Restart();
        Assert.False(Singleton<ConfigSaveFile>.Instance.IsChinese);
        Assert.False(Singleton<ConfigSaveFile>.Instance.IsMusicOn);
        Assert.True(Singleton<ConfigSaveFile>.Instance.IsAudioOn);
        Assert.Contains("\"isChinese\": false", game.File("Config.json"));
        Assert.Contains("txtButton \"OFF\"", game.Run("call DialogManager.ShowSetting", "show btnMusic"));
    }

    [Fact]
    public void TheSettingsDialogOpenedASecondTimeStillSwitchesTheLanguage()
    {
        using var game = new GameSession();
        game.NewGame();
        game.Run("call DialogManager.ShowSetting", "click btnEN", "click btnClose", "wait 0.2");
        // Opening the dialog a second time still switches the language back without an error.
        string again = game.Run("call DialogManager.ShowSetting", "click btnCN", "show txtTitle");
        Assert.DoesNotContain("Error", again);
        Assert.Contains("txtTitle \"设置\"", again);
    }

    [Fact]
    public void SettingsExitGoesToTitleAndRestartEndsTheSaveAfterConfirm()
    {
        using var game = new GameSession();
        game.NewGame();
        string exit = game.Run("call DialogManager.ShowSetting", "click btnExit", "wait 0.2");
        Assert.Contains("Scene: Game/Title/TitleScene", exit);
        // Exiting to title keeps the save, so it can still be continued.
        Assert.Equal("true", game.Run("call PlayerFileManager.IsPlayerFileExist").Split("= ")[1].Trim());

        game.Run("call PlayerFileManager.ReadLatestPlayerFile", "wait 0.2", "call DialogManager.ShowSetting", "click btnRestart");
        Assert.Contains("确定要重新开始游戏吗", game.Run("show DialogConfirm(Clone)"));
        // Confirming a restart marks the save dead in Index.json and returns to title, after which
        // no save counts as existing.
        string restart = game.Run("click DialogConfirm(Clone)/btnConfirm", "wait 0.2");
        Assert.Contains("Scene: Game/Title/TitleScene", restart);
        Assert.Contains("\"isDead\": true", game.File("Index.json"));
        Assert.Contains("= false", game.Run("call PlayerFileManager.IsPlayerFileExist"));
    }

    [Fact]
    public void GameTimeRunsWithASaveAndStandsStillWhileAPausingDialogIsOpen()
    {
        using var game = new GameSession();
        game.NewGame();
        int start = Singleton<GameTimeLoop>.Instance.CurrentTimeInInt;
        game.Run("wait 3");
        Assert.Equal(start + 3, Singleton<GameTimeLoop>.Instance.CurrentTimeInInt);

        // The rank dialog pauses the clock: five seconds pass with it open and the time stays put.
        game.Run("call DialogManager.ShowRank", "wait 5");
        Assert.Equal(start + 3, Singleton<GameTimeLoop>.Instance.CurrentTimeInInt);
        game.Run("click DialogRank(Clone)/btnClose", "wait 2");
        // Once it is closed, two seconds add two, and the clock value is saved.
        Assert.Equal(start + 5, Singleton<GameTimeLoop>.Instance.CurrentTimeInInt);
        Assert.Contains("\"currentTime\": " + (start + 5), game.File("Player0.json"));
    }
}
