/*
 * Shows the new-game popup, downloads its image, and links its download button to the stored game
 * url.
 */
using UnityEngine;

namespace Rooster {
	public class RoosterPopupNewGame : SingletonGame<RoosterPopupNewGame> {
		public UITexture image;
		private GameData.AdNewGame adNewGame;
		
		public void Show(GameData.AdNewGame adNewGame) {
			this.adNewGame = adNewGame;
			transform.localPosition = Vector3.zero;
			// A null download result leaves the current image in place.
			StartCoroutine(DownloadTexture.Download(adNewGame.interImageUrl, callback => {
				if(callback != null) {
					image.mainTexture = callback;
				}
			}));
		}
		
		public void OnClickDownload() {
			Application.OpenURL(adNewGame.url);
		}
		
		public void OnClickCancel() {
			// Hides by moving the popup 10000 units off on every axis.
			transform.localPosition = Vector3.one * 10000;
		}
	}
}
