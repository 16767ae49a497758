/*
 * Exercises the menu scene and the cross-promotion ad flow by loading scenes, advancing simulated
 * time, pressing buttons and sending messages, then checking recorded engine events, object
 * positions and the text descriptions that components report. Most tests load MenuScene and run
 * one second so that start-up work, including reading ad data, finishes before anything is
 * asserted. Start lets a test change the first game record of the bundled ad-service JSON before
 * the menu reads it. A popup counts as shown at local position zero and as hidden at Off. Saved
 * preferences outlive Engine.Load within a test, which the toggle and seeding tests depend on.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Rooster;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Exact local position expected for a hidden popup; assertions compare with equality, so a
    /// change to how popups are hidden must be matched here.
    /// </summary>
    static readonly Vector3 Off = Vector3.one * 10000;

    /// <summary>
    /// The callback gets games[0] and edits it in place before the JSON is written out. The
    /// temporary file is deleted right after Engine.Run(1), so the menu has to read ADSERVICE_DATA
    /// within that first second.
    /// </summary>
    static void Start(Action<JToken> change)
    {
        Host.Load("MenuScene");
        // Reads adservice.json from the test output directory, so the file must be copied next to
        // the test binaries.
        JObject data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "adservice.json")));
        change(data["games"][0]);
        string file = Path.GetTempFileName();
        File.WriteAllText(file, data.ToString());
        Environment.SetEnvironmentVariable("ADSERVICE_DATA", file);
        Engine.Run(1);
        File.Delete(file);
    }

    static Vector3 At(string name)
    {
        return Host.Find(name).transform.localPosition;
    }

    /// <summary>
    /// Returns the component's text description, for example "sprite btn_music" or "texture
    /// newgame.png". AudioSource gives null when nothing is playing.
    /// </summary>
    static string Show<T>(string name) where T : Component
    {
        return Host.Get<T>(name).Show();
    }

    static string Last
    {
        // Enumerable.Last throws if no event has been recorded yet.
        get { return Engine.Events.Last(); }
    }

    /// <summary>
    /// Builds one "objectName label image; " entry per Grid child, in child order. With no children
    /// it returns "", which is how an empty list is asserted.
    /// </summary>
    static string List()
    {
        Transform grid = Host.Find("Grid").transform;
        string text = "";
        for (int i = 0; i < grid.childCount; i++)
        {
            MoreGameItem item = grid.GetChild(i).GetComponent<MoreGameItem>();
            text += item.name + " " + item.txtName.text + " " + item.image.Show() + "; ";
        }
        return text;
    }

    [Fact]
    public void FirstStartSeedsDefaultsOnce()
    {
        Host.Load("MenuScene");
        Engine.Run(1);
        Assert.Equal(3, GameSharePref.GetLife());
        Assert.Equal("1-1", GameSharePref.GetStage());
        Assert.Equal(1, GameSharePref.GetPlayerStatus());
        Assert.True(SoundManager.Instance.IsMusicOn && SoundManager.Instance.IsSoundOn);
        Assert.Equal("sprite btn_music", Show<tk2dSprite>("btnMusic"));
        Assert.Equal("sprite btn_sound", Show<tk2dSprite>("btnSound"));
        Assert.Equal("playing menu", Show<AudioSource>("SoundManager"));
        // After these saves and a reload, the stage stays "1-3", but life reads back as 1 and
        // status as 1. The test pins those three values rather than a reseed to the defaults.
        GameSharePref.SaveLife(-2);
        GameSharePref.SaveStage("1-3");
        GameSharePref.SavePlayerStatus(2);
        Engine.Load("MenuScene");
        Engine.Run(1);
        Assert.Equal(1, GameSharePref.GetLife());
        Assert.Equal("1-3", GameSharePref.GetStage());
        Assert.Equal(1, GameSharePref.GetPlayerStatus());
    }

    [Fact]
    public void MusicAndSoundButtonsToggleAndStayAcrossStarts()
    {
        Host.Load("MenuScene");
        Engine.Run(1);
        Host.Press("btnMusic");
        Host.Press("btnSound");
        // The jump is played while sound is off and must record no event, so the only "sound jump"
        // in the final list comes from the second call.
        SoundManager.Instance.PlaySound("jump");
        Assert.Null(Show<AudioSource>("SoundManager"));
        Engine.Load("MenuScene");
        Engine.Run(1);
        Assert.Equal("sprite btn_music_disable", Show<tk2dSprite>("btnMusic"));
        Assert.Equal("sprite btn_sound_disable", Show<tk2dSprite>("btnSound"));
        Assert.Null(Show<AudioSource>("SoundManager"));
        Host.Press("btnMusic");
        Host.Press("btnSound");
        SoundManager.Instance.PlaySound("jump");
        Assert.Equal("sprite btn_music", Show<tk2dSprite>("btnMusic"));
        Assert.Equal("sprite btn_sound", Show<tk2dSprite>("btnSound"));
        // Expected order: music from the first start, music again when btnMusic is switched back
        // on, then the second jump. The reload while muted adds nothing here, because the filter
        // keeps only music and sound events.
        Assert.Equal(new[] { "music menu", "music menu", "sound jump" }, Engine.Events.Where(e => e.StartsWith("music") || e.StartsWith("sound")));
    }

    [Fact]
    public void PlayLoadsMapAndMoreGamesLoadsTheList()
    {
        Host.Load("MenuScene");
        // Single frames are enough: the scene change must have happened by the frame after the
        // press.
        Engine.Frame();
        Host.Press("btnPlay");
        Engine.Frame();
        Assert.Equal("MapScene", Engine.Scene);
        Host.Load("MenuScene");
        Engine.Frame();
        Host.Press("btnMoreGames");
        Engine.Frame();
        Assert.Equal("MoreGameLandscape", Engine.Scene);
    }

    [Fact]
    public void MenuStartFetchesAdDataLoadsAdmobAndShowsNewGamePopup()
    {
        Host.Load("MenuScene");
        Engine.Run(1);
        RoosterCrossAdManager cross = Host.Get<RoosterCrossAdManager>("RoosterCrossAdManager");
        Assert.Equal(5, cross.AdRoosterSetting.timeChange);
        Assert.Equal("Platformer", cross.Game.gameName);
        // Game ids are expected in file order, including game-c, which the banner and list tests
        // leave out of their displays.
        Assert.Equal(new[] { "game-a", "game-b", "game-c", "game-d" }, cross.GameList.Select(g => g._id));
        Assert.Equal(Vector3.zero, At("RoosterPopupNewGame"));
        Assert.Equal("texture newgame.png", Show<UITexture>("NewGameImage"));
        // The upgrade popup stays hidden while the new-game promotion is active. The upgrade test
        // turns adNewGame.status off to see it.
        Assert.Equal(Off, At("RoosterPopupUpgrade"));
        Host.Find("RoosterPopupNewGame").SendMessage("OnClickDownload");
        Assert.Equal("url " + Host.AdService + "/store/newgame", Last);
        SingletonGame<AdsManager>.Instance.ShowInterestitial();
        // Admob unit ids come from the game record. The banner is requested at start and the
        // interstitial only when ShowInterestitial is called.
        Assert.Equal(new[] { "ad admob banner banner-platformer", "ad admob interstitial inter-platformer" }, Engine.Events.Where(e => e.StartsWith("ad ")));
        Assert.DoesNotContain(Engine.Events, e => e.StartsWith("exception"));
    }

    [Fact]
    public void UpgradePopupShowsWithoutPromotionAndCancelHidesOrQuits()
    {
        // Three separate starts. In the default record, cancel only hides the popup. forceUpdate
        // makes cancel quit. Version 1 keeps the popup from appearing at all.
        Start(g => g["adNewGame"]["status"] = false);
        GameObject popup = Host.Find("RoosterPopupUpgrade");
        Assert.Equal(Vector3.zero, popup.transform.localPosition);
        Assert.Equal("text Version 2 is out", Show<UILabel>("Description"));
        Assert.Equal(Off, At("RoosterPopupNewGame"));
        popup.SendMessage("OnClickDownload");
        Assert.Equal("url " + Host.AdService + "/store/platformer", Last);
        popup.SendMessage("OnClickCancel");
        Assert.Equal(Off, popup.transform.localPosition);
        Assert.DoesNotContain("quit", Engine.Events);
        Start(g =>
        {
            g["adNewGame"]["status"] = false;
            g["gameUpdated"]["forceUpdate"] = true;
        });
        Host.Find("RoosterPopupUpgrade").SendMessage("OnClickCancel");
        Assert.Equal("quit", Last);
        Start(g =>
        {
            g["adNewGame"]["status"] = false;
            g["gameUpdated"]["version"] = 1;
        });
        Assert.Equal(Off, At("RoosterPopupUpgrade"));
    }

    [Fact]
    public void BannerShowsGamesByPriorityFromItsOffsetAndRotates()
    {
        Host.Load("MenuScene");
        Engine.Run(1);
        string shown = "";
        // Seven samples 2.5 s apart. Each tap records the store URL of the game on show, so every
        // entry pairs a texture with the tapped URL.
        for (int i = 0; i < 7; i++)
        {
            Host.Tap("Banner");
            shown += Show<UITexture>("Banner") + " " + Last + "; ";
            Engine.Run(2.5f);
        }
        // Priority order b (1), a (2), d (3), c has no banner; sampled every 2.5 s, changing every 5 s.
        Assert.Equal(string.Concat("bbaaddb".Select(c => "texture game-" + c + "-banner.png url " + Host.AdService + "/store/game-" + c + "; ")), shown);
        Host.Load("MenuScene");
        // Setting id before the first run shifts the starting point in the priority list b, a, d.
        // Index 2 starts on d, and after 5 s the index moves past the end and wraps to b.
        Host.Get<RoosterAdBanner>("Banner").id = 2;
        Engine.Run(1);
        Assert.Equal("texture game-d-banner.png", Show<UITexture>("Banner"));
        Engine.Run(5);
        Assert.Equal("texture game-b-banner.png", Show<UITexture>("Banner"));
        // The game record may come after the catalogue: the banner waits for it.
        Host.Load("MenuScene");
        Engine.Run(0.3f);
        RoosterCrossAdManager ads = Host.Get<RoosterCrossAdManager>("RoosterCrossAdManager");
        GameData.Game game = ads.Game;
        // Game is cleared after 0.3 s and restored a second later. The banner must still end on b,
        // the first game in priority order.
        ads.Game = null;
        Engine.Run(1);
        ads.Game = game;
        Engine.Run(1);
        Assert.Equal("texture game-b-banner.png", Show<UITexture>("Banner"));
    }

    [Fact]
    public void EscapeShowsExitPopupThatTriesTheBannerGameQuitsOrHides()
    {
        Host.Load("MenuScene");
        Engine.Run(1);
        GameObject exit = Host.Find("RoosterPopupExit");
        Assert.Equal(Off, exit.transform.localPosition);
        // Escape is held for exactly one frame, which must be enough to open the exit popup.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Engine.Release(KeyCode.Escape);
        Assert.Equal(Vector3.zero, exit.transform.localPosition);
        exit.SendMessage("OnClickTry");
        // Try opens the store page of game-b, the same game the banner shows first.
        Assert.Equal("url " + Host.AdService + "/store/game-b", Last);
        exit.SendMessage("OnClickCancel");
        Assert.Equal(Off, exit.transform.localPosition);
        exit.SendMessage("OnClickExit");
        Assert.Equal("quit", Last);
    }

    [Fact]
    public void MoreGamesListTheMoreGameGamesAndGoBack()
    {
        Host.Load("MenuScene");
        Engine.Run(1);
        RoosterCrossAdManager ads = Host.Get<RoosterCrossAdManager>("RoosterCrossAdManager");
        GameData.Game game = ads.Game;
        ads.Game = null;
        Engine.Load("MoreGameLandscape");
        Engine.Run(1);
        // While the game record is null the grid stays empty, and it fills within a second once
        // the record is restored.
        Assert.Equal("", List());
        ads.Game = game;
        Engine.Run(1);
        // game-b is absent from the expected list, while a, c and d keep file order.
        string list = "MoreGameItem Game A texture game-a-icon.png; MoreGameItem Game C texture game-c-icon.png; MoreGameItem Game D texture game-d-icon.png; ";
        Assert.Equal(list, List());
        // Child index 1 is Game C in the list above, so the click must open the game-c store URL.
        Host.Find("Grid").transform.GetChild(1).SendMessage("OnClick");
        Assert.Equal("url " + Host.AdService + "/store/game-c", Last);
        Host.Find("MoreGameManager").SendMessage("OnClickBack");
        Engine.Run(1);
        Assert.Equal("MenuScene", Engine.Scene);
        // Coming back to the menu must leave exactly one RoosterCrossAdManager, and must not bring
        // the new-game popup up again.
        Assert.Single(Engine.Dump().Split('\n'), l => l.StartsWith("RoosterCrossAdManager "));
        Assert.Equal(Off, At("RoosterPopupNewGame"));
        Assert.Equal("texture game-b-banner.png", Show<UITexture>("Banner"));
        Host.Get<RoosterCrossAdManager>("RoosterCrossAdManager").More();
        Engine.Run(1);
        Assert.Equal("MoreGamePotrait", Engine.Scene);
        // The portrait scene uses the same list, but its items are named MoreGameItemP.
        Assert.Equal(list.Replace("Item ", "ItemP "), List());
        Assert.DoesNotContain(Engine.Events, e => e.StartsWith("exception"));
    }

    [Fact]
    public void GameRecordPicksStartAppAndGooglePlus()
    {
        Host.Load("MenuScene");
        Engine.Run(1);
        Host.Get<RoosterCrossAdManager>("RoosterCrossAdManager").ShowGooglePlus();
        // In the default record, ShowGooglePlus records an event carrying Host.AdService.
        Assert.Equal("ad googleplus " + Host.AdService, Last);
        Start(g =>
        {
            // adType 1 switches both ad calls to StartApp. With googlePlus false, ShowGooglePlus
            // records nothing, so only the two startapp events remain.
            g["adType"] = 1;
            g["googlePlus"] = false;
        });
        Host.Get<RoosterCrossAdManager>("RoosterCrossAdManager").ShowGooglePlus();
        SingletonGame<AdsManager>.Instance.ShowInterestitial();
        SingletonGame<AdsManager>.Instance.ShowBanner();
        Assert.Equal(new[] { "ad startapp interstitial", "ad startapp banner BOTTOM" }, Engine.Events.Where(e => e.StartsWith("ad ")));
        Assert.Equal(new[] { "log: Ad received", "log: Ad Displayed" }, Engine.Logs);
    }

    [Fact]
    public void MenuStartsWithTheAdServiceDown()
    {
        Host.Load("MenuScene");
        // The missing path is set after Host.Load but before the first run, so the menu starts
        // with no ad data. The Admob ids set next are the ones expected in the events.
        Environment.SetEnvironmentVariable("ADSERVICE_DATA", "/nonexistent/adservice.json");
        AdmobManager admob = SingletonGame<AdmobManager>.Instance;
        admob.bannerId = "own-banner";
        admob.interId = "own-inter";
        Engine.Run(1);
        Host.Get<RoosterCrossAdManager>("RoosterCrossAdManager").ShowGooglePlus();
        Host.Find("RoosterPopupExit").SendMessage("OnClickTry");
        Host.Tap("Banner");
        SingletonGame<AdsManager>.Instance.ShowInterestitial();
        Engine.Load("MoreGameLandscape");
        Engine.Run(1);
        Assert.Equal("", List());
        // Full event list: ShowGooglePlus, Try, the banner tap and the empty More Games list add
        // no events, and the banner is hidden in the More Games scene.
        Assert.Equal(new[] { "scene MenuScene", "music menu", "ad admob banner own-banner", "ad admob interstitial own-inter", "scene MoreGameLandscape", "ad admob banner own-banner hidden" }, Engine.Events);
    }
}
