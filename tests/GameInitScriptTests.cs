using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameInitScriptTests : SceneTest
{
    [Fact]
    public void RoundIsSetUpFromWhatWasBought()
    {
        var hud = Play().Hud;
        // With nothing bought the test expects 300 seconds, no resurrection and a visible VIP
        // button; id 12 doubles the time to 600, 11 grants resurrection, and 14 grants both and
        // hides VIP.
        Assert.Equal((300f, false, true), (hud.f_LastTime, hud.canResurrection, hud.VipButton.activeSelf));
        hud = Play("12").Hud;
        Assert.Equal((600f, false), (hud.f_LastTime, hud.canResurrection));
        hud = Play("11").Hud;
        Assert.Equal((300f, true), (hud.f_LastTime, hud.canResurrection));
        hud = Play("14").Hud;
        Assert.Equal((600f, true, false), (hud.f_LastTime, hud.canResurrection, hud.VipButton.activeSelf));
    }

    [Fact]
    public void ClockCountsDownBlinksRedInTheLastMinuteAndStandsStillWhilePaused()
    {
        var clock = Play().Hud.LastTime;
        // 61 seconds off 300 leaves 239, shown as 3:59 in white at full alpha.
        Engine.Frame(61);
        Assert.Equal("3:59", clock.text);
        Assert.Equal(new Color(255, 255, 255, 255), clock.color);
        GameInitScript.Instance.ShowBoardPause();
        // While paused, timeScale is 0, so the 100-second frame gives zero deltaTime and the clock
        // stays put.
        Engine.Frame(100);
        Assert.Equal("3:59", clock.text);
        GameInitScript.Instance.CloseBoardContinue();
        // 239 minus 180 leaves 59 seconds, inside the last minute.
        Engine.Frame(180);
        Assert.Equal("0:59", clock.text);
        var colors = new List<Color>();
        // Zero-second frames still run Update, so the test expects the blink to advance per frame
        // and show both opaque and transparent red within 22 frames.
        for (int frame = 0; frame < 22; frame++)
        {
            Engine.Frame(0);
            colors.Add(clock.color);
        }
        Assert.Contains(new Color(255, 0, 0, 255), colors);
        Assert.Contains(new Color(255, 0, 0, 0), colors);
    }

    [Fact]
    public void TimeOutResurrectsOnceForFreeThenEndsTheRound()
    {
        var scene = Play("11");
        // With resurrection bought, running past 300 seconds is expected to refill the clock once
        // and spend the flag, leaving 299 after 301 seconds.
        Engine.Frame(301);
        Assert.Equal((299f, false), (scene.Hud.f_LastTime, scene.Hud.canResurrection));
        // A second timeout, with nothing left to use, is expected to end the round without
        // offering the resurrection board.
        Engine.Frame(300);
        Assert.True(scene.Gameplay.GameOverBoard.activeSelf);
        Assert.False(scene.Gameplay.isStartGame);
        Assert.False(scene.Hud.ResurrectionBoard.activeSelf);
    }

    [Fact]
    public void TimeOutWithoutResurrectionBoughtOffersItAndPauses()
    {
        var scene = Play();
        // Without id 11 the timeout is expected to show the resurrection offer and pause instead
        // of ending the round.
        Engine.Frame(301);
        Assert.True(scene.Hud.ResurrectionBoard.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(scene.Gameplay.GameOverBoard.activeSelf);
    }

    [Fact]
    public void VipLabelBlinksWhileShown()
    {
        var label = Play().Hud.VipButton.GetComponent<Text>();
        var alphas = new List<float>();
        // 44 zero-second frames give the expected blink room to reach both alpha 0 and 255.
        for (int frame = 0; frame < 44; frame++)
        {
            Engine.Frame(0);
            alphas.Add(label.color.a);
        }
        Assert.Contains(0f, alphas);
        Assert.Contains(255f, alphas);
    }

    [Fact]
    public void OfferBoardsPauseTimeUnlessTheirItemWasBought()
    {
        var hud = Play().Hud;
        // Each offer board is expected to pause time when shown, and CloseBoardContinue to restore
        // timeScale to 1.
        hud.ShowDoubleBoard();
        Assert.Equal((true, 0f), (hud.DoubleTimeBoard.activeSelf, Time.timeScale));
        hud.CloseBoardContinue();
        Assert.Equal(1, Time.timeScale);
        Assert.True(hud.ShowAddSpeedBoard());
        Assert.Equal((true, 0f), (hud.AddSpeedBoard.activeSelf, Time.timeScale));
        hud.ShowGroundBoard();
        Assert.True(hud.GroundBoard.activeSelf);

        // With ids 10 and 12 bought, the same calls show nothing, ShowAddSpeedBoard returns false
        // and time keeps running.
        hud = Play("10", "12").Hud;
        hud.ShowDoubleBoard();
        Assert.False(hud.ShowAddSpeedBoard());
        Assert.Equal((false, false, 1f), (hud.DoubleTimeBoard.activeSelf, hud.AddSpeedBoard.activeSelf, Time.timeScale));
    }

    [Fact]
    public void BuyButtonsAskTheActivityAndGrantOnlyWhenPaid()
    {
        var hud = Play().Hud;
        var buttons = new[] { ("BuyGroundGift", "9"), ("BuySpeedUp", "10"), ("BuyResurrection", "11"), ("BuyDoubleTime", "12"), ("BuyVip", "14") };
        foreach (var (method, id) in buttons)
        {
            // Pausing first shows which buttons resume time: all but BuyGroundGift are expected to
            // leave timeScale at 1.
            Time.timeScale = 0;
            GameObject.Find("GameInit").SendMessage(method);
            Assert.Equal("AndroidPay " + id, AndroidActivity.Calls[^1]);
            Assert.Equal(method == "BuyGroundGift" ? 0 : 1, Time.timeScale);
            Assert.Equal(0, PlayerPrefs.GetInt("PaySuccess" + id));
        }
        Assert.Equal(300f, hud.f_LastTime);

        AndroidActivity.Paid = true;
        hud.BuyDoubleTime();
        Assert.Equal((600f, "10:0"), (hud.f_LastTime, hud.LastTime.text));
        // Shipin is expected only to pass its argument on to the activity.
        hud.Shipin("1");
        Assert.Equal("shipin 1", AndroidActivity.Calls[^1]);
    }
}
