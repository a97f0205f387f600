/*
 * Drives a GameSession through money losses into the bankruptcy dialog and checks both ways out of
 * it. One is the bank loan, which needs a video and is offered only a limited number of times; the
 * other is giving up, which marks the save dead and returns to the title. Each test starts a fresh
 * session.
 */
using Xunit;

public class BankruptcyTests
{
    [Fact]
    public void FallingBelowTheLineOpensTheBankruptDialogWithTheBanksLoanOverAPausedGame()
    {
        using var game = new GameSession();
        game.NewGame();
        // The second test's figures put a new game's money at 50000, so this 70000 loss leaves
        // -20000 without the dialog, and the single unit lost next tips it over.
        Assert.DoesNotContain("DialogBankruptNew", game.Run("call PlayerData.MinusPlayerMoney 70000", "show DialogManager"));
        string dialog = game.Run("call PlayerData.MinusPlayerMoney 1", "show DialogManager");
        Assert.Contains("txtLoan \"接受银行的50K贷款\"", dialog);
        Assert.Contains("txtDescLoan \"6个月后需要还55K\\n(本金+10%利息)\"", dialog);
        Assert.DoesNotContain("PanelPurchase", dialog);
        Assert.False(Singleton<GameTimeLoop>.Instance.IsLoopStart);
        Assert.Equal(1, GameSession.Player.BankruptCount);

        // A further loss while the dialog is already open does not count a second bankruptcy.
        game.Run("call PlayerData.MinusPlayerMoney 1000");
        Assert.Equal(1, GameSession.Player.BankruptCount);
        // The dialog is closed and the language switched to English before the latest save is
        // reloaded, so the next bankruptcy dialog can be checked for its English button text.
        game.Run("click DialogBankruptNew(Clone)/btnClose", "wait 0.2", "call ConfigSaveFile.IsChinese false");
        game.Run("call PlayerFileManager.ReadLatestPlayerFile");
        Assert.Contains("Bankrupt and start again", game.Run("call DialogManager.ShowBankrupt", "show txtBankruptBtn"));
    }

    [Fact]
    public void TheLoanAfterItsVideoAddsTheMoneyClosesTheDialogAndIsChargedOnceMonthsLater()
    {
        using var game = new GameSession();
        game.NewGame();
        game.Run("call PlayerData.MinusPlayerMoney 80000", "click btnLoan", "wait 0.2");
        Assert.DoesNotContain("DialogBankruptNew", game.Run("show DialogManager"));
        Assert.True(Singleton<GameTimeLoop>.Instance.IsLoopStart);
        // 50000 starting money, minus 80000, plus the 50000 loan, gives 20000.
        Assert.Equal(20000, GameSession.Player.CurrentData.currentMoney);
        // The loan is recorded as the 55000 to repay and the 6 that the dialog text also shows.
        Assert.Equal("55000-6", GameSession.Player.CurrentData.CurrentLoan);

        // Shrinking the time step lets the wait below cover the repayment in a fraction of real
        // time; the wait is the loan constant times 16, plus one, divided by ten.
        ConstantData.A_SEC = 0.1f;
        game.Run("wait " + (ConstantData.LOAN_REWARED_TIME * 16 + 1) / 10f);
        // 20000 - 55000 = -35000 once the repayment is charged, and the loan record is cleared.
        Assert.Equal(-35000, GameSession.Player.CurrentData.currentMoney);
        Assert.Equal(string.Empty, GameSession.Player.CurrentData.CurrentLoan);
        // Five more seconds leave the money unchanged, so the repayment is taken only once.
        game.Run("wait 5");
        Assert.Equal(-35000, GameSession.Player.CurrentData.currentMoney);
    }

    [Fact]
    public void TheLoanWaitsForAVideoAndIsGoneOnceTheTableIsUsedUp()
    {
        using var game = new GameSession();
        game.NewGame();
        game.Run("call AdsManager.AdsAvailable false", "call PlayerData.MinusPlayerMoney 80000");
        // With no video available, the loan button is shown but disabled.
        Assert.Contains("btnLoan [button, disabled]", game.Run("show DialogBankruptNew(Clone)"));
        game.Run("call AdsManager.AdsAvailable true", "click btnLoan", "wait 0.2");
        // A second loss and loan are followed by a third loss; after two loans, the third dialog
        // offers only bankruptcy.
        game.Run("call PlayerData.MinusPlayerMoney 80000", "click btnLoan", "wait 0.2", "call PlayerData.MinusPlayerMoney 200000");
        Assert.Equal(3, GameSession.Player.BankruptCount);
        string used = game.Run("show DialogBankruptNew(Clone)");
        Assert.DoesNotContain("PanelLoan", used);
        Assert.Contains("PanelBankrupt [button]", used);
    }

    [Fact]
    public void BankruptingMarksTheSaveDeadAndGoesToTheTitleWithTheCommonMusic()
    {
        using var game = new GameSession();
        game.NewGame();
        game.Run("call PlayerData.MinusPlayerMoney 80000", "call BGMManager.PlayBGM Research");
        string run = game.Run("click btnBankrupt", "wait 0.2");
        Assert.Contains("Sound: CommonClip", run);
        Assert.Contains("Scene: Game/Title/TitleScene", run);
        // Going bankrupt marks the save index dead, and no player file is reported afterwards.
        Assert.Contains("\"isDead\": true", game.File("Index.json"));
        Assert.Contains("= false", game.Run("call PlayerFileManager.IsPlayerFileExist"));
    }
}
