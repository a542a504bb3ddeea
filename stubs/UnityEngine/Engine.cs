// Stand-in for Unity's player loop: the scenes, the running scene, one frame and 2D contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each scene's builder returns the root objects the scene holds.
        /// </summary>
        public static readonly Dictionary<string, Func<IEnumerable<GameObject>>> scenes = new Dictionary<string, Func<IEnumerable<GameObject>>>();
        public static string sceneName;
        internal static string pendingScene;
        internal static List<GameObject> objects = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Start for new behaviours, Update for each behaviour on an active object, then contacts.
        /// A scene load asked for during the frame happens once it is over.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Behaviours(objects);
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.isActiveAndEnabled))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.isActiveAndEnabled))
            {
                behaviour.Send("Update");
            }
            Contacts();
            LoadPendingScene();
        }

        /// <summary>
        /// Replaces the running scene with the one SceneManager.LoadScene asked for. Every behaviour
        /// gets Awake before any gets Start.
        /// </summary>
        public static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            sceneName = pendingScene;
            pendingScene = null;
            objects = new List<GameObject>();
            touching.Clear();
            foreach (GameObject root in scenes[sceneName]())
            {
                Join(root);
            }
        }

        internal static void Join(GameObject root)
        {
            List<GameObject> tree = root.Tree().ToList();
            objects.AddRange(tree);
            Behaviours(tree).ForEach(b => b.Send("Awake"));
        }

        internal static List<Collider2D> Colliders()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> gameObjects)
        {
            return gameObjects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Pairs that begin to overlap get OnCollisionEnter2D, pairs still overlapping get
        /// OnCollisionStay2D, on both objects. Nothing is pushed apart.
        /// </summary>
        static void Contacts()
        {
            List<Collider2D> colliders = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j].transform.position, colliders[j].radius))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                a.gameObject.SendMessage(message, new Collision2D(b.gameObject));
                b.gameObject.SendMessage(message, new Collision2D(a.gameObject));
            }
            touching = now;
        }
    }
}
