// Stands in for the Unity engine: camera, mouse, cursor, resources, files, sprites and colliders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// In this stub any active Camera is returned, while Unity's main needs the MainCamera tag.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        // One screen pixel is one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButton;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && leftButton;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Resources
    {
        internal static List<KeyValuePair<string, GameObject>> prefabs = new List<KeyValuePair<string, GameObject>>();

        // For the host: a prefab that LoadAll finds under the path.
        public static void Add(string path, GameObject prefab)
        {
            prefabs.Add(new KeyValuePair<string, GameObject>(path, prefab));
        }

        public static T[] LoadAll<T>(string path)
        {
            return prefabs.FindAll(prefab => prefab.Key == path).ConvertAll(prefab => prefab.Value.GetComponent<T>()).ToArray();
        }
    }

    public static class Application
    {
        /// <summary>
        /// A settable field here, whose folder is created at startup; in Unity this is a read-only
        /// property.
        /// </summary>
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Farm")).FullName;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider : Component
    {
    }
}
