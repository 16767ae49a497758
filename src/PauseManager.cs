/*
 * Pause overlay: Show freezes game time, and the resume, restart and menu buttons wired in Start
 * either unfreeze and hide the overlay or load another scene.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class PauseManager : SingletonGame<PauseManager>
{
    public tk2dButton buttonResume;
    public tk2dButton buttonRestart;
    public tk2dButton buttonMenu;

    private void Start()
    {
        buttonResume.ButtonDownEvent += OnClickResume;
        buttonRestart.ButtonDownEvent += OnClickRestart;
        buttonMenu.ButtonDownEvent += OnClickMenu;
    }

    public void Show()
    {
        Time.timeScale = 0;
    }

    private void OnClickMenu(tk2dButton source)
    {
        SingletonGame<AdmobManager>.Instance.ShowInterstitial();
        Application.LoadLevel("MenuScene");
    }

    private void OnClickRestart(tk2dButton source)
    {
        Application.LoadLevel("MainGameScene");
    }

    private void OnClickResume(tk2dButton source)
    {
        Time.timeScale = 1;
        // Time scale is restored first because the sequence's interval runs on scaled time and
        // would never elapse at 0; the overlay then hides after about one frame at 60 fps.
        DOTween.Sequence().AppendInterval(0.016f).AppendCallback(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
