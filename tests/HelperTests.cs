using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Assets.Rooster.Scripts.Utils;
using Rooster;
using StandIn;
using UnityEngine;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// The bool field is the one type the saver rejects, as the second test shows.
    /// </summary>
    public class Saved
    {
        public int i;
        public float f;
        public string s;
        public long l;
        public int[] a;
        public List<string> list;
        public bool unknown;
    }

    /// <summary>
    /// A value type with a nested Vector3, to round-trip a struct.
    /// </summary>
    public struct Spot
    {
        public int i;
        public Vector3 v;
    }

    [Fact]
    public void ProgressAddsUpAndResetsToTheStart()
    {
        Host.Load("MapScene");
        Assert.True(GameSharePref.IsFirst());
        GameSharePref.SetFirst();
        GameSharePref.SaveScore(100);
        GameSharePref.SaveScore(50);
        GameSharePref.SaveCoin(3);
        GameSharePref.SaveCoin(2);
        GameSharePref.SaveLife(2);
        // Life adds and stops at zero: 2 then -9 gives 0 whether it began at 0 or at 3, and adding
        // 5 then brings it to 5.
        GameSharePref.SaveLife(-9);
        Assert.Equal(0, GameSharePref.GetLife());
        GameSharePref.SaveLife(5);
        GameSharePref.SaveStage("2-3");
        GameSharePref.SavePlayerStatus(2);
        // Score and coins add up (100 + 50 = 150, 3 + 2 = 5), stage and status keep their last
        // value, and SetFirst has cleared IsFirst.
        Assert.Equal(new object[] { 150, 5, 5, "2-3", 2, false },
            new object[] { GameSharePref.GetScore(), GameSharePref.GetCoin(), GameSharePref.GetLife(), GameSharePref.GetStage(), GameSharePref.GetPlayerStatus(), GameSharePref.IsFirst() });

        // ResetGame puts back the start values but leaves IsFirst false.
        GameSharePref.ResetGame();
        Assert.Equal(new object[] { 0, 0, 3, "1-1", 1, false },
            new object[] { GameSharePref.GetScore(), GameSharePref.GetCoin(), GameSharePref.GetLife(), GameSharePref.GetStage(), GameSharePref.GetPlayerStatus(), GameSharePref.IsFirst() });
    }

    [Fact]
    public void ObjectFieldsRoundTripAndUnknownTypesAreLogged()
    {
        Host.Load("MapScene");
        Saved saved = new Saved { i = 7, f = 2.5f, s = "s", l = 1L << 40, a = new[] { 3, 1, 2 }, list = new List<string> { "x", "" }, unknown = true };
        Assert.True(PlayerPrefsX2.SetObject("save", saved));
        // The bool field makes SetObject log this error, yet it still returns true.
        Assert.Contains("error: Un known type.", Engine.Logs);

        Saved back = PlayerPrefsX2.GetObject("save", new Saved());
        // The rejected bool comes back false, which is the value in the fresh Saved passed as
        // default.
        Assert.Equal(new object[] { 7, 2.5f, "s", 1L << 40, false }, new object[] { back.i, back.f, back.s, back.l, back.unknown });
        Assert.Equal(saved.a, back.a);
        Assert.Equal(saved.list, back.list);
        // A key that was never set yields the default object's values.
        Assert.Equal(0, PlayerPrefsX2.GetObject("other", new Saved()).i);

        Assert.True(PlayerPrefsX2.SetObject("spot", new Spot { i = 4, v = new Vector3(1, 2, 3) }));
        Spot spot = PlayerPrefsX2.GetObject("spot", new Spot());
        Assert.Equal(new object[] { 4, new Vector3(1, 2, 3) }, new object[] { spot.i, spot.v });
    }

    [Fact]
    public void CsvSplitsFieldsAndPadsTheGrid()
    {
        // SplitCsvLine drops the outer quotes of a quoted field but keeps its doubled quotes as
        // they are, and the empty field between two commas stays an empty string.
        Assert.Equal(new[] { "a", "", "b,\"\"c\"\"", "d" }, CVSReader.SplitCsvLine("a,,\"b,\"\"c\"\"\",d"));

        // The grid is indexed [column, row] with one spare of each: the widest line has 3 fields
        // and there are 2 lines, giving 4 by 3. Cells that are never filled stay null, and here
        // doubled quotes do turn into one.
        string[,] grid = CVSReader.SplitCsvGrid("a,\"x\"\"y\",c\nd");
        Assert.Equal(4, grid.GetLength(0));
        Assert.Equal(3, grid.GetLength(1));
        Assert.Equal("x\"y", grid[1, 0]);
        Assert.Equal("c", grid[2, 0]);
        Assert.Equal("d", grid[0, 1]);
        Assert.Null(grid[1, 1]);
        Assert.Null(grid[3, 0]);
    }

    [Fact]
    public void JsonReadsResourcesAndRoundTrips()
    {
        // Resources/helper.txt beside the test program is read through the Resources stub.
        Saved read = JsonUtils.ParserDataFromTxtFile<Saved>("helper");
        Assert.Equal(new object[] { 3, "a b", 1 }, new object[] { read.i, read.s, read.a[1] });
        // The raw text comes back as it is, trailing newline included.
        Assert.Equal("{\"i\":3,\"s\":\"a b\",\"a\":[2,1]}\n", JsonUtils.ParserContentDataToText("helper"));

        Saved saved = new Saved { i = 4, s = "q", a = new[] { 1 } };
        Saved back = JsonUtils.ParserDataFromJsonString<Saved>(JsonUtils.ExportDataString(saved));
        Assert.Equal(new object[] { 4, "q", 1 }, new object[] { back.i, back.s, back.a[0] });
        // A missing file gives null from Resources.Load, and the call then throws a
        // NullReferenceException.
        Assert.Throws<NullReferenceException>(() => JsonUtils.ParserContentDataToText("missing"));
    }

    [Fact]
    public void HttpClientSendsRequestsAndPassesRepliesOn()
    {
        // Binding port 0 lets the system pick a free port, which is released again so that
        // HttpListener can take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string echo = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(echo);
        listener.Start();
        // Each reply echoes the request's method, raw URL and body, so the test can see exactly
        // what was sent.
        Task.Run(() =>
        {
            while (true)
            {
                HttpListenerContext c = listener.GetContext();
                string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                byte[] reply = Encoding.UTF8.GetBytes(c.Request.HttpMethod + " " + c.Request.RawUrl + " " + body);
                c.Response.OutputStream.Write(reply, 0, reply.Length);
                c.Response.Close();
            }
        });
        try
        {
            Host.Load("MapScene");
            HTTPClientMain http = new GameObject("http").AddComponent<HTTPClientMain>();
            // Adding the component makes it the one that Instance returns.
            Assert.Same(http, HTTPClientMain.Instance);
            http.url = echo + "api";
            List<string> replies = new List<string>();
            Dictionary<string, string> data = HTTPData.CreateData(new[] { "q", "n" }, new[] { "x y", "1" });
            // GET joins url with the path and appends the data as a query, with %20 for a space.
            // The FullUrl forms take the whole address, and POST sends the data as a form body,
            // where a space becomes +.
            http.GET("/a", data, r => replies.Add(r.json));
            http.GETFullUrl(echo + "b", data, r => replies.Add(r.json));
            http.GET("/c", r => replies.Add(r.json));
            http.POST("/d", data, r => replies.Add(r.json));
            http.POSTFullUrl(echo + "e", null, r => replies.Add(r.json));
            Engine.Run(0.1f);
            Assert.Equal(new[] { "GET /api/a?q=x%20y&n=1 ", "GET /b?q=x%20y&n=1 ", "GET /api/c ", "POST /api/d q=x+y&n=1", "POST /e " }, replies);
            // With debugLevel off, nothing is logged.
            Assert.Empty(Engine.Logs);

            http.debugLevel = true;
            http.GET("/f", data, r => replies.Add(r.json));
            Engine.Run(0.1f);
            // With debugLevel on, each reply is logged as a warning, with the path and query in
            // brackets before it.
            Assert.Equal(new[] { "warning: [/f?q=x%20y&n=1] : GET /api/f?q=x%20y&n=1 " }, Engine.Logs);
            Assert.DoesNotContain(Engine.Events, e => e.StartsWith("exception"));
        }
        finally
        {
            // Closing the listener frees the port even when an assertion fails.
            listener.Close();
        }
    }
}
