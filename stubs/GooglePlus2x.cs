// Stand-in for the GooglePlus2x plug-in: showing the page is recorded as a host event.
using StandIn;

public class GooglePlus2x
{
    static string url;

    public static void setupUrl(string value)
    {
        url = value;
    }

    public static void showGooglePlus()
    {
        Engine.Event("ad googleplus " + url);
    }
}
