using System;
using System.Collections;
using UnityEngine;

namespace Rooster {
	public class DownloadTexture {
		/// <summary>
		/// The callback gets the texture, or null when the download failed.
		/// </summary>
		public static IEnumerator Download(string url, Action<Texture2D> callback) {
			WWW www = new WWW(url);
			yield return www;
			callback(string.IsNullOrEmpty(www.error) ? www.texture : null);
		}
	}
}
