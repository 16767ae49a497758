/*
 * Sends GET and POST requests as Unity coroutines through the legacy `WWW` API and hands the
 * response body to a callback. Relative routes are joined onto the base `url` field, while the
 * `FullUrl` variants use the given address as it is. GET requests with a dictionary turn it into a
 * query suffix through `HTTPData.GenerateURL`, and POST requests send it as form fields. The
 * coroutines run on this component, so it has to be active in the scene for requests to start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rooster {
    /// <summary>
    /// Carries the raw response text. Despite the field's name, the text is not parsed or checked
    /// as JSON here.
    /// </summary>
    public class HTTPResponseCallback {
        public string json;
    }

    public class HTTPClientMain : MonoBehaviour {
        private static HTTPClientMain ins;
        public static HTTPClientMain Instance {
            get {
                // The instance is looked up in the scene on first use and then cached. If no
                // `HTTPClientMain` exists yet, this returns null and the lookup runs again on the
                // next access.
                if (ins == null) {
                    ins = FindObjectOfType<HTTPClientMain>();

                }
                return ins;
            }
        }

        /// <summary>
        /// This is the base prefix. It is joined by plain concatenation, so any separating slash
        /// must be in either `url` or the route.
        /// </summary>
        public string url;
        /// <summary>
        /// When true, each response body is logged as a warning together with its route.
        /// </summary>
        public bool debugLevel;

        public void POST(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataPost(urlPost, data, callback));

        }

        public void POSTFullUrl(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataPost(urlPost, data, callback, true));

        }

        public void GET(string urlPost, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlPost, callback));

        }

        public void GET(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlPost, data, callback));
        }


        public void GETFullUrl(string urlPost, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlPost, callback, true));

        }

        public void GETFullUrl(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback)
        {
            StartCoroutine(GetDataGet(urlPost, data, callback, true));
        }

        IEnumerator GetDataPost(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback, bool IsFullUrl = false) {
            WWWForm form = new WWWForm();
                    // A null dictionary sends an empty form, but the request is still a POST.
                    if(data != null)
            foreach (KeyValuePair<string, string> item in data) {
                form.AddField(item.Key, item.Value);
            }
            // For example, with `url` "api/" and route "users/fblogin", the request goes to
            // "api/users/fblogin".
            WWW download = new WWW(!IsFullUrl ? url + urlPost : urlPost, form);
            // The coroutine pauses here until the download finishes.
            yield return download;
            if(callback != null ) {
                HTTPResponseCallback res = new HTTPResponseCallback();
                // The body text is passed on whatever the outcome of the request. A callback
                // cannot tell a failure apart from a normal body through this object.
                res.json = download.text;
                if (debugLevel) Debug.LogWarning("[" + urlPost + "] : " + res.json);
                callback(res);
            }
        }


        IEnumerator GetDataGet(string urlPost, Action<HTTPResponseCallback> callback, bool IsFullUrl = false)
        {
            WWW download = new WWW(!IsFullUrl ? url + urlPost : urlPost);
            yield return download;
            if (callback != null)
            {
                HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
                if (debugLevel) Debug.LogWarning("[" + urlPost + "] : " + res.json);
                callback(res);
            }
        }
        IEnumerator GetDataGet(string urlPost, Dictionary<string, string> data, Action<HTTPResponseCallback> callback, bool IsFullUrl = false)
        {
            // The query suffix is appended before the base prefix is added. Because of this, the
            // debug log below shows the route with its query, without the base.
            urlPost = urlPost + HTTPData.GenerateURL(data);
            WWW download = new WWW(!IsFullUrl ? url + urlPost : urlPost);
            yield return download;
            if (callback != null)
            {
                HTTPResponseCallback res = new HTTPResponseCallback();
                res.json = download.text;
                if (debugLevel) Debug.LogWarning("[" + urlPost + "] : " + res.json);
                callback(res);
            }
        }
    }

}
