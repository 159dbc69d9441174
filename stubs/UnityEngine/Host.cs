// A stand-in for the Unity engine: the host's side, which loads levels and runs their frames as
// the engine does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        // Level builders: 0 is the menu, 1 the game.
        public static Action[] levels;
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static bool quit;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static int pendingLevel = -1;
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void Load(int level)
        {
            scene.Clear();
            touching.Clear();
            Time.timeSinceLevelLoad = 0;
            levels[level]();
            foreach (GameObject o in scene.ToList())
            {
                o.Send("Awake");
            }
        }

        public static void Frame()
        {
            // Start comes before the first Update, also for objects made during another Start.
            for (GameObject o; (o = scene.FirstOrDefault(x => x.active && !x.started)) != null;)
            {
                o.started = true;
                o.Send("Start");
            }
            foreach (GameObject o in Active())
            {
                o.Send("Update");
            }
            Contacts();
            GUI.boxes.Clear();
            foreach (GameObject o in Active())
            {
                o.Send("OnGUI");
            }
            scene.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.Clear();
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        static List<GameObject> Active() => scene.Where(o => o.active).ToList();

        // Both sides hear of two boxes when they begin to overlap, and again only after parting.
        static void Contacts()
        {
            List<BoxCollider2D> boxes = Active().SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (!a.Overlaps(b))
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        a.gameObject.Send("OnTriggerEnter2D", b);
                        b.gameObject.Send("OnTriggerEnter2D", a);
                    }
                }
            }
        }
    }
}
