/*
 * Tracks whether a round is running. Start sets isStartGame once the first frame reaches it, and
 * GameOver clears it and shows the game-over board; Awake publishes the newest instance through
 * Instance.
 */
using UnityEngine;

public class TCS_GameplayHandler : MonoBehaviour
{
    #region static
    public static TCS_GameplayHandler Instance;
    #endregion
    #region public
    public enum GameOverState
    {
        GameOver
    }
    public GameObject GameOverBoard;
    public bool isStartGame;
    #endregion
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        isStartGame = true; //场景开始即开始本局
    }

    public void GameOver(GameOverState state)
    {
        isStartGame = false;
        GameOverBoard.SetActive(true);
    }
}
