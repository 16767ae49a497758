using System.Collections;
using Rooster;
using UnityEngine;

public class GameManager : SingletonGame<GameManager>
{
    public GameObject background;

    public bool IsWin { get; private set; }

    private void Start()
    {
        // Restart from the pause panel arrives here still at timeScale 0.
        Time.timeScale = 1;
        SoundManager.Instance.PlayMusic("theme");
    }

    public void WinGame()
    {
        IsWin = true;
    }

    public void UpdateScore(int score, Transform at)
    {
        GameSharePref.SaveScore(score);
        HudText.Show(at, score);
    }

    /// <summary>
    /// One life less; once the player has fallen, the stage again while lives remain, else a new
    /// game from the menu.
    /// </summary>
    public void GameOver()
    {
        GameSharePref.SaveLife(-1);
        StartCoroutine(AfterFall());
    }

    private IEnumerator AfterFall()
    {
        while (FindObjectOfType<Player>() != null)
        {
            yield return null;
        }
        if (GameSharePref.GetLife() > 0)
        {
            Application.LoadLevel("MainGameScene");
        }
        else
        {
            GameSharePref.ResetGame();
            Application.LoadLevel("MenuScene");
        }
    }

    public void ActiveBG()
    {
        background.SetActive(true);
    }

    public void DeactiveBG()
    {
        background.SetActive(false);
    }
}
