/*
 * Shows the update popup with its description and link; cancelling quits the app when forceUpdate
 * is set, otherwise hides it.
 */
using UnityEngine;

namespace Rooster {
	public class RoosterPopupUpgrade : SingletonGame<RoosterPopupUpgrade> {
		
		public UILabel txtDescription;
		
		private GameData.GameUpdated gameUpdate;
		
		public void Show(GameData.GameUpdated gameUpdate) {
			this.gameUpdate = gameUpdate;
			transform.localPosition = Vector3.zero;
			txtDescription.text = gameUpdate.description;
		}
		
		public void OnClickDownload() {
			Application.OpenURL(gameUpdate.url);
		}
		
		public void OnClickCancel() {
			if(gameUpdate.forceUpdate) Application.Quit();
			else transform.localPosition = Vector3.one * 10000;
		}
	}
}
