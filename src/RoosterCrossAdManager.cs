/*
 * Persists across scenes and loads the cross-promotion data from the ad server on Start. It
 * fetches settings first. On success it requests this app's record and the full game list, and
 * those two replies fill Game, GameList and GameBanners. MoreGameManager and RoosterAdBanner poll
 * for those properties. AdsManager.LoadAds runs after the game reply, or straight away when the
 * settings reply is empty or fails to parse.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Rooster;

public class RoosterCrossAdManager : Rooster.Singleton<RoosterCrossAdManager>
{
	public string				gameId;
	public int					gameVersion = 1;
	public string 				adServiceUrl;
	public GameData.AdRoosterSetting	AdRoosterSetting { get; set; }
	public GameData.Game		Game { get; set; }
	public List<GameData.Game>	GameList { get; set; }
	public List<GameData.Game>	GameBanners { get; set; }
	
	[Header("MoreGame Scene")]
	public string				mScene;
	[Header("Dịch vụ quảng cáo")]
	public bool					load = true;
	
	public override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
		LoadConfigFromServer();
	}
	
	private void LoadConfigFromServer() {
		// AdRoosterSetting is assigned here before either later request is sent, so the game-list
		// callback can read displayType.
		HTTPClientMain.Instance.GET("/GetSettings/", settingCallback => 
		{
		    if (!string.IsNullOrEmpty(settingCallback.json)) {
				try {
					
					GameData.SettingDataResponse resp = JsonUtils.ParserDataFromJsonString<GameData.SettingDataResponse>(settingCallback.json);
					AdRoosterSetting = resp.data.adRoosterSetting;
					
					
					HTTPClientMain.Instance.GET("/GetGameById/", HTTPData.CreateData(
						new string[]{"gameId"},
						new string[]{gameId}
					), gameCallback => 
					{
						if (!string.IsNullOrEmpty(gameCallback.json)) {
							try {
								GameData.GameDataResponse gameResponse = JsonUtils.ParserDataFromJsonString<GameData.GameDataResponse>(gameCallback.json);
								Game = gameResponse.data;
								
								SingletonGame<AdsManager>.Instance.LoadAds();
								// A new-game notice wins over an update notice; the update popup
								// only shows when the server version is higher than gameVersion,
								// as with 3 against 1.
								if(Game.adNewGame.status)
									SingletonGame<RoosterPopupNewGame>.Instance.Show(Game.adNewGame);
								else if(Game.gameUpdated.version > gameVersion)
									SingletonGame<RoosterPopupUpgrade>.Instance.Show(Game.gameUpdated);
							} catch (Exception) {
								Debug.LogError("[FAIL] - Get HTTPData Failed");
							}
						}
					});
					
					HTTPClientMain.Instance.GET("/GetAllGames/", HTTPData.CreateData(
						new string[]{"gameId"},
						new string[]{gameId}
					), allGameCallback => 
					{
						if (!string.IsNullOrEmpty(allGameCallback.json)) {
							GameData.AllGameResponse allGameResponse = JsonUtils.ParserDataFromJsonString<GameData.AllGameResponse>(allGameCallback.json);
							GameList = allGameResponse.data.ToList();
							
							// GameBanners keeps only the games with bannerShow set.
							GameBanners = GameList.Where(d => d.adRoosterConfig.bannerShow).ToList();
							if(AdRoosterSetting.displayType == 1) {
								// Each game gets a fresh random key, so the order changes on every
								// load.
								GameBanners = GameBanners.OrderBy(d => Guid.NewGuid()).ToList();
							} else {
								GameBanners = GameBanners.OrderBy(d => d.priority).ToList();
							}
						}
					});
				} catch (Exception) {
					// Ads are still loaded when the settings reply cannot be parsed, so they do
					// not depend on the server.
					Debug.LogError("[FAIL] No connect to server");
					SingletonGame<AdsManager>.Instance.LoadAds();
				}
			} else {
				SingletonGame<AdsManager>.Instance.LoadAds();
			}
		});
		
		// Runs whether or not the HTTP request succeeds, when load is set.
		if(load)
			GooglePlus2x.setupUrl(adServiceUrl);
	}
	
	public void More() {
		Application.LoadLevel("MoreGamePotrait");
	}
	
	public void ShowGooglePlus() {
		// Does nothing until the game record has arrived.
		if (Game == null) return;
		
		if(Game.googlePlus)
			GooglePlus2x.showGooglePlus();
	}
}
