/*
 * Keeps the main menu in step with PlayerPrefs: SpawnCar shows car 0 and each car whose
 * OwnedCarIndex key is 1, and DisplayingUI copies the stored coin count into the label. Both must
 * be called again after those prefs change.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_MenuHandlerMainMenu : MonoBehaviour
{
    #region static
    public static TCS_MenuHandlerMainMenu Instance;
    #endregion
    #region public
    public GameObject arena2Button;
    public GameObject arena2ButtonLock;
    public GameObject arena3Button;
    public GameObject arena3ButtonLock;
    public GameObject[] Cars;
    public Text PlayerCoins;
    #endregion
    private void Awake()
    {
        Instance = this;
    }

    public void SpawnCar()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            // Missing keys read as 0, so a fresh game shows only Car0.
            Cars[i].SetActive(i == 0 || PlayerPrefs.GetInt("OwnedCarIndex" + i) == 1); //显示已拥有的车
        }
    }
    public void DisplayingUI()
    {
        PlayerCoins.text = PlayerPrefs.GetInt("PlayerCoins").ToString();
    }
}
