// Stand-in for Unity's UnityEngine: only the members RenderSettings uses.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // This prints to the console, unlike Unity, which writes to its own log.
            System.Console.WriteLine(message);
        }
    }
}
