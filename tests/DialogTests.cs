/*
 * Checks how DialogManager opens its dialogs: which ones pause the game loop, and how pop-ups
 * queue behind a pausing dialog and then show one at a time. It also checks how the confirm,
 * video, tip, flash, item and firing dialogs run their actions or close on their own. Open dialogs
 * are found as (Clone) children in the text of the DialogManager tree. Actions are passed by name,
 * and a run one prints "Action act ran".
 */
using Xunit;

public class DialogTests
{
    [Theory]
    [InlineData("ShowRaiseMark2", "txtTitle \"员工涨薪了!\"")]
    [InlineData("ShowFireEmployee 1", "txtContent \"确定要解雇这名员工吗?\"")]
    [InlineData("ShowPermit {\"Name\":\"Switch\"}", "txtName \"Switch\"")]
    [InlineData("ShowGameReady {\"name\":\"Dragon\"}", "txtName \"Dragon\"")]
    [InlineData("ShowGameReview {\"name\":\"Dragon\"}", "txtName \"Dragon\"")]
    [InlineData("ShowArhieveDialog {\"id\":9,\"nameCN\":\"大亨\",\"fame\":3,\"rewardSC\":4}", "txtReward \"名气+3 科技点+4\"")]
    public void EachShowOpensItsDialogWhichPausesTheGameUntilClosed(string call, string shown)
    {
        using var game = new GameSession();
        game.NewGame();
        string dialog = game.Run("call DialogManager." + call, "show DialogManager");
        Assert.Contains(shown, dialog);
        Assert.False(Singleton<GameTimeLoop>.Instance.IsLoopStart);
        game.Run("click btnClose", "wait 0.2");
        // Once the dialog is closed, no clone remains under DialogManager and the loop runs again.
        Assert.DoesNotContain("(Clone)", game.Run("show DialogManager"));
        Assert.True(Singleton<GameTimeLoop>.Instance.IsLoopStart);
    }

    [Fact]
    public void PopUpsWaitForThePausingDialogThenShowOneAfterAnother()
    {
        using var game = new GameSession();
        game.NewGame();
        // The setting dialog pauses the game, so the hint and the news panel wait in line behind
        // it.
        game.Run("call DialogManager.ShowSetting", "call DialogManager.ShowHint \"first\" true", "call DialogManager.ShowNewsPanel \"second\"");
        // A full second passes without the hint appearing while settings stay open.
        Assert.DoesNotContain("first", game.Run("wait 1", "show DialogManager"));

        // Closing settings brings up only the first queued pop-up, the hint, which here also shows
        // imgReady.
        string hint = game.Run("click DialogSetting(Clone)/btnClose", "wait 0.3", "show DialogManager");
        Assert.Contains("txtContent \"first\"", hint);
        Assert.Contains("imgReady", hint);
        Assert.DoesNotContain("second", hint);
        // A notice asked for now joins the queue instead of showing at once.
        Assert.DoesNotContain("txtContent \"third\"", game.Run("call DialogManager.ShowCommonNotice \"Tip\" \"third\" act", "show DialogManager"));

        // Closing each pop-up shows the next in the order they were asked for; the notice appears
        // as PanelTutorial, and its confirm runs its action.
        Assert.Contains("txtContent \"second\"", game.Run("click DialogHint(Clone)/btnClose", "wait 0.3", "show DialogManager"));
        Assert.Contains("txtContent \"third\"", game.Run("click PanelNews(Clone)/btnClose", "wait 0.3", "show DialogManager"));
        Assert.Contains("Action act ran", game.Run("click PanelTutorial(Clone)/btnConfirm", "wait 0.2"));
        Assert.DoesNotContain("(Clone)", game.Run("show DialogManager"));
    }

