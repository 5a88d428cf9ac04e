// Stands in for the Unity engine's player loop: the scene's objects, Start and Update, coroutines, game time and
// Destroy. The host steps it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.PlayerLoop
{
    public static class FrameLoop
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static float time;
        static int frame;

        // For the host: an empty scene before it builds its own.
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            Resources.prefabs.Clear();
            time = 0;
        }

        /// <summary>
        /// Only Start, Update, coroutines and destroys run; Unity's FixedUpdate, LateUpdate and
        /// OnEnable are never called.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            }
            // Unlike Unity, which stops coroutines when their game object is deactivated, these go
            // on resuming on inactive objects.
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.frame < frame && coroutine.resumeAt <= time && coroutines.Contains(coroutine)) Resume(coroutine);
            }
            foreach (KeyValuePair<Object, float> destroy in destroys.ToArray())
            {
                if (destroy.Value <= time)
                {
                    destroys.Remove(destroy);
                    Remove(destroy.Key);
                }
            }
        }

        // Runs a coroutine to its next yield; it resumes next frame, or once its WaitForSeconds has passed.
        internal static void Resume(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            try
            {
                if (!coroutine.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = time + (wait == null ? 0 : wait.seconds);
            coroutine.frame = frame;
            coroutines.Add(coroutine);
        }

        // Calls a message such as Start, Update or OnMouseDown; like Unity, an exception is logged and play goes on.
        internal static void Send(Component target, string methodName)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                if (method != null) method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Unity would send OnDestroy here; this stub removes the target without any message.
        /// </summary>
        static void Remove(Object target)
        {
            if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                coroutines.RemoveAll(coroutine => coroutine.owner == component);
            }
            else if (target is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                Drop(gameObject);
            }
        }

        static void Drop(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            coroutines.RemoveAll(coroutine => coroutine.owner.gameObject == gameObject);
            foreach (GameObject child in gameObject.children)
            {
                Drop(child);
            }
        }
    }
}
