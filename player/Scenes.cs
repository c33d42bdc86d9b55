// The scenes, built in code as the Unity scenes held them; README.md gives the site's layout.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Jam.Jukai.Player
{
    public static class Scenes
    {
        /// <summary>
        /// These are bit positions: the mask for a layer is 1 &lt;&lt; layer, so the present
        /// layer's mask is 256 and the obstacle layer's 1024.
        /// </summary>
        public const int PresentLayer = 8, PastLayer = 9, ObstacleLayer = 10;

        /** The prototype of src/Scenes/CameraSwitch.cs: a present camera shuttered over and over. */
        public static Func<float, string> buildSwitch()
        {
            // Reset destroys whatever the last build made, and the closure returned reads the
            // objects made here afresh at each call.
            Engine.Reset();
            // global:: picks the CameraSwitch declared outside any namespace.
            var switcher = new GameObject("CameraSwitch").AddComponent<global::CameraSwitch>();
            switcher.presentCam = new GameObject("PresentCamera").AddComponent<Camera>();
            switcher.pastCam = new GameObject("PastCamera").AddComponent<Camera>();
            return time => format("time={0} height={1} fov={2}", time, switcher.presentCam.rect.height, switcher.presentCam.fieldOfView);
        }

        /** The site: SiteLogic first, so that its Start hooks it into GameApp before the others read it. */
        public static Func<float, string> buildSite()
        {
            Engine.Reset();
            var logic = new GameObject("SiteLogic").AddComponent<SiteLogic>();
            // SiteControl is added after SiteLogic on the same object, so it comes after it in the
            // engine's per-frame order.
            var control = logic.gameObject.AddComponent<SiteControl>();
            control.logic = logic;
            control.presentLayer = new LayerMask { value = 1 << PresentLayer };
            control.pastLayer = new LayerMask { value = 1 << PastLayer };

            // The character's box is 2 high around y 1, so it spans y 0 to 2; it is solid and on
            // layer 0, and it is the box the sequences' trigger boxes meet.
            var character = box("Character", new Vector3(0, 1, 0), new Vector3(0.5f, 2, 0.5f), 0).gameObject.AddComponent<Character>();
            // Only the obstacle layer is in this mask, so of the boxes built here only the wall
            // matches it.
            character.mask = new LayerMask { value = 1 << ObstacleLayer };
            character.presentTr = place("PresentPivot", character.transform, Vector3.zero);
            character.pastTr = place("PastPivot", character.transform, Vector3.zero);
            character.attachPtTr = place("AttachPoint", character.transform, new Vector3(0.3f, -0.3f, 0.6f));
            character.detachPtTr = place("DetachPoint", character.transform, new Vector3(0, 0, 1));
            logic.character = character;

            logic.switcher = new GameObject("CameraSwitch").AddComponent<CameraSwitch>();
            // Both cameras sit at the character's centre on their pivots, so they move with it.
            var presentCam = logic.switcher.presentCam = place("PresentCamera", character.presentTr, Vector3.zero).gameObject.AddComponent<Camera>();
            presentCam.gameObject.AddComponent<GUILayer>();
            logic.switcher.pastCam = place("PastCamera", character.pastTr, Vector3.zero).gameObject.AddComponent<Camera>();
            logic.blurEffect = logic.switcher.pastCam.gameObject.AddComponent<Blur>();
            logic.blurEffect.blurSize = 4f;

            logic.titleLabel = text("Title", Color.white);
            logic.switchIntroText = text("SwitchIntro", Color.white);
            logic.lineATexts = new[] { text("LineA1", Color.white), text("LineA2", Color.white) };
            // The A lines start inactive and stay out of the status until turned on; the walk
            // intros start active but with alpha 0.
            foreach (var line in logic.lineATexts)
                line.gameObject.SetActive(false);
            logic.walkIntroTexts = new[] { text("WalkIntro1", Color.clear), text("WalkIntro2", Color.clear) };
            logic.blackMask = new GameObject("BlackMask").AddComponent<GUITexture>();
            logic.blackMask.color = Color.black;
            var texts = new[] { logic.titleLabel, logic.switchIntroText }.Concat(logic.lineATexts).Concat(logic.walkIntroTexts).ToArray();

            var items = new[]
            {
                item("Stone", 1, new Vector3(0, 1, 1.5f), true),
                item("Jar", 2, new Vector3(0, 1, 8), true),
                item("Rock", 3, new Vector3(0, 1, -1.5f), false),
                item("Pedestal", 4, new Vector3(-3, 1, 1), false)
            };
            // The pedestal is the only target and waits for id 1, the stone's id; the rock and the
            // pedestal are not pickable.
            items[3].isTarget = true;
            items[3].waitingForId = 1;
            logic.targetList = new[] { items[3] };
            // The wall spans z -5 to -4 and x -10 to 10, behind the rock at z -1.5.
            box("Wall", new Vector3(0, 1, -4.5f), new Vector3(20, 4, 1), ObstacleLayer);

            // Sequences stand at z 3, 9 and 15 and their spots at z 0, 6 and 12, each spot 3 short
            // of its sequence; anim takes the Animator that sequence added.
            var can = sequence<CanSequence>(MemoryName.CanScene, 3);
            can.anim = can.GetComponent<Animator>();
            var chair = sequence<ChairSequence>(MemoryName.ChairScene, 9);
            chair.anim = chair.GetComponent<Animator>();
            var statue = sequence<StatueSequence>(MemoryName.StatueScene, 15);
            statue.anim = statue.GetComponent<Animator>();
            logic.memorySpots = new[] { spot("Can", can, 0), spot("Chair", chair, 6), spot("Statue", statue, 12) };
            logic.memorySpots[2].turnedOn = false;

            var sound = new GameObject("SoundControl").AddComponent<SoundControl>();
            // The status shows the index of the first playing track, or -1 when none plays.
            sound.tracks = Enumerable.Range(0, 4).Select(i => new GameObject("Track" + i).AddComponent<AudioSource>()).ToArray();
            // The site logic and the statue sequence share one AudioSource.
            logic.snd = statue.snd = new GameObject("StatueSound").AddComponent<AudioSource>();

            var airAttack = new GameObject("AirAttack").AddComponent<AirAttack>();
            // Prefab takes the aircraft out of the scene's object list, so it is not counted among
            // the planes in the status.
            airAttack.planePrefab = Engine.Prefab(new GameObject("Aircraft"));
            airAttack.planePrefab.AddComponent<Aircraft>();
            // Three spawn points, 40 ahead and 30 up, at x -20, 0 and 20, with no parent.
            airAttack.spawnPts = new[] { -20, 0, 20 }.Select(x => place("SpawnPoint", null, new Vector3(x, 30, 40))).ToArray();
            airAttack.gameObject.SetActive(false);
            logic.airAtkObj = airAttack.gameObject;

            // Every field is read at the call: cam names logic.currentCam, height is the present
            // camera's, held is the held item's id or none, gone lists inactive items, lit lists
            // spots whose Halo is enabled, and planes counts Aircraft objects in the scene.
            return time => format("time={0} stage={1} state={2} cam={3} height={4} pos={5} facing={6} held={7} level={8} blur={9} track={10} mask={11} texts={12} gone={13} lit={14} planes={15}",
                time, logic.stage, logic.state, logic.currentCam.gameObject.name, presentCam.rect.height,
                character.transform.position, character.transform.forward, character.HoldingItem ? character.HeldItem.id.ToString() : "none",
                logic.level, logic.blurEffect.blurSize, Array.FindIndex(sound.tracks, t => t.isPlaying), logic.blackMask.color.a,
                list(texts.Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name + ":" + format("{0}", t.color.a))),
                list(items.Where(c => !c.gameObject.activeSelf).Select(c => c.gameObject.name)),
                list(logic.memorySpots.Where(s => s.GetComponent<Halo>().enabled).Select(s => s.gameObject.name)),
                Engine.Objects.Count(o => o.GetComponent<Aircraft>() != null));
        }

        private static Transform place(string name, Transform parent, Vector3 localPosition)
        {
            var tr = new GameObject(name).transform;
            // The parent is set before the local position: the parent setter keeps the world
            // position, so setting the offset first would turn it into a world position.
            tr.parent = parent;
            tr.localPosition = localPosition;
            return tr;
        }

        private static BoxCollider box(string name, Vector3 position, Vector3 size, int layer)
        {
            var obj = new GameObject(name) { layer = layer };
            obj.transform.position = position;
            var collider = obj.AddComponent<BoxCollider>();
            collider.size = size;
            return collider;
        }

        private static GUIText text(string name, Color color)
        {
            var label = new GameObject(name).AddComponent<GUIText>();
            label.color = color;
            return label;
        }

        /** An item tagged "Item" on the present layer. */
        private static Clickable item(string name, int id, Vector3 position, bool pickable)
        {
            var obj = box(name, position, new Vector3(0.4f, 0.4f, 0.4f), PresentLayer).gameObject;
            obj.tag = "Item";
            var clickable = obj.AddComponent<Clickable>();
            clickable.id = id;
            clickable.pickable = pickable;
            return clickable;
        }

        /** A memory's sequence at x 5, hidden, with a trigger box and an Animator. */
        private static T sequence<T>(MemoryName memory, float z) where T : MemorySequence, new()
        {
            // The trigger box is 2 by 2 by 1 on layer 0; Engine.Step sends OnTriggerEnter when a
            // solid box, such as the character's, first overlaps it.
            var trigger = box(typeof(T).Name, new Vector3(5, 1, z), new Vector3(2, 2, 1), 0);
            trigger.isTrigger = true;
            trigger.gameObject.AddComponent<Animator>();
            var seq = trigger.gameObject.AddComponent<T>();
            seq.memoryName = memory;
            // Engine.Step only tests boxes on active objects, so the sequence fires no trigger
            // until something activates it.
            seq.gameObject.SetActive(false);
            return seq;
        }

        /** A lit memory spot at x 5, with its halo. */
        private static MemorySpot spot(string name, MemorySequence seq, float z)
        {
            var obj = new GameObject(name);
            obj.transform.position = new Vector3(5, 1, z);
            obj.AddComponent<Halo>();
            var memory = obj.AddComponent<MemorySpot>();
            // The spot takes its memory name from its sequence, so the two agree when built.
            memory.memoryName = seq.memoryName;
            memory.sequence = seq;
            memory.triggerDist = 1.5f;
            return memory;
        }

        private static string list(System.Collections.Generic.IEnumerable<string> names)
        {
            var joined = string.Join(",", names);
            // An empty list shows as none rather than as an empty field.
            return joined.Length == 0 ? "none" : joined;
        }

        /** Numbers to two places, vectors as x,y,z. */
        private static string format(string pattern, params object[] values)
        {
            // Adding 0f turns a -0 from rounding into 0; a vector goes through this method again,
            // so (0,1,0) shows as 0.00,1.00,0.00, and ints and strings pass through as they are.
            var shown = values.Select(v => v is float ? ((float)Math.Round((float)v, 2) + 0f).ToString("0.00", CultureInfo.InvariantCulture)
                : v is Vector3 ? format("{0},{1},{2}", ((Vector3)v).x, ((Vector3)v).y, ((Vector3)v).z) : v).ToArray();
            return string.Format(pattern, shown);
        }
    }
}
