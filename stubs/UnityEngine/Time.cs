// Stand-in for the Unity engine's Time: scaled time that the Engine driver advances each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }
}
