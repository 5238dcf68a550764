// Stand-in for Plugin.GoogleAnalytics: no analytics here; page views are dropped.
namespace Plugin.GoogleAnalytics
{
    public class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();

        public Tracker Tracker { get; } = new Tracker();
    }

    public class Tracker
    {
        public void SendView(string screenName) { }
    }
}
