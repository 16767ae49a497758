using UnityEngine;

namespace Rooster {
	/// <summary>
	/// One game of the more-games list, filled by MoreGameManager; a tap opens its url.
	/// </summary>
	public class MoreGameItem : MonoBehaviour {
		public string url;
		public string adId;
		public UILabel txtName;
		public UITexture image;
		
		private void OnClick() {
			Application.OpenURL(url);
		}
	}
}
