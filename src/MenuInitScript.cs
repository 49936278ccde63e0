/*
 * Holds the menu's VIP button and super gift objects so other code can reach them through the
 * static Instance, which Awake points at the newest copy.
 */
using UnityEngine;

public class MenuInitScript : MonoBehaviour
{
    #region static
    public static MenuInitScript Instance;
    #endregion
    #region public
    public GameObject VipButton;
    public GameObject SuperBigGift;
    #endregion
    private void Awake()
    {
        Instance = this;
    }
}
