// Stand-in for Unity Analytics (UnityEngine.Analytics): an event is only logged.
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Debug.Log("Analytics: " + customEventName);
        }
    }
}
