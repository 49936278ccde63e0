/*
 * Keeps one persistent object that applies purchase and reward results to saved game state. Start
 * asks the current Android activity for GetNum, and GetNum, PaySuccess and HeiBaoADSuccess write
 * PlayerPrefs keys. When the matching scene objects exist, they also update
 * TCS_MenuHandlerMainMenu, GameInitScript and MenuInitScript right away. PaySuccess maps each
 * product index to the OwnedCarIndex, Levels, AddSpeed, Resurrection, DoubleTime and PaySuccess
 * keys that GameInitScript and the menus read back, so key names here and there must match
 * exactly.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class GiftManager : MonoBehaviour {
    /// <summary>
    /// Holds the first GiftManager; each later copy destroys itself in Awake.
    /// </summary>
    public static GiftManager Instance = null;
    private static Dictionary<string, int> bt = null;
    void Awake()
    {
        // The first instance survives scene loads, and any duplicate is destroyed. Destroy takes
        // effect at the end of the frame, so the rest of Awake still runs for the duplicate.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);//保持script可以切换场景存在  
        }
        else
        {
            Destroy(this.gameObject);
        }
        // Written on every Awake, by the surviving object and by duplicates alike, so FirstEnter
        // is 1 from the first launch on.
        PlayerPrefs.SetInt("FirstEnter", 1);
    }

    void Start()
    {
        // Calls the activity's GetNum method, which returns nothing here; the GetNum method below
        // only stores the index string it is given.
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("GetNum");
            }
        }
    }
    public void  GetNum(string index)
    {
        // Only exactly "0" stores 0; any other string, null included, stores 1.
        if(index == "0")
        {
            PlayerPrefs.SetInt("isHeiBao", 0); //A
        }
        else
        {
            PlayerPrefs.SetInt("isHeiBao", 1); //B
        }
    }
    /// <summary>
    /// Receives a product index as a string and saves what it grants; the PaySuccess&lt;n&gt; flags
    /// record a purchase and are what GameInitScript checks before offering or applying an item.
    /// </summary>
    public void  PaySuccess(string index)
    {
        Debug.Log("PaySuccess" + index);
        // An index matching no case skips the switch, so only the log line runs and nothing is
        // saved.
        switch (index)
        {
            case "1":
                // Cases 1 to 5 build both keys from index, so "3" writes OwnedCarIndex3 and
                // PaySuccess3; SpawnCar runs only while a main menu instance exists.
                PlayerPrefs.SetInt("OwnedCarIndex" + index, 1);
                //购买冰淇淋车
                if(TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.SpawnCar();
                }
                PlayerPrefs.SetInt("PaySuccess" + index, 1);
                break;
            case "2":
                PlayerPrefs.SetInt("OwnedCarIndex" + index, 1);
                //购买冰淇淋车
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.SpawnCar();
                }
                PlayerPrefs.SetInt("PaySuccess" + index, 1);
                break;
            case "3":
                PlayerPrefs.SetInt("OwnedCarIndex" + index, 1);
                //购买冰淇淋车
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.SpawnCar();
                }
                PlayerPrefs.SetInt("PaySuccess" + index, 1);
                break;
            case "4":
                PlayerPrefs.SetInt("OwnedCarIndex" + index, 1);
                //购买冰淇淋车
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.SpawnCar();
                }
                PlayerPrefs.SetInt("PaySuccess" + index, 1);
                break;
            case "5":
                PlayerPrefs.SetInt("OwnedCarIndex" + index, 1);
                //购买冰淇淋车
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.SpawnCar();
                }
                PlayerPrefs.SetInt("PaySuccess" + index, 1);
                break;
            case "6":
                // Case 6 grants all five cars at once and also marks PaySuccess1 to PaySuccess5
                // alongside its own PaySuccess6.
                PlayerPrefs.SetInt("OwnedCarIndex1", 1);
                PlayerPrefs.SetInt("OwnedCarIndex2", 1);
                PlayerPrefs.SetInt("OwnedCarIndex3", 1);
                PlayerPrefs.SetInt("OwnedCarIndex4", 1);
                PlayerPrefs.SetInt("OwnedCarIndex5", 1);
                //购买所有冰淇淋车
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.SpawnCar();
                }
                PlayerPrefs.SetInt("PaySuccess1", 1);
                PlayerPrefs.SetInt("PaySuccess2", 1);
                PlayerPrefs.SetInt("PaySuccess3", 1);
                PlayerPrefs.SetInt("PaySuccess4", 1);
                PlayerPrefs.SetInt("PaySuccess5", 1);
                PlayerPrefs.SetInt("PaySuccess6", 1);
                break;
            case "7":
                // Each arena unlock saves the key and, if the main menu is open, enables that
                // arena's button and hides its lock overlay at once.
                PlayerPrefs.SetInt("Levels2_Unlocked", 1);//解锁第二关
                PlayerPrefs.SetInt("PaySuccess7", 1);
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
                }
                break;
            case "8":
                PlayerPrefs.SetInt("Levels3_Unlocked", 1);//解锁第三关
                PlayerPrefs.SetInt("PaySuccess8", 1);
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
                }
                
                break;
            case "9":
                PlayerPrefs.SetInt("Levels2_Unlocked", 1);//解锁第二关
                PlayerPrefs.SetInt("Levels3_Unlocked", 1);//解锁第三关

                // Case 9 also sets the unlocked level count to 10 for all three modes and marks
                // codes 7 and 8 as bought.
                PlayerPrefs.SetInt("Game_LevelsUnlocked", 10);
                PlayerPrefs.SetInt("Game2_LevelsUnlocked", 10);
                PlayerPrefs.SetInt("Game3_LevelsUnlocked", 10);
                PlayerPrefs.SetInt("PaySuccess7", 1);
                PlayerPrefs.SetInt("PaySuccess8", 1);
                PlayerPrefs.SetInt("PaySuccess9", 1);
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
                    TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
                }
                break;
            case "10":
                PlayerPrefs.SetInt("AddSpeed", 1);
                PlayerPrefs.SetInt("PaySuccess10", 1);
                //购买道路加速道具
                break;
            case "11":
                PlayerPrefs.SetInt("Resurrection", 1);
                PlayerPrefs.SetInt("PaySuccess11", 1);
                //购买复活道具
                break;
            case "12":
                // Mid-game, 300 seconds are added to the running clock and the label is redrawn at
                // once; outside a started game only the flags change, and GameInit gives 600
                // seconds when GameInitScript next starts.
                PlayerPrefs.SetInt("DoubleTime", 1);
                PlayerPrefs.SetInt("PaySuccess12", 1);
                if (TCS_GameplayHandler.Instance != null)
                {
                    if (TCS_GameplayHandler.Instance.isStartGame)
                    {
                        GameInitScript.Instance.f_LastTime += 300;
                        GameInitScript.Instance.LastTime.text = Mathf.FloorToInt(GameInitScript.Instance.f_LastTime) / 60 + ":" + Mathf.FloorToInt(GameInitScript.Instance.f_LastTime) % 60; //这是对时间的转换
                    }
                }
            break;

            case "13":
                // Case 13 combines the car, arena, level and item grants, and hides the VIP and
                // big-gift buttons wherever those scripts exist.
                PlayerPrefs.SetInt("OwnedCarIndex1", 1);
                PlayerPrefs.SetInt("OwnedCarIndex2", 1);
                PlayerPrefs.SetInt("OwnedCarIndex3", 1);
                PlayerPrefs.SetInt("OwnedCarIndex4", 1);
                PlayerPrefs.SetInt("OwnedCarIndex5", 1);
                //购买所有冰淇淋车
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.SpawnCar();
                }

                PlayerPrefs.SetInt("Levels2_Unlocked", 1);//解锁第二关
                PlayerPrefs.SetInt("Levels3_Unlocked", 1);//解锁第三关
                PlayerPrefs.SetInt("Game_LevelsUnlocked", 10);
                PlayerPrefs.SetInt("Game2_LevelsUnlocked", 10);
                PlayerPrefs.SetInt("Game3_LevelsUnlocked", 10);
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
                    TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
                }

                PlayerPrefs.SetInt("AddSpeed", 1);
                PlayerPrefs.SetInt("Resurrection", 1);
                PlayerPrefs.SetInt("DoubleTime", 1);

                if (GameInitScript.Instance != null)
                {
                    GameInitScript.Instance.VipButton.SetActive(false);
                }
                if (MenuInitScript.Instance != null)
                {
                    MenuInitScript.Instance.VipButton.SetActive(false);
                    MenuInitScript.Instance.SuperBigGift.SetActive(false);
                }
                // i runs from 1 to 14, so PaySuccess14 is set too, which sends
                // GameInitScript.GameInit down its branch with 600 seconds and a free revive.
                for (int i=1;i<15;i++)
                {
                    PlayerPrefs.SetInt("PaySuccess"+i, 1);
                }
                break;

            case "14":

                // Case 14 sets the three item flags, their PaySuccess10, 11 and 12 markers and
                // PaySuccess14, which GameInit checks first; cars and levels are left alone.
                PlayerPrefs.SetInt("AddSpeed", 1);
                PlayerPrefs.SetInt("Resurrection", 1);
                PlayerPrefs.SetInt("DoubleTime", 1);
                PlayerPrefs.SetInt("PaySuccess10", 1);
                PlayerPrefs.SetInt("PaySuccess11", 1);
                PlayerPrefs.SetInt("PaySuccess12", 1);
                PlayerPrefs.SetInt("PaySuccess14", 1);

                if (GameInitScript.Instance != null)
                {
                    GameInitScript.Instance.VipButton.SetActive(false);
                }
                if (MenuInitScript.Instance != null)
                {
                    MenuInitScript.Instance.VipButton.SetActive(false);
                }
                break;

            case "15":

                // Case 15 repeats case 14, then the grants of cases 7, 6 and 9 in that order, so
                // the arena 2 lines run twice with the same result.
                PlayerPrefs.SetInt("AddSpeed", 1);
                PlayerPrefs.SetInt("Resurrection", 1);
                PlayerPrefs.SetInt("DoubleTime", 1);
                PlayerPrefs.SetInt("PaySuccess10", 1);
                PlayerPrefs.SetInt("PaySuccess11", 1);
                PlayerPrefs.SetInt("PaySuccess12", 1);
                PlayerPrefs.SetInt("PaySuccess14", 1);

                if (GameInitScript.Instance != null)
                {
                    GameInitScript.Instance.VipButton.SetActive(false);
                }
                if (MenuInitScript.Instance != null)
                {
                    MenuInitScript.Instance.VipButton.SetActive(false);
                }

                PlayerPrefs.SetInt("Levels2_Unlocked", 1);//解锁第二关
                PlayerPrefs.SetInt("PaySuccess7", 1);
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
                }



                PlayerPrefs.SetInt("OwnedCarIndex1", 1);
                PlayerPrefs.SetInt("OwnedCarIndex2", 1);
                PlayerPrefs.SetInt("OwnedCarIndex3", 1);
                PlayerPrefs.SetInt("OwnedCarIndex4", 1);
                PlayerPrefs.SetInt("OwnedCarIndex5", 1);
                //购买所有冰淇淋车
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.SpawnCar();
                }
                PlayerPrefs.SetInt("PaySuccess1", 1);
                PlayerPrefs.SetInt("PaySuccess2", 1);
                PlayerPrefs.SetInt("PaySuccess3", 1);
                PlayerPrefs.SetInt("PaySuccess4", 1);
                PlayerPrefs.SetInt("PaySuccess5", 1);
                PlayerPrefs.SetInt("PaySuccess6", 1);
                PlayerPrefs.SetInt("Levels2_Unlocked", 1);//解锁第二关
                PlayerPrefs.SetInt("Levels3_Unlocked", 1);//解锁第三关
                PlayerPrefs.SetInt("Game_LevelsUnlocked", 10);
                PlayerPrefs.SetInt("Game2_LevelsUnlocked", 10);
                PlayerPrefs.SetInt("Game3_LevelsUnlocked", 10);
                PlayerPrefs.SetInt("PaySuccess7", 1);
                PlayerPrefs.SetInt("PaySuccess8", 1);
                PlayerPrefs.SetInt("PaySuccess9", 1);
                if (TCS_MenuHandlerMainMenu.Instance != null)
                {
                    TCS_MenuHandlerMainMenu.Instance.arena2Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena2ButtonLock.SetActive(false);
                    TCS_MenuHandlerMainMenu.Instance.arena3Button.GetComponent<Button>().enabled = true;
                    TCS_MenuHandlerMainMenu.Instance.arena3ButtonLock.SetActive(false);
                }



                break;
        }
    }
    public void HeiBaoADSuccess()
    {
        // GetInt gives 0 for a missing key, so the first reward leaves PlayerCoins at 10000;
        // DisplayingUI then refreshes the menu when one is loaded.
        PlayerPrefs.SetInt("PlayerCoins", PlayerPrefs.GetInt("PlayerCoins") + 10000);
        if (TCS_MenuHandlerMainMenu.Instance != null)
        {
            TCS_MenuHandlerMainMenu.Instance.DisplayingUI();
        }
    }
}
