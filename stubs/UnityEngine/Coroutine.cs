// Stand-in for the Unity engine's Coroutine: a script's routine and what it waits for.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object wait;
        internal bool done;
        private int waitFrame;
        private float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Wait(object yielded, int frame)
        {
            wait = yielded;
            waitFrame = frame;
            if (yielded is WaitForSeconds seconds)
            {
                resumeTime = Time.time + seconds.seconds;
            }
        }

        /// <summary>
        /// null waits one frame, even while time is stopped; WaitForSeconds waits for scaled time;
        /// a coroutine waits for that coroutine to finish.
        /// </summary>
        internal bool IsReady(int frame)
        {
            if (wait is Coroutine inner)
            {
                return inner.done;
            }
            if (frame <= waitFrame || wait is WaitForEndOfFrame)
            {
                return false;
            }
            return !(wait is WaitForSeconds) || Time.time >= resumeTime;
        }
    }
}
