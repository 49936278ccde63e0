/*
 * Checks what GiftManager does with answers from the activity: the GetNum flag, the PaySuccess ids
 * for cars, arenas, items, VIP and packs, and the ad reward. Each test builds scenes through Play,
 * which first destroys any kept GiftManager and clears PlayerPrefs, so results from one Play do
 * not reach the next. Effects are checked both in PlayerPrefs and in the menu and HUD objects on
 * screen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GiftManagerTests : SceneTest
{
    /// <summary>
    /// Names of the active cars, in array order.
    /// </summary>
    private static string[] CarsShown(Scene scene) => scene.Menu.Cars.Where(car => car.activeSelf).Select(car => car.name).ToArray();

    /// <summary>
    /// An arena counts as unlocked only when its button is enabled and its lock object is hidden.
    /// </summary>
    private static bool Unlocked(GameObject button, GameObject buttonLock) => button.GetComponent<Button>().enabled && !buttonLock.activeSelf;

    [Fact]
    public void FirstGiftManagerStaysAcrossScenesAndASecondIsDestroyed()
    {
        var first = Play().Gifts;
        var second = new GameObject("GiftManager").AddComponent<GiftManager>();
        Assert.True(second == null);
        // Only objects passed to DontDestroyOnLoad survive NewScene, so the first manager's object
        // can still be found by name.
        Engine.NewScene();
        Assert.True(first != null);
        Assert.Same(first, GiftManager.Instance);
        Assert.Same(first.gameObject, GameObject.Find("GiftManager"));
    }

    [Fact]
    public void ActivityAnswerToGetNumSetsTheABFlag()
    {
        Play();
        // Play clears Calls before building the scene, so the first recorded call is the GetNum
        // query, answered with GetNumAnswer.
        Assert.Equal(("GetNum", 0), (AndroidActivity.Calls[0], PlayerPrefs.GetInt("isHeiBao")));
        AndroidActivity.GetNumAnswer = "1";
        // A fresh Play with answer 1 is expected to store 1 in isHeiBao.
        Play();
        Assert.Equal(1, PlayerPrefs.GetInt("isHeiBao"));
    }

    [Fact]
    public void CarPurchasesShowTheCarsInTheMenu()
    {
        var scene = Play();
        // Id 3 is expected to mark car 3 owned and refresh the menu, so Car0 and Car3 show.
        scene.Gifts.PaySuccess("3");
        Assert.Equal(new[] { "Car0", "Car3" }, CarsShown(scene));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("OwnedCarIndex3"), PlayerPrefs.GetInt("PaySuccess3")));
        // Id 6 is expected to grant every car and to mark each id from 1 to 6 as bought.
        scene.Gifts.PaySuccess("6");
        Assert.Equal(6, CarsShown(scene).Length);
        Assert.All(Enumerable.Range(1, 6), i => Assert.Equal(1, PlayerPrefs.GetInt("PaySuccess" + i)));
    }

    [Fact]
    public void ArenaPurchasesUnlockTheirButtons()
    {
        var menu = Play().Menu;
        // Id 7 is expected to unlock only the second arena.
        GiftManager.Instance.PaySuccess("7");
        Assert.True(Unlocked(menu.arena2Button, menu.arena2ButtonLock));
        Assert.False(Unlocked(menu.arena3Button, menu.arena3ButtonLock));
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("Levels2_Unlocked"), PlayerPrefs.GetInt("Levels3_Unlocked")));

        menu = Play().Menu;
        // Id 9 is expected to unlock both arenas, set all three level counters to 10 and mark ids
        // 7 and 8 as bought too.
        GiftManager.Instance.PaySuccess("9");
        Assert.True(Unlocked(menu.arena2Button, menu.arena2ButtonLock) && Unlocked(menu.arena3Button, menu.arena3ButtonLock));
        Assert.Equal((10, 10, 10), (PlayerPrefs.GetInt("Game_LevelsUnlocked"), PlayerPrefs.GetInt("Game2_LevelsUnlocked"), PlayerPrefs.GetInt("Game3_LevelsUnlocked")));
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("PaySuccess7"), PlayerPrefs.GetInt("PaySuccess8"), PlayerPrefs.GetInt("PaySuccess9")));
    }

    [Fact]
    public void ItemPurchasesSetTheirPrefsAndDoubleTimeAddsToTheRunningClock()
    {
        var scene = Play();
        // Ids 10 to 12 set AddSpeed, Resurrection and DoubleTime; 12 also adds 300 seconds to the
        // running 300, so the HUD shows 10:0.
        foreach (var id in new[] { "10", "11", "12" })
        {
            scene.Gifts.PaySuccess(id);
        }
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("AddSpeed"), PlayerPrefs.GetInt("Resurrection"), PlayerPrefs.GetInt("DoubleTime")));
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("PaySuccess10"), PlayerPrefs.GetInt("PaySuccess11"), PlayerPrefs.GetInt("PaySuccess12")));
        Assert.Equal((600f, "10:0"), (scene.Hud.f_LastTime, scene.Hud.LastTime.text));
    }

    [Fact]
    public void VipAndPacksHideTheirButtonsAndGrantEverything()
    {
        var scene = Play();
        // VIP is expected to hide both VIP buttons, show the super gift and grant items 10 to 12.
        scene.Gifts.PaySuccess("14");
        Assert.False(scene.Hud.VipButton.activeSelf || scene.MenuInit.VipButton.activeSelf);
        Assert.True(scene.MenuInit.SuperBigGift.activeSelf);
        Assert.Equal((1, 1, 1, 1), (PlayerPrefs.GetInt("PaySuccess10"), PlayerPrefs.GetInt("PaySuccess11"), PlayerPrefs.GetInt("PaySuccess12"), PlayerPrefs.GetInt("PaySuccess14")));

        // Each pack gets its own Play so one cannot leak into the other; both grant cars, arenas
        // and items, only 15 shows the super gift and only 13 marks its own id.
        foreach (var pack in new[] { "13", "15" })
        {
            scene = Play();
            scene.Gifts.PaySuccess(pack);
            Assert.False(scene.Hud.VipButton.activeSelf || scene.MenuInit.VipButton.activeSelf);
            Assert.Equal(pack == "15", scene.MenuInit.SuperBigGift.activeSelf);
            Assert.Equal(6, CarsShown(scene).Length);
            Assert.True(Unlocked(scene.Menu.arena2Button, scene.Menu.arena2ButtonLock) && Unlocked(scene.Menu.arena3Button, scene.Menu.arena3ButtonLock));
            Assert.All(new[] { 1, 6, 9, 10, 11, 12, 14 }, i => Assert.Equal(1, PlayerPrefs.GetInt("PaySuccess" + i)));
            Assert.Equal(pack == "13" ? 1 : 0, PlayerPrefs.GetInt("PaySuccess13"));
        }
    }

    [Fact]
    public void PurchaseWithNeitherMenuNorGameOnScreenStillSetsPrefs()
    {
        var gifts = Play().Gifts;
        // After NewScene the HUD and menu objects are destroyed, and the handlers are expected to
        // store the prefs without them.
        Engine.NewScene();
        gifts.PaySuccess("13");
        gifts.PaySuccess("12");
        Assert.Equal((1, 1, 10), (PlayerPrefs.GetInt("PaySuccess13"), PlayerPrefs.GetInt("DoubleTime"), PlayerPrefs.GetInt("Game3_LevelsUnlocked")));
    }

    [Fact]
    public void AdRewardAddsCoinsAndTheMenuShowsThem()
    {
        var scene = Play();
        // Coins start at 5; the ad reward is expected to add 10000 and refresh the menu label.
        PlayerPrefs.SetInt("PlayerCoins", 5);
        scene.Gifts.HeiBaoADSuccess();
        Assert.Equal((10005, "10005"), (PlayerPrefs.GetInt("PlayerCoins"), scene.Menu.PlayerCoins.text));
    }
}
