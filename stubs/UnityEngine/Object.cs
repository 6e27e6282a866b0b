// Stand-in for the Unity engine's Object: a destroyed object compares equal to null, as in the engine.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsDestroyed { get { return destroyed; } }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.IsDestroyed;
            bool bIsNull = b is null || b.IsDestroyed;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.Destroy(gameObject);
            }
            else
            {
                // A component is marked destroyed at once, unlike Unity, which delays destruction
                // until after the current Update loop.
                obj.destroyed = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            return Engine.Instantiate(original);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.ActiveComponents<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.ActiveComponents<T>().ToArray();
        }
    }
}
