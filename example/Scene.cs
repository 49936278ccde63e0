/*
 * Builds one copy of the objects that the tests and the command loop inspect, then renders them as
 * a single status line. The constructor creates the GiftManager first, then the HUD and its
 * boards, gameplay, the main menu and the menu init object. AddComponent runs Awake at once, while
 * Start waits for the first Engine.Frame. Screen reads the HUD clock, the active boards,
 * Time.timeScale and the menu state afresh on each call.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The objects that the game's scenes hold, made from the real classes and wired as the scenes wire them.
public class Scene
{
    public readonly GiftManager Gifts;
    public readonly GameInitScript Hud;
    public readonly TCS_GameplayHandler Gameplay;
    public readonly TCS_MenuHandlerMainMenu Menu;
    public readonly MenuInitScript MenuInit;

    public Scene()
    {
        Gifts = new GameObject("GiftManager").AddComponent<GiftManager>();
        Hud = new GameObject("GameInit").AddComponent<GameInitScript>();
        Hud.VipButton = new GameObject("VipButton");
        // The VIP button carries its own Text, whose alpha Screen reads to tell whether the label
        // is shown.
        Hud.VipButton.AddComponent<Text>().text = "VIP";
        Hud.DoubleTimeBoard = Board("DoubleTimeBoard");
        Hud.ResurrectionBoard = Board("ResurrectionBoard");
        Hud.AddSpeedBoard = Board("AddSpeedBoard");
        Hud.GroundBoard = Board("GroundBoard");
        Hud.LastTime = new GameObject("LastTime").AddComponent<Text>();
        Gameplay = new GameObject("Gameplay").AddComponent<TCS_GameplayHandler>();
        Gameplay.GameOverBoard = Board("GameOverBoard");

        Menu = new GameObject("MainMenu").AddComponent<TCS_MenuHandlerMainMenu>();
        Menu.arena2Button = new GameObject("Arena2Button");
        // Arena buttons start disabled and their lock objects start active, which Screen reports
        // as locked until a purchase changes them.
        Menu.arena2Button.AddComponent<Button>().enabled = false;
        Menu.arena2ButtonLock = new GameObject("Arena2ButtonLock");
        Menu.arena3Button = new GameObject("Arena3Button");
        Menu.arena3Button.AddComponent<Button>().enabled = false;
        Menu.arena3ButtonLock = new GameObject("Arena3ButtonLock");
        // Six cars named Car0 to Car5; SpawnCar keeps Car0 shown and shows the rest by
        // PlayerPrefs.
        Menu.Cars = Enumerable.Range(0, 6).Select(i => new GameObject("Car" + i)).ToArray();
        Menu.PlayerCoins = new GameObject("PlayerCoins").AddComponent<Text>();
        // These calls must follow the assignments above: SpawnCar reads Cars and DisplayingUI
        // writes PlayerCoins.
        Menu.SpawnCar();
        Menu.DisplayingUI();
        MenuInit = new GameObject("MenuInit").AddComponent<MenuInitScript>();
        MenuInit.VipButton = new GameObject("MenuVipButton");
        MenuInit.SuperBigGift = new GameObject("SuperBigGift");
    }

    /// <summary>
    /// Offer and game-over boards start inactive, so Screen lists none until something shows them.
    /// </summary>
    private static GameObject Board(string name)
    {
        var board = new GameObject(name);
        board.SetActive(false);
        return board;
    }

    // One line of what the screen shows.
    public string Screen()
    {
        var clock = Hud.LastTime;
        var boards = new[] { Hud.DoubleTimeBoard, Hud.ResurrectionBoard, Hud.AddSpeedBoard, Hud.GroundBoard }
            .Where(board => board.activeSelf).Select(board => board.name);
        var cars = Menu.Cars.Where(car => car.activeSelf).Select(car => car.name);
        // A green channel of exactly 0 marks the clock red and an alpha of 0 hides it, so a
        // blinking red clock alternates between shown red and hidden red.
        return $"clock {clock.text} {(clock.color.a > 0 ? "shown" : "hidden")}{(clock.color.g == 0 ? " red" : "")}"
            + $" | VIP label {(Hud.VipButton.activeSelf && Hud.VipButton.GetComponent<Text>().color.a > 0 ? "shown" : "hidden")}"
            + $" | boards: {string.Join(",", boards.DefaultIfEmpty("none"))}"
            + $" | time {(Time.timeScale == 0 ? "paused" : "running")}"
            + (Gameplay.GameOverBoard.activeSelf ? " | GAME OVER" : "")
            + $" | menu: coins {Menu.PlayerCoins.text}, arena2 {Lock(Menu.arena2ButtonLock)}, arena3 {Lock(Menu.arena3ButtonLock)}, cars {string.Join(",", cars)}";
    }

    private static string Lock(GameObject buttonLock) => buttonLock.activeSelf ? "locked" : "open";
}
