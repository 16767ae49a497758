/*
 * Holds the shapes of the ad server's JSON replies. RoosterCrossAdManager parses settings, one
 * game and the game list into them, and the popups and banners read the nested config objects.
 */
using UnityEngine;
using System;

namespace Rooster{
	public class GameData {
		[Serializable]
		public class AdmobConfig{
			public bool bannerShow;
			public bool interShow;
			public string bannerId;
			public string interId;
		}
		
		[Serializable]
		public class AdRoosterConfig{
			public bool bannerShow;
			public bool isMoreGame;
		}
		
		[Serializable]
		public class AdNewGame {
			public bool	status;
			public string 	interImageUrl;
			public string 	url;
		}
		
		[Serializable]
		public class GameUpdated {
			public int		version;
			public bool 	forceUpdate;
			public string 	description;
			public string 	url;
		}
		
		[Serializable]
		public class AdRoosterSetting {
			/// <summary>
			/// Seconds RoosterAdBanner waits between banner changes.
			/// </summary>
			public float		timeChange;
			/// <summary>
			/// A value of 1 makes RoosterCrossAdManager shuffle the banner list; any other value
			/// sorts it by priority.
			/// </summary>
			public int			displayType;
		}
		
		[Serializable]
		public class GameSetting {
			public bool			showAds;
			public bool			showMoreGame;
		}
		
		public class GameDataResponse {
			public bool 		status;
			public GameData.Game data;
		}
		
		/// <summary>
		/// Used both as this app's own record and as each entry of the game list; the banner flags
		/// choose which entries rotate as banners.
		/// </summary>
		public class Game {
			public string 			_id;
			public string 			gameName;
			public string 			descriptionGame;
			public string 			bannerImageUrl;
			public string 			interImageUrl;
			public string 			iconUrl;
			public string 			url;
			public string 			urliOS;
			public string 			os;
			public int 				adType;
			public GameData.AdmobConfig 		admobConfig;
			public GameData.AdRoosterConfig 	adRoosterConfig;
			public GameData.GameSetting			gameSetting;
			public GameData.AdNewGame 			adNewGame;
			public GameData.GameUpdated 		gameUpdated;
			public bool 			googlePlus;
			/// <summary>
			/// Ascending sort key for banners when displayType is not 1.
			/// </summary>
			public int 				priority;
			public bool 			terminal;
			/// <summary>
			/// Left empty by the parser and filled by RoosterAdBanner after the first download, so
			/// later rotations reuse the texture.
			/// </summary>
			public Texture2D		bannerTexture2D;
			public Texture2D		interTexture2D;
		}
		
		public class SettingDataResponse {
			public bool 		status;
			public GameData.Setting data;
		}
		
		public class Setting {
			public string 		_id;
			public GameData.AdRoosterSetting 		adRoosterSetting;
		}
		
		public class AllGameResponse {
			public bool 		status;
			public GameData.Game[] 	data;
		}
	}
}
