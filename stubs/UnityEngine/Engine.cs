// Stand-in for the Unity engine's player loop: the one static driver that the start and the tests call
// to run frames and to clear the scene between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Frames run by Run all last exactly this long, so every frame has the same deltaTime at a
        /// given timeScale, unlike Unity's measured frames.
        /// </summary>
        public const float FrameLength = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Type[] engineTypes = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object) };
        internal static int frameCount;

        /// <summary>
        /// One frame: Start for scripts that have not started, Update for every enabled script on an
        /// active object, then the coroutines whose wait is over, then those waiting for the frame's end.
        /// </summary>
        public static void Frame(float length)
        {
            frameCount++;
            Time.deltaTime = length * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> scripts = ActiveComponents<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (script.enabled && !script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            // Frame sends only Start and Update; LateUpdate, FixedUpdate and Unity's other
            // per-frame messages are never called here.
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    Call(script, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.IsReady(frameCount))
                {
                    Step(coroutine);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.wait is WaitForEndOfFrame)
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        public static void Run(float seconds)
        {
            // Time moves only in whole frames here: Run(1f) gives Math.Round(30) = 30 frames,
            // while Run(0.01f) rounds 0.3 to 0 and lets no time pass.
            int frames = (int)Math.Round(seconds / FrameLength);
            for (int i = 0; i < frames; i++)
            {
                Frame(FrameLength);
            }
        }

        /// <summary>
        /// Clears the scene, pools, prefs, time and the services' stand-ins.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject obj in objects)
            {
                obj.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            frameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.Clear();
            ObjectPool.Clear();
            Facebook.Unity.FB.Reset();
            UM_GameServiceManager.Reset();
            Billing.BillingClient.Reset();
        }

        internal static IEnumerable<T> ActiveComponents<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            Step(coroutine);
            if (!coroutine.done)
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        /// <summary>
        /// Runs a coroutine to its next yield; a finished coroutine that it waits for does not hold it.
        /// </summary>
        private static void Step(Coroutine coroutine)
        {
            while (true)
            {
                bool more;
                try
                {
                    more = coroutine.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (!more)
                {
                    coroutine.done = true;
                    return;
                }
                object wait = coroutine.routine.Current;
                if (wait is Coroutine inner && inner.done)
                {
                    continue;
                }
                coroutine.Wait(wait, frameCount);
                return;
            }
        }

        internal static void StopCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.done |= !coroutine.owner.gameObject.activeInHierarchy;
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour script && !script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        internal static void Activated(GameObject obj)
        {
            foreach (Component component in obj.components.ToArray())
            {
                Awake(component);
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activated(child.gameObject);
                }
            }
        }

        internal static void Destroy(GameObject obj)
        {
            foreach (Transform child in obj.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().Where(s => s.awoken))
            {
                Call(script, "OnDestroy");
            }
            obj.destroyed = true;
            objects.Remove(obj);
            StopCoroutines();
        }

        /// <summary>
        /// Calls a script's message method (any access, no parameters) as the engine does; an
        /// exception is logged, not thrown. Returns whether the component has that method.
        /// </summary>
        internal static bool Call(Component component, string methodName)
        {
            // A message method that returns IEnumerator, such as a coroutine Start, is invoked but
            // never stepped, so its body never runs, whereas Unity starts it as a coroutine.
            MethodInfo method = FindMethod(component.GetType(), methodName);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string methodName)
        {
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, methodName)] = method;
            }
            return method;
        }

        /// <summary>
        /// Clones an object with its children and components; fields that pointed inside the
        /// original point at the clone's parts. The clone wakes if it is active.
        /// </summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, clones);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in clones.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                CopyFields(pair.Key, pair.Value, clones);
            }
            if (copy.activeInHierarchy)
            {
                Activated(copy);
            }
            return (T)clones[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> clones)
        {
            GameObject copy = new GameObject(source.name) { active = source.active };
            clones[source] = copy;
            clones[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                clones[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, clones).transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Copies every instance field, private and unserialized ones included, and shares lists
        /// and other non-Object references with the original; Unity copies only serialized fields
        /// and gives the clone its own copies of them.
        /// </summary>
        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> clones)
        {
            if (source is Behaviour behaviour)
            {
                ((Behaviour)copy).enabled = behaviour.enabled;
            }
            for (Type type = source.GetType(); !engineTypes.Contains(type); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(source);
                    if (value is Object reference && clones.TryGetValue(reference, out Object clone))
                    {
                        value = clone;
                    }
                    field.SetValue(copy, value);
                }
            }
        }
    }
}
