using UnityEngine;

namespace ApplicationCore.Singletons
{
    /// <summary>
    /// A component the scene holds once. Instance is the scene's T, found again when the cached one
    /// is gone.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
