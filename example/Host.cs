/*
 * Turns lines of text into the engine calls and player input that a running game would receive.
 * Launch clears every writable static field of the game's assembly, resets Engine, registers
 * SceneBuilder.Build, loads the scene and runs one frame. Run then parses each line and passes it
 * to Tap, Set, Touch, Leave, Wait, Show or ShowObject, or changes Engine.HeldKeys. Touch records
 * player contacts in a shared list; Leave removes from it, and Wait replays it as collision-stay
 * messages before every frame. Objects are found by name through Engine.Matches, active ones
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's and the player's part: launches the scene, runs frames, and turns taps,
/// contacts and keys into the calls the engine would make.
/// </summary>
public class Host
{
    /// <summary>
    /// One ongoing meeting of the player with another collider. It lasts from Touch until Leave, or
    /// until Wait finds that either side has been destroyed.
    /// </summary>
    class Contact
    {
        public GameObject player;
        /// <summary>
        /// The player collider picked at Touch time. Every later message for this contact reuses
        /// it, even if the player has enabled other colliders since.
        /// </summary>
        public Collider2D playerCollider;
        public Collider2D other;
    }

    /// <summary>
    /// Kept in Touch order, so Leave ends the oldest contact whose object matches the name.
    /// </summary>
    readonly List<Contact> contacts = new List<Contact>();

    /// <summary>A launch of the game, as a fresh start of the player: nothing of an earlier run
    /// is left but what PlayerPrefs stored.</summary>
    public static Host Launch()
    {
        // Sets every static field that is neither const nor readonly, public or private, in every
        // type of the game's assembly to its default (0, false or null). This keeps singleton
        // references and other statics from an earlier Launch in the same process out of the new
        // scene.
        foreach (Type t in typeof(GameManager).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        // Engine is reset and given the builder before LoadScene. One frame runs before the Host
        // is returned, so it has run before the first command is read.
        Engine.Reset();
        Engine.SceneBuilder = SceneBuilder.Build;
        Engine.LoadScene();
        Engine.Frame();
        return new Host();
    }

    /// <summary>Runs one command line; false once it is "quit".</summary>
    public bool Run(string line)
    {
        // At most four words are split off, and the fourth keeps the rest of the line with its
        // spaces: "set Sign text Hello there" gives words[3] = "Hello there". RemoveEmptyEntries
        // makes a run of spaces count as one.
        string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are comments. They change nothing and keep the
        // loop going.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return true;
        try
        {
            switch (words[0])
            {
                // The third word, when present, becomes the argument for the method's first
                // parameter.
                case "tap": Tap(words[1], words[2], words.Length > 3 ? words[3] : null); break;
                case "touch": Touch(words[1], words.Length > 2 ? words[2] : null); break;
                case "leave": Leave(words[1]); break;
                case "set": Set(words[1], words[2], words[3]); break;
                // Key names are parsed ignoring case, so "key space" and "key Space" both give
                // KeyCode.Space. An unknown name raises ArgumentException, which is reported
                // below.
                case "key": Engine.HeldKeys.Add(Key(words[1])); break;
                case "unkey": Engine.HeldKeys.Remove(Key(words[1])); break;
                // Seconds are read in the invariant culture, so "0.5" parses the same on every
                // machine; at 1/60 s per frame it runs 30 frames.
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "show": Engine.Print(words.Length > 1 ? ShowObject(words[1]) : Show()); break;
                case "quit": return false;
                default: Engine.Print("[host] unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException)
        {
            // Missing words show up as IndexOutOfRangeException from words[n], and the whole line
            // is echoed back. Lookup and parse failures from the helpers print only their message.
            Engine.Print("[host] " + (e is IndexOutOfRangeException ? "missing words in: " + line : e.Message));
        }
        catch (Exception e)
        {
            // As the engine does, a script's fault is logged and play goes on.
            Engine.Print("[error] " + e);
        }
        // A failed command does not end the session; only quit returns false.
        return true;
    }

    static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

    /// <summary>A button press or an animation event: METHOD on the scripts of OBJECT.</summary>
    public void Tap(string objectName, string method, string arg = null)
    {
        // Every script on the object that has METHOD, as Engine.Find resolves it, is called, so
        // one tap can reach several scripts. It fails only when none of them has the method.
        GameObject go = Find(objectName) ?? throw new ArgumentException("no object " + objectName);
        bool called = false;
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = Engine.Find(mb.GetType(), method);
            if (m == null)
                continue;
            ParameterInfo[] ps = m.GetParameters();
            // Parameterless methods get no arguments. Otherwise ARG is converted to the first
            // parameter's type, with the tapped object as the receiving side of any Collision2D.
            Engine.Call(mb, method, ps.Length == 0 ? null : new[] { Argument(arg, ps[0].ParameterType, go) });
            called = true;
        }
        if (!called)
            throw new ArgumentException("no " + method + " on " + objectName);
    }

    /// <summary>An inspector value: FIELD of the scripts of OBJECT, VALUE read as a tap's ARG.</summary>
    public void Set(string objectName, string field, string value)
    {
        GameObject go = Find(objectName) ?? throw new ArgumentException("no object " + objectName);
        bool set = false;
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            // Type.GetField(name) finds only public fields, so non-public serialized fields cannot
            // be set this way. Every script on the object that has the field gets the value.
            FieldInfo f = mb.GetType().GetField(field);
            if (f == null)
                continue;
            f.SetValue(mb, Argument(value, f.FieldType, go));
            set = true;
        }
        if (!set)
            throw new ArgumentException("no field " + field + " on " + objectName);
    }

    /// <summary>ARG as the type a method or field takes; a collision is one between the named
    /// object and TARGET, as a contact would give it.</summary>
    static object Argument(string arg, Type type, GameObject target)
    {
        // A missing word gives the type's default: 0 for int, false for bool, null for classes.
        if (arg == null)
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type == typeof(string))
            return arg;
        if (type == typeof(bool))
            return bool.Parse(arg);
        if (type == typeof(int))
            return int.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(float))
            return float.Parse(arg, CultureInfo.InvariantCulture);
        // Enum names are case-sensitive here, unlike in Key.
        if (type.IsEnum)
            return Enum.Parse(type, arg);
        // Any other type reads ARG as an object name. A GameObject parameter gets that object, and
        // a component type gets its component (null if it has none). Collision2D pairs the named
        // object's collider with TARGET's, so "tap Character1 OnCollisionEnter2D Ground" gives
        // Character1 a collision whose collider is Ground's.
        GameObject go = Find(arg) ?? throw new ArgumentException("no object " + arg);
        if (type == typeof(Collision2D))
            return Collision(go.GetComponent<Collider2D>(), target.GetComponent<Collider2D>());
        return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
    }

    /// <summary>The player meets NAME: both sides hear the enter message. An object the scene
    /// does not have is made as a trigger with TAG.</summary>
    public void Touch(string name, string tag = null)
    {
        // The player is whatever GameManager.instance.player points at; an inactive player cannot
        // be touched.
        GameObject player = GameManager.instance.player.gameObject;
        if (!player.activeInHierarchy)
        {
            Engine.Print("[host] the player is not in play");
            return;
        }
        // A named object that exists only inactive is refused; a new object is made only for a
        // name that no object has.
        GameObject other = FindActive(name);
        if (other == null && Find(name) != null)
        {
            Engine.Print("[host] " + name + " is not active");
            return;
        }
        if (other == null)
        {
            // The made-up object is a trigger, so the enter message is OnTriggerEnter2D, and TAG
            // is what the receiving scripts see when they compare tags.
            other = new GameObject(name, typeof(BoxCollider2D));
            other.tag = tag ?? "Untagged";
            other.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        // An existing object without a collider is given a trigger box, so both sides have a
        // collider to pass.
        Collider2D oc = other.GetComponent<Collider2D>();
        if (oc == null)
        {
            oc = other.AddComponent<BoxCollider2D>();
            oc.isTrigger = true;
        }
        // The player may carry several colliders, so the first enabled one stands for it; if none
        // is enabled, the first one is used.
        Collider2D pc = player.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled) ?? player.GetComponent<Collider2D>();
        Contact contact = new Contact { player = player, playerCollider = pc, other = oc };
        contacts.Add(contact);
        // Whether the other collider is a trigger decides between trigger and collision messages.
        Deliver(contact, oc.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
    }

    public void Leave(string name)
    {
        // Only contacts whose other object still exists can match. The exit kind follows isTrigger
        // as it is now, which can differ from the enter kind if it changed in between.
        Contact contact = contacts.FirstOrDefault(c => c.other && Engine.Matches(c.other.gameObject, name));
        if (contact == null)
            throw new ArgumentException("not touching " + name);
        contacts.Remove(contact);
        Deliver(contact, contact.other.isTrigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
    }

    static void Deliver(Contact c, string message)
    {
        // Trigger messages pass the other side's collider. Collision messages pass a Collision2D
        // whose collider is the other side and whose otherCollider is the receiver, as Unity fills
        // them.
        bool trigger = message.StartsWith("OnTrigger");
        object toPlayer = trigger ? c.other : (object)Collision(c.other, c.playerCollider);
        object toOther = trigger ? c.playerCollider : (object)Collision(c.playerCollider, c.other);
        Send(c.player, message, toPlayer);
        // The player's handlers may have destroyed the other object, so that object is told only
        // if it still exists.
        if (c.other)
            Send(c.other.gameObject, message, toOther);
    }

    static Collision2D Collision(Collider2D collider, Collider2D other)
    {
        // A single contact point at the other collider's object position, with an upward normal.
        ContactPoint2D point = new ContactPoint2D { point = collider.transform.position, normal = Vector2.up };
        return new Collision2D { collider = collider, otherCollider = other, contacts = new[] { point } };
    }

    static void Send(GameObject go, string message, object arg)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            Engine.Call(mb, message, new[] { arg });
    }

    /// <summary>Runs frames of 1/60 s, touching contacts staying as the physics engine would.</summary>
    public void Wait(float seconds)
    {
        // Seconds become whole frames by rounding: 0.01 s is 0.6 frames and runs 1 frame, while
        // 0.005 s is 0.3 frames and runs none.
        int frames = (int)Math.Round(seconds / Engine.FrameTime);
        for (int i = 0; i < frames; i++)
        {
            // Contacts whose objects were destroyed are dropped first, by Unity's null check.
            // Trigger contacts get no stay message; only collisions do.
            contacts.RemoveAll(c => !c.other || !c.player);
            foreach (Contact c in contacts.ToArray())
                if (!c.other.isTrigger)
                    Deliver(c, "OnCollisionStay2D");
            // Stay messages go out before each frame, not after it.
            Engine.Frame();
        }
    }

    public static GameObject FindActive(string name)
    {
        return Engine.Objects.FirstOrDefault(go => go.activeInHierarchy && Engine.Matches(go, name));
    }

    public static GameObject Find(string name)
    {
        // Active objects win, so a name shared by an inactive template under Prefabs and a live
        // object resolves to the live one. Failing that, the first match in any state is returned.
        return FindActive(name) ?? Engine.Objects.FirstOrDefault(go => Engine.Matches(go, name));
    }

    /// <summary>The game's state in one line.</summary>
    public string Show()
    {
        GameManager gm = GameManager.instance;
        Transform player = gm.player;
        PlayerManager pm = player.GetComponent<PlayerManager>();
        UIManager ui = UIManager._instance;
        List<string> screens = new List<string>();
        // Only direct children of the canvas that are themselves active count as screens.
        foreach (Transform t in gm.canvas.transform)
            if (t.gameObject.activeSelf)
                screens.Add(t.name);
        // The level is printed one-based. The player position becomes (hidden) while the player is
        // inactive, the message shows only while its panel is active, and newlines in the end text
        // are escaped so the output stays on one line.
        return string.Format(CultureInfo.InvariantCulture,
            "world={0} level={1} lives={2} running={3} gameOver={4} timeScale={5} screens=[{6}] player={7}{8} velocity={9} controls={10} oxygen={11:0.###} message=\"{12}\" endText=\"{13}\" labels=[{14}]",
            gm.currentWorld, gm.currentLevel + 1, LivesManager.instance.currentLives, gm.gameRunning, gm.isGameOver, Time.timeScale,
            string.Join(",", screens), player.name, player.gameObject.activeInHierarchy ? player.position.ToString() : "(hidden)",
            player.GetComponent<Rigidbody2D>().velocity, pm.currentControls, player.GetComponent<PlayerOxygenBar>().oxygenLeft,
            ui.genericMessagePanel.activeSelf ? ui.genericMessageText.text : "", gm.endText.text.Replace("\n", "\\n"), string.Join(",", GUI.labels));
    }

    /// <summary>One object's state: active, position, and its components' values.</summary>
    public string ShowObject(string name)
    {
        GameObject go = Find(name) ?? throw new ArgumentException("no object " + name);
        List<string> parts = new List<string>
        {
            string.Format(CultureInfo.InvariantCulture, "{0} active={1} tag={2} position={3} rotation={4:0.#} scale={5} children={6}",
                go.name, go.activeInHierarchy, go.tag, go.transform.position, go.transform.eulerAngles.z, go.transform.localScale, go.transform.childCount)
        };
        // Every component except Transform is listed, and Behaviours also show their enabled flag.
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform)
                continue;
            List<string> values = new List<string>();
            if (c is Behaviour b)
                values.Add("enabled=" + b.enabled);
            // Walks from the concrete type upward and stops before MonoBehaviour, Behaviour or
            // Component, so only fields that the component's own classes declare are shown.
            // DeclaredOnly keeps each inherited field from being listed twice.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    // A dictionary is flattened into "key:value" pairs joined by commas, and is
                    // then printed as a string.
                    if (v is IDictionary d)
                        v = string.Join(",", d.Keys.Cast<object>().Select(k => k + ":" + d[k]));
                    // Only plain values are printed, with floats cut to three decimals (0.33333
                    // gives 0.333). Unity objects show their name, or null when destroyed or
                    // unset; other values, such as arrays and lists, are left out.
                    if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Vector2 || v is Vector3 || v is Color)
                        values.Add(f.Name + "=" + (v is float x ? x.ToString("0.###", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture)));
                    else if (v is UnityEngine.Object o)
                        values.Add(f.Name + "=" + (o ? o.name : "null"));
                }
            parts.Add(c.GetType().Name + "(" + string.Join(" ", values) + ")");
        }
        return string.Join(" | ", parts);
    }
}
