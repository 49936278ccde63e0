/*
 * Runs the in-round timer and the purchase prompts shown during play. Start calls GameInit, which
 * sets the starting time and the free revive from the PaySuccess flags in PlayerPrefs. While
 * TCS_GameplayHandler reports a started game, Update counts f_LastTime down, blinks the VIP label
 * and the clock, and on time-out either uses the revive, pauses and opens the resurrection board,
 * or ends the game. The Show methods pause by setting Time.timeScale to 0, and the Buy methods
 * resume it before passing a product code to the current Android activity. GiftManager later
 * writes the flags and changes f_LastTime and VipButton through Instance.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameInitScript : MonoBehaviour
{
    #region static
    /// <summary>
    /// Set in Awake with no duplicate check, so the last GameInitScript to wake is the one
    /// GiftManager reaches.
    /// </summary>
    public static GameInitScript Instance;
    #endregion
    #region public
    public GameObject VipButton;
    public GameObject DoubleTimeBoard;
    public GameObject ResurrectionBoard;
    public GameObject AddSpeedBoard;
    public GameObject GroundBoard;
    public Text LastTime;
    /// <summary>
    /// Seconds left in the round: GameInit sets it, Update counts it down, and GiftManager adds 300
    /// when extra time is bought mid-game.
    /// </summary>
    public float f_LastTime;
    /// <summary>
    /// One-shot free revive, cleared the first time the clock drops below zero.
    /// </summary>
    public bool canResurrection=false;
    #endregion

    #region private
    /// <summary>
    /// Blink phases: each flip swaps the text between hidden (alpha 0) and shown.
    /// </summary>
    private bool isBling;
    private bool isBlingVip;
    /// <summary>
    /// These count frames, not seconds: the VIP label flips every 21 frames and the clock every 11,
    /// and both keep counting while Time.timeScale is 0.
    /// </summary>
    private int TimeCount = 0;
    private int TimeCountVip = 0;
    #endregion
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameInit();
    }
    private void Update()
    {
        //闪烁
        if (VipButton.activeSelf)
        {
            TimeCountVip++;
            if(TimeCountVip > 20)
            {
                TimeCountVip = 0;
                if (isBlingVip)
                {
                    // Only the alpha differs between the two branches, so the label disappears and
                    // reappears while keeping its colour.
                    VipButton.GetComponentInChildren<Text>().color = new Color(255, 255, 0, 0);
                }
                else
                {
                    VipButton.GetComponentInChildren<Text>().color = new Color(255, 255, 0, 255);
                }
                isBlingVip = !isBlingVip;
            }
        }
        //倒计时
        if ((TCS_GameplayHandler.Instance != null) && (TCS_GameplayHandler.Instance.isStartGame))
        {
            // Time.deltaTime is 0 while Time.timeScale is 0, so the clock stands still whenever a
            // board has paused the game.
            f_LastTime -= Time.deltaTime;
            // Both parts use the floored seconds without zero padding: 125.7 gives 125, shown as
            // "2:5".
            LastTime.text = Mathf.FloorToInt(f_LastTime) / 60 + ":" + Mathf.FloorToInt(f_LastTime) % 60; //这是对时间的转换
            if (f_LastTime < 60)
            {
                // Only under 60 seconds does the clock blink, at the same frame-based pace as the
                // VIP label.
                TimeCount++;
                if (TimeCount > 10)
                {
                    TimeCount = 0;
                    if (isBling)
                    {
                        LastTime.color = new Color(255f, 0, 0, 0);
                    }
                    else
                    {
                        LastTime.color = new Color(255f, 0, 0, 255f);
                    }
                    isBling = !isBling;
                }
            }
            else
            {
                // Above 60 seconds the clock is set back to white, which also clears a red or
                // hidden state left from blinking before time was added.
                LastTime.color = new Color(255, 255, 255, 255);
            }
            if (f_LastTime < 0)//时间结束后游戏结束
            {
                if (canResurrection)//免费复活机会
                {
                    canResurrection = false;
                    // Adds to the current value instead of setting it, so an overshoot such as
                    // -0.02 becomes 299.98.
                    f_LastTime += 300;//重新增加五分钟
                }
                else
                {
                    if (PlayerPrefs.GetInt("PaySuccess11") == 0) //购买过复活不再弹框
                    {
                        ShowBoardPause();
                        ResurrectionBoard.SetActive(true);
                    }
                    else
                    {
                        // Clearing isStartGame after the game-over call keeps this whole block
                        // from running on later frames.
                        TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.GameOver);
                        TCS_GameplayHandler.Instance.isStartGame = false;
                    }
                    
                }
            }
        }
    }

    private void GameInit()
    {
        // A set PaySuccess14 flag hides VipButton, grants the revive and 600 seconds, and returns
        // before the other flags are read.
        if(PlayerPrefs.GetInt("PaySuccess14") == 1)
        {
            VipButton.SetActive(false);
            canResurrection = true; //获得免费复活机会
            f_LastTime = 600f; //时间翻倍
            return;
        }
        if (PlayerPrefs.GetInt("PaySuccess11") == 1)
        {
            canResurrection = true; //获得免费复活机会
        }
        // Without PaySuccess14, each flag counts on its own: PaySuccess11 alone gives the revive
        // with 300 seconds, PaySuccess12 alone gives 600 seconds with no revive.
        if (PlayerPrefs.GetInt("PaySuccess12")==1)
        {
            f_LastTime = 600f; //时间翻倍
        }
        else
        {
            f_LastTime = 300f; 
        }
    }
    /// <summary>
    /// Opens the double-time offer only while PaySuccess12 is unset; otherwise nothing happens and
    /// the game keeps running.
    /// </summary>
    public void ShowDoubleBoard()
    {
        //购买过时间不再弹出
        if(PlayerPrefs.GetInt("PaySuccess12") == 0)
        {
            ShowBoardPause();
            DoubleTimeBoard.SetActive(true);
        }
    }
    public void ShowGroundBoard()
    {
        GroundBoard.SetActive(true);
    }
    /// <summary>
    /// Returns true when it paused and opened the speed board, and false once PaySuccess10 is set,
    /// so the caller can tell whether the offer appeared.
    /// </summary>
    public bool ShowAddSpeedBoard()
    {
        if (PlayerPrefs.GetInt("PaySuccess10") == 0)
        {
            ShowBoardPause();
            AddSpeedBoard.SetActive(true);
            return true;
        }
        return false;
    }
    public void ShowBoardPause()
    {
        Time.timeScale = 0; //时间暂停
    }
    /// <summary>
    /// Undoes ShowBoardPause; Update's countdown resumes on the next frame.
    /// </summary>
    public void CloseBoardContinue()
    {
        Time.timeScale = 1; //时间开启
    }
    public void Shipin(string a)
    {
        // Reaches the running activity through UnityPlayer.currentActivity and calls its shipin
        // method with a; this needs the Android player.
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("shipin", a); //激励视频广告
            }
        }
    }
    /// <summary>
    /// Unlike the other Buy methods, this leaves Time.timeScale unchanged, matching
    /// ShowGroundBoard, which does not pause.
    /// </summary>
    public void BuyGroundGift()
    {
       
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("AndroidPay", "9"); //购买场景
            }
        }
    }
    public void BuySpeedUp()
    {
        // Resumes before the call because the offering board was opened through ShowBoardPause;
        // this method does not wait for a result, and the flags it depends on are written by
        // GiftManager.PaySuccess.
        Time.timeScale = 1; //时间开启
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("AndroidPay", "10"); //购买对应商品
            }
        }
    }
    public void BuyResurrection()
    {
        Time.timeScale = 1; //时间开启
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("AndroidPay", "11"); //购买对应商品
            }
        }
    }
    public void BuyDoubleTime()
    {
        Time.timeScale = 1; //时间开启
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("AndroidPay", "12"); //购买对应商品
            }
        }
    }
    public void BuyVip()
    {
        Time.timeScale = 1; //时间开启
        using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("AndroidPay", "14"); //购买对应商品
            }
        }
    }

}
