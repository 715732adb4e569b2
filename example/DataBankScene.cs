// The data bank's part of the host scene (001): the assets a project would hold and the scene objects wired to them
// as a scene file would wire them (persistent listeners on buttons, listeners' UnityEvents writing into texts).
using System;
using System.Collections.Generic;
using System.Globalization;
using RenteVio.Internal.DataBank;
using RenteVio.Internal.DataBank.BasicTypes;
using RenteVio.Internal.DataBank.Preprocessors;
using RenteVio.Internal.DataBank.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>A preprocessor of the project: keeps an int within [min, max].</summary>
    [Serializable]
    public class ClampIntPreprocessor : IntPreprocessor
    {
        public int min;
        public int max;

        /// <summary>
        /// Math.Clamp lifts a value below min to min and lowers a value above max to max. With min
        /// 0 and max 100, 150 becomes 100 and -3 becomes 0. It throws ArgumentException when min is
        /// greater than max, so the two fields must keep min ≤ max.
        /// </summary>
        public override int OnValueChange(int newValue) => Math.Clamp(newValue, min, max);
    }

    /// <summary>A text link of the project for an int accessor.</summary>
    public class IntTextAccessorLink : TextAccessorLink<DataAccessor<int>, int>
    {
    }

    /// <summary>A service of the project: registers itself on the first scene load and counts its frames.</summary>
    public class UptimeService : Service<UptimeService>
    {
        /// <summary>
        /// Both counters start at zero and have private setters, so only this class raises them;
        /// the ServiceRead button is their only reader here.
        /// </summary>
        public int Updates { get; private set; }
        public int FixedUpdates { get; private set; }

        protected override void OnStart()
        {
            // Registers this instance with the provider. Until this runs, the ServiceRead button's
            // TryGetValue fails and it shows "Service: none".
            ServiceProvider<UptimeService>.Set(this);
            Debug.Log("UptimeService started");
        }

        protected override void OnUpdate() => Updates++;

        protected override void OnFixedUpdate() => FixedUpdates++;
    }

    public static class DataBankScene
    {
        /// <summary>
        /// Parent of every object that Text and Button make. Build assigns it first, so those
        /// helpers work only after that assignment; calling Build a second time would leave the
        /// earlier objects under the old root.
        /// </summary>
        static Transform root;

        public static void Build()
        {
            root = new GameObject("DataBank").transform;
            var hero = new GameObject("Hero");
            hero.transform.SetParent(root);
            // The StringFromObject, Vector2Set and Vector3Set buttons read from the hero at this
            // position (4, 5, 6).
            hero.transform.position = new Vector3(4f, 5f, 6f);

            // Data assets, seeded from their initialisations by the Blackboard at BeforeSceneLoad.
            var sound = Data<BoolScriptableData, bool>("Sound", new DefaultBoolInitialisation(), true);
            // Coins gets a one-entry preprocessor list, a ClampIntPreprocessor bounded to [0,
            // 100]. The list is written through the setup callback, which runs after the initial
            // value 10 and the other private fields are set.
            var coins = Data<IntScriptableData, int>("Coins", new DefaultIntInitialisation(), 10, false, d =>
                EngineHost.SetField(d, "_preprocessors", new List<IntPreprocessor> { new ClampIntPreprocessor { min = 0, max = 100 } }));
            var speed = Data<FloatScriptableData, float>("Speed", new DefaultFloatInitialisation(), 1.5f);
            var playerName = Data<StringScriptableData, string>("PlayerName", new DefaultStringInitialisation(), "Sam");
            var aim = Data<Vector2ScriptableData, Vector2>("Aim", new DefaultVector2Initialisation(), new Vector2(1f, 2f));
            var spawn = Data<Vector3ScriptableData, Vector3>("Spawn", new DefaultVector3Initialisation(), new Vector3(1f, 2f, 3f));
            // Score is the only data asset built here with nameAsKey true, so "Score" is the key
            // the accessor below uses to find it.
            var score = Data<IntScriptableData, int>("Score", new DefaultIntInitialisation(), 0, true);
            // The Blackboard's key list holds the seven assets made above; no asset for "Lives" is
            // among them.
            EngineHost.Asset<BlackboardData>("Blackboard", b =>
                b.dataKeys = new List<ScriptableData> { sound, coins, speed, playerName, aim, spawn, score });

            // Data listeners and text links.
            var soundText = Text("SoundText");
            var soundListener = Listener<BoolScriptableDataListener>(soundText.gameObject, sound, true);
            // An empty BoolUnityEvent with no listeners; the sound text is written only through
            // OnTrue and OnFalse.
            soundListener.OnChanged = new BoolUnityEvent();
            soundListener.OnTrue = On(() => soundText.text = "Sound: on");
            soundListener.OnFalse = On(() => soundText.text = "Sound: off");

            var coinsText = Text("CoinsText");
            // The coins listener gets its own child object. The ToggleCoinsListener button can
            // then switch it off and on without deactivating the text it writes.
            var coinsListener = new GameObject("CoinsListener");
            coinsListener.transform.SetParent(coinsText.transform);
            Listener<IntScriptableDataListener>(coinsListener, coins, true).OnChanged = On<IntUnityEvent, int>(v => coinsText.text = "Coins: " + v);
            var rawCoinsText = Text("RawCoinsText");
            var raw = rawCoinsText.gameObject.AddComponent<RawScriptableDataListener>();
            // The raw listener's fields are private, so the asset and raiseOnEnable are set by
            // name. The same coins asset feeds the typed listener, this one and the text link.
            EngineHost.SetField(raw, "m_data", coins);
            EngineHost.SetField(raw, "raiseOnEnable", true);
            // Reads back the listener's existing event and adds a runtime listener to it. The
            // value arrives as an object and is concatenated in its string form.
            EngineHost.GetField<ObjectUnityEvent>(raw, "m_event").AddListener(v => rawCoinsText.text = "Raw coins: " + v);
            var coinsLink = Text("CoinsLink").gameObject.AddComponent<TextDataLink>();
            EngineHost.SetField(coinsLink, "data", coins);
            Link(coinsLink, "Coins (link): $");

            var speedText = Text("SpeedText");
            Listener<FloatScriptableDataListener>(speedText.gameObject, speed, true).OnChanged =
                On<FloatUnityEvent, float>(v => speedText.text = "Speed: " + v.ToString(CultureInfo.InvariantCulture));
            var nameText = Text("NameText");
            Listener<StringScriptableDataListener>(nameText.gameObject, playerName, true).OnChanged = On<StringUnityEvent, string>(v => nameText.text = "Name: " + v);
            // Bound to no listener; only the StringFormat button writes this text.
            var greetingText = Text("GreetingText");
            var aimText = Text("AimText");
            Listener<Vector2ScriptableDataListener>(aimText.gameObject, aim, true).OnChanged = On<Vector2UnityEvent, Vector2>(v => aimText.text = "Aim: " + v);
            var spawnText = Text("SpawnText");
            Listener<Vector3ScriptableDataListener>(spawnText.gameObject, spawn, true).OnChanged = On<Vector3UnityEvent, Vector3>(v => spawnText.text = "Spawn: " + v);

            // A listener left without its asset: it warns and the scene goes on.
            new GameObject("BrokenListener").AddComponent<IntScriptableDataListener>().transform.SetParent(root);

            // Key accessors: the asset "Score" uses its name as key; "Lives" has no asset.
            var scoreLink = Text("ScoreText").gameObject.AddComponent<IntTextAccessorLink>();
            // The accessor holds only the string key "Score" in its dataKey field, not the asset.
            // The ScoreAdd10 button goes through this same accessor instance.
            scoreLink.data = Accessor<DataAccessor<int>>("dataKey", "Score");
            Link(scoreLink, "Score: $");
            // The same kind of accessor, keyed "Lives". LivesSet3 and LivesRead share this one
            // instance.
            var lives = Accessor<DataAccessor<int>>("dataKey", "Lives");
            var livesText = Text("LivesText");

            // Events, fired by asset and by key.
            var explode = EngineHost.Asset<ScriptableEvent>("Explode", e => EngineHost.SetField(e, "UseNameAsKey", true));
            // Both events get UseNameAsKey true, so the event accessors keyed "Explode" and
            // "Damage" below reach them.
            var damage = EngineHost.Asset<IntScriptableEvent>("Damage", e => EngineHost.SetField(e, "UseNameAsKey", true));
            var explosionsText = Text("ExplosionsText");
            // A local counter captured by the OnInvoked closure. The prefix increment makes the
            // first invocation show "Explosions: 1".
            var explosions = 0;
            var explodeListener = explosionsText.gameObject.AddComponent<ScriptableEventListener>();
            // m_event is assigned directly on this listener, while the damage listener's m_event
            // goes through SetField.
            explodeListener.m_event = explode;
            explodeListener.OnInvoked = On(() => explosionsText.text = "Explosions: " + ++explosions);
            var damageText = Text("DamageText");
            var damageListener = damageText.gameObject.AddComponent<IntScriptableEventListener>();
            // This typed listener and the raw one below share the damage event, so each invocation
            // updates both texts.
            EngineHost.SetField(damageListener, "m_event", damage);
            damageListener.OnInvoked = On<IntUnityEvent, int>(v => damageText.text = "Damage: " + v);
            var rawDamageText = Text("RawDamageText");
            var rawDamage = rawDamageText.gameObject.AddComponent<RawScriptableEventListener>();
            EngineHost.SetField(rawDamage, "m_event", damage);
            rawDamage.OnInvoked.AddListener(v => rawDamageText.text = "Raw damage: " + v);

            // Meta tags, a service.
            MetaProvider.SetMetaValue("Coins", "shop", "currency");
            // Before MetaTagSound is pressed, Coins and Score carry shop = currency, and only
            // Score carries saved.
            MetaProvider.SetMetaValue("Score", "shop", "currency");
            MetaProvider.SetMetaValue("Score", "saved", "yes");
            MetaProvider.SetMetaValue("Sound", "shop", "setting");
            var metaText = Text("MetaText");
            // With a null setup callback, the service asset keeps its default field values.
            EngineHost.Asset<UptimeService>("UptimeService", null);
            var serviceText = Text("ServiceText");

            // Buttons, as persistent listeners would call the assets.
            Button("BoolToggle", sound.Toggle);
            Button("IntAdd5", () => coins.Add(5));
            Button("IntMultiply2", () => coins.Multiply(2));
            // Flips only the active state of the listener's child object, so CoinsText stays
            // visible.
            Button("ToggleCoinsListener", () => coinsListener.SetActive(!coinsListener.activeSelf));
            Button("FloatAdd1", () => speed.Add(1f));
            Button("FloatMultiply2", () => speed.Multiply(2f));
            Button("StringConcatenate", () => playerName.Concatenate(" Jr"));
            Button("StringFormat", () => greetingText.text = playerName.Format("Hello, {0}!"));
            Button("StringFromObject", () => playerName.FromObject(hero));
            Button("Vector2Add", () => aim.Add(new Vector2(1f, 1f)));
            Button("Vector2Multiply", () => aim.Multiply(new Vector2(2f, 3f)));
            Button("Vector2Set", () => aim.Set(hero.transform));
            Button("Vector3Add", () => spawn.Add(new Vector3(1f, 0f, 0f)));
            Button("Vector3Multiply", () => spawn.Multiply(new Vector3(2f, 2f, 2f)));
            Button("Vector3Set", () => spawn.Set(hero.transform));
            // Reads Value through the accessor, adds 10, and writes it back under the same key.
            Button("ScoreAdd10", () => scoreLink.data.Value += 10);
            Button("LivesSet3", () => lives.Value = 3);
            Button("LivesRead", () => livesText.text = "Lives: " + lives.Value);
            Button("Explode", explode.Invoke);
            // This accessor is created once while Build runs, and its Invoke is bound as a method
            // group. Damage12ByKey instead makes a new accessor on every click.
            Button("ExplodeByKey", Accessor<EventAccessor>("eventKey", "Explode").Invoke);
            Button("Damage5", () => damage.Invoke(5));
            Button("Damage12ByKey", () => Accessor<EventAccessor<int>>("eventKey", "Damage").Invoke(12));
            // Joins the keys each query returns with ", ", in the order the queries return them.
            Button("MetaQuery", () => metaText.text = "currency: " + string.Join(", ", MetaProvider.KeysHavingMetaWithValue("shop", "currency"))
                + "; saved: " + string.Join(", ", MetaProvider.KeysHavingMeta("saved")));
            Button("MetaTagSound", () => MetaProvider.SetMetaValue("Sound", "shop", "currency"));
            Button("ServiceRead", () => serviceText.text = ServiceProvider<UptimeService>.TryGetValue(out UptimeService s)
                ? $"Service: {s.name}, {s.Updates} updates, {s.FixedUpdates} fixed updates" : "Service: none");
        }

        /// <summary>
        /// The callback writes the initial value into the initialisation object before handing that
        /// object to the asset. It then sets UseNameAsKey and runs the optional setup last, so
        /// setup sees the other fields already in place.
        /// </summary>
        static D Data<D, T>(string name, DataInitialisation<T> initialisation, T initial, bool nameAsKey = false, Action<D> setup = null)
            where D : ScriptableData<T> =>
            EngineHost.Asset<D>(name, d =>
            {
                EngineHost.SetField(initialisation, "m_initialValue", initial);
                EngineHost.SetField(d, "_initialisation", initialisation);
                EngineHost.SetField(d, "UseNameAsKey", nameAsKey);
                setup?.Invoke(d);
            });

        /// <summary>
        /// Adds the listener to the given object and sets its private m_data and raiseOnEnable by
        /// name. Any MonoBehaviour type is accepted, so those field names must exist on L.
        /// </summary>
        static L Listener<L>(GameObject go, ScriptableData data, bool raiseOnEnable) where L : MonoBehaviour
        {
            var listener = go.AddComponent<L>();
            EngineHost.SetField(listener, "m_data", data);
            EngineHost.SetField(listener, "raiseOnEnable", raiseOnEnable);
            return listener;
        }

        /// <summary>
        /// Creates the accessor with its parameterless constructor and stores the key in the named
        /// field. In this class that field is "dataKey" for data accessors and "eventKey" for event
        /// accessors.
        /// </summary>
        static A Accessor<A>(string field, string key) where A : new()
        {
            var accessor = new A();
            EngineHost.SetField(accessor, field, key);
            return accessor;
        }

        static void Link(TextLinkBase link, string format)
        {
            // Expects a TextMeshProUGUI on the link's own object. Every caller adds the link to an
            // object made by Text, which has one.
            var text = link.GetComponent<TextMeshProUGUI>();
            link.format = format;
            // Writes the link's string output straight into that text.
            link.onDataChanged = On<StringUnityEvent, string>(v => text.text = v);
        }

        static TextMeshProUGUI Text(string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(root);
            return go.AddComponent<TextMeshProUGUI>();
        }

        static void Button(string name, UnityAction onClick)
        {
            var go = new GameObject(name);
            go.transform.SetParent(root);
            go.AddComponent<Button>().onClick.AddListener(onClick);
        }

        /// <summary>
        /// Builds a new UnityEvent holding one runtime listener, for fields that take a plain
        /// UnityEvent.
        /// </summary>
        static UnityEvent On(UnityAction call)
        {
            var e = new UnityEvent();
            e.AddListener(call);
            return e;
        }

        /// <summary>
        /// The typed counterpart: E must be a UnityEvent&lt;T&gt; with a public parameterless
        /// constructor, such as IntUnityEvent or StringUnityEvent.
        /// </summary>
        static E On<E, T>(UnityAction<T> call) where E : UnityEvent<T>, new()
        {
            var e = new E();
            e.AddListener(call);
            return e;
        }
    }
}
