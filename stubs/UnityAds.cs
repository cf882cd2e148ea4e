// Stand-in for Unity Ads: no ad service is reached and nothing is displayed. An ad is ready
// unless the host says otherwise; Show counts the ads shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool ready = true;
        public static int shown;
        public static bool IsReady() => ready;
        public static void Show() => shown++;
    }
}
