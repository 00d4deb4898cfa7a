// Stand-in for the engine's player loop: scene loading, the frames (Awake/Start, coroutines,
// tweens, trigger contacts, end-of-frame destroys), the phone's taps and drags, and a plain
// listing of what the screen shows. The example registers the scenes and drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public const float loadingTime = 0.5f;
        public const float screenWidth = 1280, screenHeight = 720;
        public static readonly List<Action> scenes = new List<Action>();
        public static readonly List<string> errors = new List<string>();
        internal static int frame;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static int sceneToLoad = -1;
        static readonly List<(double at, Action action)> timers = new List<(double, Action)>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // An exception in a script is reported and the game goes on, as on the phone.
        internal static void guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                errors.Add(inner.ToString());
                Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
            }
        }

        // Runs an action after some unscaled time, as the outside services answer.
        internal static void after(float seconds, Action action)
        {
            timers.Add((Time.unscaledTime + seconds, action));
        }

        // Destroys the current scene and builds scene index through the example.
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) destroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            contacts.Clear();
            sceneToLoad = -1;
            // The new scene is built inside this call; Unity's SceneManager.LoadScene finishes
            // loading only in the next frame.
            scenes[index]();
            awakeAndStart();
        }

        // Awake, then Start, once for each active behaviour before its first frame.
        static void awakeAndStart()
        {
            List<MonoBehaviour> waiting = behaviours.Where(b => !b.started && !b.isDead && b.gameObject.activeInHierarchy).ToList();
            foreach (MonoBehaviour b in waiting.Where(b => !b.awoken))
            {
                b.awoken = true;
                b.send("Awake");
            }
            foreach (MonoBehaviour b in waiting.Where(b => !b.isDead))
            {
                b.started = true;
                b.send("Start");
            }
            behaviours.RemoveAll(b => b.started || b.isDead);
        }

        public static void Frame()
        {
            awakeAndStart();
            frame++;
            Time.unscaledTime += frameTime;
            Time.time += frameTime * Time.timeScale;
            foreach (var timer in timers.Where(t => t.at <= Time.unscaledTime).ToList())
            {
                timers.Remove(timer);
                guard(timer.action);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && !c.owner.isDead && frame >= c.resumeFrame && Time.time >= c.resumeAt - 1e-6) c.step();
                if (c.done || c.owner.isDead) coroutines.Remove(c);
            }
            LeanTween.step(frameTime * Time.timeScale);
            touchTriggers();
            foreach (GameObject go in toDestroy.ToList()) destroyNow(go);
            toDestroy.Clear();
            if (sceneToLoad >= 0) LoadScene(sceneToLoad);
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime); i++) Frame();
        }

        static void destroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject part in go.selfAndDescendants().ToList())
            {
                foreach (MonoBehaviour b in part.components.OfType<MonoBehaviour>()) b.send("OnDestroy");
                part.destroyed = true;
                objects.Remove(part);
            }
            go.transform.SetParent(null);
        }

        // Two enabled boxes that start or stop overlapping tell the scripts on both objects.
        static void touchTriggers()
        {
            // Any two enabled BoxCollider2D on different active objects count as touching once
            // they overlap; Unity also needs a Rigidbody2D on one of them, and trigger messages
            // only for a collider marked as trigger.
            List<BoxCollider2D> boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in contacts.Except(now).ToList()) tellPair(pair, "OnTriggerExit2D");
            foreach (var pair in now.Except(contacts).ToList()) tellPair(pair, "OnTriggerEnter2D");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void tellPair((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            tell(pair.a.gameObject, message, pair.b);
            tell(pair.b.gameObject, message, pair.a);
        }

        static void tell(GameObject go, string message, Collider2D other)
        {
            if (go.destroyed) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.send(message, other);
        }

        // The active object of that name, or null.
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.objectName == name && o.activeInHierarchy);
        }

        // A tap or a drag reaches only an active object whose Image takes raycasts.
        static bool touchable(GameObject go)
        {
            // Only an Image counts as a hit target here; in Unity any Graphic with raycastTarget,
            // such as a Text, can take the pointer, and the topmost one under it gets the event.
            Image image = go == null ? null : go.GetComponent<Image>();
            return image != null && image.enabled && image.raycastTarget && go.activeInHierarchy;
        }

        static void handlers<T>(GameObject go, Action<T> call)
        {
            foreach (T handler in go.components.OfType<T>().ToList()) guard(() => call(handler));
        }

        public static bool Tap(GameObject go)
        {
            if (!touchable(go)) return false;
            Input.mousePosition = go.transform.position;
            PointerEventData data = new PointerEventData();
            // A tap here sends only OnPointerClick; Unity sends OnPointerDown and OnPointerUp to
            // the object before the click.
            handlers<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            Frame();
            return true;
        }

        // Presses the object, drags the pointer onto the target in steps of one frame, and lets go.
        public static bool Drag(GameObject go, GameObject target)
        {
            if (!touchable(go) || target == null) return false;
            Vector3 from = go.transform.position, to = target.transform.position;
            PointerEventData data = new PointerEventData();
            Input.mousePosition = from;
            handlers<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            // OnBeginDrag is sent right after the press here; Unity sends it only once the pointer
            // has moved past the drag threshold.
            handlers<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
            const int steps = 10;
            for (int i = 1; i <= steps; i++)
            {
                Input.mousePosition = Vector3.Lerp(from, to, i / (float)steps);
                handlers<IDragHandler>(go, h => h.OnDrag(data));
                Frame();
            }
            handlers<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Frame();
            return true;
        }

        // What the screen shows: each active object on the screen with a picture or a text, and its state.
        public static string Show()
        {
            StringBuilder text = new StringBuilder();
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) describe(root, 0, text);
            return text.ToString();
        }

        static void describe(GameObject go, int depth, StringBuilder text)
        {
            if (!go.activeInHierarchy) return;
            Vector3 p = go.transform.position;
            Image image = go.GetComponent<Image>();
            Text label = go.GetComponent<Text>();
            bool onScreen = p.x >= 0 && p.x <= screenWidth && p.y >= 0 && p.y <= screenHeight;
            if (onScreen && ((image != null && image.enabled) || label != null))
            {
                text.Append(new string(' ', depth * 2)).Append(go.objectName);
                if (label != null) text.Append(" \"").Append(label.text).Append('"');
                if (image != null && image.sprite != null && image.sprite.name != go.objectName) text.Append(" [").Append(image.sprite.name).Append(']');
                if (image != null && image.fillAmount < 1) text.Append(" fill ").Append(image.fillAmount.ToString("0.00"));
                if (image != null && image.color.a == 0) text.Append(" (clear)");
                Button button = go.GetComponent<Button>();
                if (button != null) text.Append(button.enabled && (image == null || image.raycastTarget) ? " (button)" : " (button off)");
                Animation animation = go.GetComponent<Animation>();
                if (animation != null && animation.isPlaying) text.Append(" (animating)");
                text.AppendLine();
                depth++;
            }
            foreach (Transform child in go.transform.children.ToList()) describe(child.gameObject, depth, text);
        }
    }
}
