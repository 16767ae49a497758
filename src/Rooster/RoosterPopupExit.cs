/*
 * Shows an exit popup on Escape by moving it to the origin and hides it by moving it 10000 units
 * off on every axis. Try opens the linked banner's game url.
 */
using UnityEngine;

namespace Rooster {
	public class RoosterPopupExit : SingletonGame<RoosterPopupExit> {
		public RoosterAdBanner ad;
		
		public void Show() {
			this.transform.localPosition = Vector3.zero;
		}
		
		public void Hide() {
			this.transform.localPosition = Vector3.one * 10000;
		}
		
		public void OnClickTry() {
			if (ad.game == null) return;
			Application.OpenURL(ad.game.url);
		}
		
		public void OnClickExit() {
			Application.Quit();
		}
		
		public void OnClickCancel() {
			Hide();
		}
		
		void Update() {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				Show();
			}
		}
	}
}
