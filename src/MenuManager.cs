/*
 * Drives the main menu. Start restores game time, wires the four buttons to their handlers, starts
 * a looping logo pulse, seeds saved progress on first launch, matches the music and sound icons to
 * SoundManager state, and shows the banner ad. The play and more-games handlers each load a scene,
 * while the music and sound handlers toggle SoundManager and swap the matching icon.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class MenuManager : SingletonGame<MenuManager>
{
    public tk2dButton                   btnPlay;
    public tk2dButton                   btnMoreGames;
    public tk2dButton                   btnMusic;
    public tk2dButton                   btnSound;
    public tk2dSprite                   spriteMusic;
    public tk2dSprite                   spriteSound;
    public Transform                    logo;

    private void Start()
    {
        // Time.timeScale survives scene loads, so leaving a pause screen that set it to 0 would
        // otherwise freeze this scene's scaled-time tweens, such as the logo pulse.
        Time.timeScale = 1;
        btnPlay.ButtonDownEvent += OnClickPlay;
        btnMoreGames.ButtonDownEvent += OnClickMoreGames;
        btnMusic.ButtonDownEvent += OnClickMusic;
        btnSound.ButtonDownEvent += OnClickSound;

        // Scales the logo from its current size to 1.2 over 2.5 seconds and back, and -1 makes the
        // yoyo repeat forever.
        logo.DOScale(Vector3.one*1.2f, 2.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

        // The defaults of three lives, stage 1-1 and audio on are written once; SetFirst makes
        // later launches skip this block.
        if (GameSharePref.IsFirst())
        {
            SoundManager.Instance.MusicOn();
            SoundManager.Instance.SoundOn();

            GameSharePref.SaveLife(3);
            GameSharePref.SaveStage("1-1");
            GameSharePref.SavePlayerStatus((int)PlayerStatus.Mara);

            GameSharePref.SetFirst();
        }

        if (SoundManager.Instance.IsMusicOn)
        {
            spriteMusic.SetSprite("btn_music");
            SoundManager.Instance.PlayMusic("menu");
        }
        else
        {
            spriteMusic.SetSprite("btn_music_disable");
        }
        if (SoundManager.Instance.IsSoundOn)
        {
            spriteSound.SetSprite("btn_sound");
        }
        else
        {
            spriteSound.SetSprite("btn_sound_disable");
        }

        SingletonGame<AdmobManager>.Instance.ShowBanner();
        // Runs on every menu visit, so the saved player status returns to Mara whether or not this
        // is the first launch.
        GameSharePref.SavePlayerStatus((int)PlayerStatus.Mara);
    }

    private void OnClickSound(tk2dButton source)
    {
        if (SoundManager.Instance.IsSoundOn)
        {
            SoundManager.Instance.SoundOff();
            spriteSound.SetSprite("btn_sound_disable");
        }
        else
        {
            SoundManager.Instance.SoundOn();
            spriteSound.SetSprite("btn_sound");
        }
    }

    private void OnClickMusic(tk2dButton source)
    {
        if (SoundManager.Instance.IsMusicOn)
        {
            SoundManager.Instance.MusicOff();
            spriteMusic.SetSprite("btn_music_disable");
        }
        else
        {
            SoundManager.Instance.MusicOn();
            spriteMusic.SetSprite("btn_music");
        }
        SoundManager.Instance.PlayMusic("menu");
    }

    private void OnClickMoreGames(tk2dButton source)
    {
        Application.LoadLevel("MoreGameLandscape");
    }

    private void OnClickLeaderboard(tk2dButton source)
    {
    }

    private void OnClickPlay(tk2dButton source)
    {
        Application.LoadLevel("MapScene");
    }
}
