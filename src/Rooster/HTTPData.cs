using System;
using System.Collections.Generic;
using System.Linq;

namespace Rooster {
	public class HTTPData {
		public static Dictionary<string, string> CreateData(string[] keys, string[] values) {
			Dictionary<string, string> data = new Dictionary<string, string>();
			for (int i = 0; i < keys.Length; i++) {
				data[keys[i]] = values[i];
			}
			return data;
		}
		
		/// <summary>
		/// The query string, "?k=v&amp;k2=v2" with the values escaped; empty for no data.
		/// </summary>
		public static string GenerateURL(Dictionary<string, string> data) {
			if (data == null || data.Count == 0) return "";
			return "?" + string.Join("&", data.Select(d => d.Key + "=" + Uri.EscapeDataString(d.Value)));
		}
	}
}