    [Fact]
    public void ConfirmRunsItsActionOnlyOnConfirmAndSwitchesToTheVideoLabel()
    {
        using var game = new GameSession();
        // Cancel closes the confirm without running the action.
        string cancel = game.Run("call DialogManager.ShowConfirm \"Title\" \"Body\" act", "click btnCancel", "wait 0.2");
        Assert.DoesNotContain("ran", cancel);
        // Passing "#VWatch" as the label swaps the normal confirm text for txtSpConfirm.
        Assert.Contains("txtContent \"Body\"", game.Run("call DialogManager.ShowConfirm \"Title\" \"Body\" act \"#VWatch\"", "show DialogConfirm(Clone)"));
        Assert.Contains("txtSpConfirm", game.Run("show DialogConfirm(Clone)"));
        Assert.DoesNotContain("txtConfirm", game.Run("show DialogConfirm(Clone)"));
        Assert.Contains("Action act ran", game.Run("click btnConfirm", "wait 0.2"));
        Assert.DoesNotContain("DialogConfirm", game.Run("show DialogManager"));
    }

    [Fact]
    public void SponsorVideoRunsItsActionAfterTheVideoAndWaitsForOne()
    {
        using var game = new GameSession();
        // With no video available, the sponsor dialog's confirm is disabled; once it is enabled,
        // the action runs only after the Boost video finishes.
        string none = game.Run("call AdsManager.AdsAvailable false", "call DialogManager.ShowSponsorVideo \"T\" \"C\" act \"Watch\" \"No\" Boost", "show btnConfirm");
        Assert.Contains("btnConfirm [button, disabled]", none);
        string watched = game.Run("call AdsManager.AdsAvailable true", "click btnConfirm", "wait 0.2");
        Assert.Contains("Video ad: Boost finished", watched);
        Assert.Contains("Action act ran", watched);
        Assert.DoesNotContain("DialogSponsorVideo", game.Run("show DialogManager"));
    }

    [Fact]
    public void TipsRunTheirActionAndTheTitledOneCanHideItsClose()
    {
        using var game = new GameSession();
        Assert.Contains("txtTitle \"Unlock\"", game.Run("call DialogManager.ShowHint \"c\" \"OK\" act \"Unlock\"", "show DialogHint(Clone)"));
        Assert.Contains("Action act ran", game.Run("click DialogHint(Clone)/btnConfirm", "wait 0.2"));
        Assert.Contains("Action act ran", game.Run("call DialogManager.ShowTips \"T\" \"Body\" act", "click btnConfirm"));
        // The final false leaves the titled tip without a close button.
        string titled = game.Run("wait 0.2", "call DialogManager.ShowTipsTitle \"Title\" \"Body\" act \"Go\" false", "show DialogManager");
        Assert.Contains("txtParent \"Go\"", titled);
        Assert.DoesNotContain("btnClose", titled);
    }

    [Fact]
    public void FlashFadesAfterASecondAndGetItemClosesAfterFive()
    {
        using var game = new GameSession();
        // The flash is still up after one second and gone after two.
        Assert.Contains("txtContent \"Saved\"", game.Run("call DialogManager.ShowFlash \"Saved\"", "wait 1", "show DialogManager"));
        Assert.DoesNotContain("DialogFlash", game.Run("wait 1", "show DialogManager"));

        // The item dialog is still up after four seconds and gone by 5.2.
        string item = game.Run("call DialogManager.ShowGetItem Coin \"Gold\"", "wait 4", "show DialogManager");
        Assert.Contains("txtName \"Gold\"", item);
        Assert.Contains("[image Coin]", item);
        Assert.DoesNotContain("DialogGetItem", game.Run("wait 1.2", "show DialogManager"));
    }

    [Fact]
    public void FiringAskedFromTheFireButtonRemovesTheStaffMember()
    {
        using var game = new GameSession();
        game.NewGame();
        game.Run("call PlayerData.HireStuff {\"id\":5,\"iconID\":1,\"Salary\":1000}");
        // The fire button opens a second confirm, and the staff member stays until that confirm is
        // clicked.
        game.Run("call DialogManager.ShowFire {\"x\":10,\"y\":20} 5", "click btnFire", "wait 0.2");
        Assert.Contains("txtContent \"确定要解雇这名员工吗?\"", game.Run("show DialogManager"));
        Assert.Single(GameSession.Player.CurrentData.stuffList);
        game.Run("click DialogFireConfirm(Clone)/btnConfirm", "wait 0.2");
        Assert.Empty(GameSession.Player.CurrentData.stuffList);
        Assert.DoesNotContain("DialogFire", game.Run("show DialogManager"));
    }
}
