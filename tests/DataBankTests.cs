// The data bank (001): typed data assets, initial values, listeners, events, key accessors, text links, meta tags and
// services, each through the host's data bank scene.
using System;
using Host;
using RenteVio.Internal.DataBank;
using RenteVio.Internal.DataBank.BasicTypes;
using RenteVio.Internal.DataBank.Utilities;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the data bank through a scene built by DataBankScene.Build. Each test resets the engine
/// host, loads the scene, presses named buttons and then reads the TMP_Text of named objects, so
/// most assertions go through the scene's own listeners and text links. Key-based checks use a
/// DataAccessor&lt;int&gt; whose private dataKey is written by reflection, and the static
/// EventProvider, ServiceProvider and DataBank are also called directly. The xUnit Engine
/// collection keeps these tests from running in parallel with the other engine tests that share the
/// host.
/// </summary>
[Collection("Engine")]
public class DataBankTests
{
    /// <summary>
    /// The callback runs after the host is reset and before the scene is built, so anything it
    /// stores in the data bank is already there when the scene's objects wake;
    /// AnInitialValueKeepsAValueAlreadySet relies on this.
    /// </summary>
    static void Load(Action before = null)
    {
        EngineHost.Reset();
        before?.Invoke();
        EngineHost.LoadScene("Main", DataBankScene.Build, typeof(ScriptableData).Assembly);
    }

    /// <summary>
    /// GameObject.Find returns null for an unknown name, so a missing object or one without
    /// TMP_Text fails here with a NullReferenceException rather than at the assertion.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;

    /// <summary>
    /// The host reports whether the click landed, and the button name goes into the failure
    /// message.
    /// </summary>
    static void Click(string name) => Assert.True(EngineHost.Click(name), name);

    static DataAccessor<int> Accessor(string key)
    {
        var accessor = new DataAccessor<int>();
        // The key goes by reflection into the private dataKey field; no scene object is involved,
        // yet the accessor reads and writes the same asset that the scene's buttons change.
        EngineHost.SetField(accessor, "dataKey", key);
        return accessor;
    }

    /// <summary>
    /// Each row starts from the values the scene seeds (sound on, coins 10, speed 1.5, name Sam,
    /// spawn (1, 2, 3)), so IntAdd5 gives 10 + 5 = 15, FloatMultiply2 gives 1.5 × 2 = 3 and
    /// Vector3Add gives (2, 2, 3).
    /// </summary>
    [Theory]
    [InlineData("BoolToggle", "SoundText", "Sound: off")]
    [InlineData("IntAdd5", "CoinsText", "Coins: 15")]
    [InlineData("IntMultiply2", "CoinsText", "Coins: 20")]
    [InlineData("FloatAdd1", "SpeedText", "Speed: 2.5")]
    [InlineData("FloatMultiply2", "SpeedText", "Speed: 3")]
    [InlineData("StringConcatenate", "NameText", "Name: Sam Jr")]
    [InlineData("StringFromObject", "NameText", "Name: Hero")]
    [InlineData("Vector2Add", "AimText", "Aim: (2.00, 3.00)")]
    [InlineData("Vector2Multiply", "AimText", "Aim: (2.00, 6.00)")]
    [InlineData("Vector2Set", "AimText", "Aim: (4.00, 5.00)")]
    [InlineData("Vector3Add", "SpawnText", "Spawn: (2.00, 2.00, 3.00)")]
    [InlineData("Vector3Multiply", "SpawnText", "Spawn: (2.00, 4.00, 6.00)")]
    [InlineData("Vector3Set", "SpawnText", "Spawn: (4.00, 5.00, 6.00)")]
    public void ATypedDataAssetChangesItsValueAndItsListenersHearIt(string button, string text, string shown)
    {
        Load();
        Click(button);
        Assert.Equal(shown, Text(text));
    }

    [Fact]
    public void StringFormatPutsTheValueIntoTheFormat()
    {
        Load();
        Click("StringFormat");
        Assert.Equal("Hello, Sam!", Text("GreetingText"));
    }

    [Fact]
    public void TheBlackboardSeedsTheInitialValuesBeforeTheSceneWakes()
    {
        Load();
        Assert.Equal("Sound: on", Text("SoundText"));
        Assert.Equal("Coins: 10", Text("CoinsText"));
        Assert.Equal("Speed: 1.5", Text("SpeedText"));
        Assert.Equal("Name: Sam", Text("NameText"));
        Assert.Equal("Spawn: (1.00, 2.00, 3.00)", Text("SpawnText"));
    }

    [Fact]
    public void TypedAndRawDataListenersRaiseTheirEvents()
    {
        Load();
        Click("IntAdd5");
        Assert.Equal("Raw coins: 15", Text("RawCoinsText"));
    }

    [Fact]
    public void EventsReachTypedAndRawListenersByAssetAndByKey()
    {
        Load();
        // Explode raises the event by asset and ExplodeByKey by key, and both land on the same
        // counter, giving 2; Damage5 is checked on the raw listener only, and Damage12ByKey then
        // on both texts.
        Click("Explode");
        Click("ExplodeByKey");
        Click("Damage5");
        Assert.Equal("Explosions: 2", Text("ExplosionsText"));
        Assert.Equal("Raw damage: 5", Text("RawDamageText"));
        Click("Damage12ByKey");
        Assert.Equal("Damage: 12", Text("DamageText"));
        Assert.Equal("Raw damage: 12", Text("RawDamageText"));

        // A handler may subscribe another while the event runs, typed or not.
        int late = 0;
        // Each outer handler subscribes a new handler while its event is being raised; the texts
        // checked below show the scene's own listeners still hear this invocation, with raw damage
        // 5 and explosions going from 2 to 3.
        EventProvider<int>.RegisterEvent("Damage", v => EventProvider<int>.RegisterEvent("Damage", _ => late++));
        EventProvider.RegisterEvent("Explode", () => EventProvider.RegisterEvent("Explode", () => late++));
        EventProvider<int>.Invoke("Damage", 5);
        EventProvider.Invoke("Explode");
        Assert.Equal("Raw damage: 5", Text("RawDamageText"));
        Assert.Equal("Explosions: 3", Text("ExplosionsText"));
    }

    [Fact]
    public void AKeyAccessorReadsWritesAndHearsTheAssetOfItsKey()
    {
        Load();
        var score = Accessor("Score");
        int heard = -1;
        // The handler is attached before the write, so setting Value to 7 must raise OnValueChange
        // with 7; the scene's ScoreAdd10 button then moves the same asset to 7 + 10 = 17.
        score.OnValueChange += v => heard = v;
        score.Value = 7;
        Assert.Equal(7, heard);
        Click("ScoreAdd10");
        Assert.Equal(17, score.Value);
        // Reading a key that has no asset throws, and the message quotes the key.
        var e = Assert.Throws<MissingDataException<int>>(() => Accessor("NoSuchKey").Value);
        Assert.Contains("\"NoSuchKey\"", e.Message);
    }

    [Fact]
    public void TextLinksPutTheValueIntoTheirFormat()
    {
        Load();
        // Score is set through a key accessor before the click, so the ScoreText link must show 3
        // while the coins link shows 10 + 5 = 15.
        Accessor("Score").Value = 3;
        Click("IntAdd5");
        Assert.Equal("Coins (link): 15", Text("CoinsLink"));
        Assert.Equal("Score: 3", Text("ScoreText"));

        // A reference value that is not set shows as empty.
        var target = ScriptableObject.CreateInstance<TransformScriptableData>();
        // An unset reference-typed asset formats as an empty string, so pointing the link at it
        // leaves only the format's fixed text.
        Assert.Equal("", target.ToString());
        GameObject.Find("CoinsLink").GetComponent<TextDataLink>().Set(target);
        Assert.Equal("Coins (link): ", Text("CoinsLink"));
    }

    [Fact]
    public void MetaTagsAreQueriedAndTheServiceStartsAndGetsItsFrames()
    {
        Load();
        Click("MetaQuery");
        // MetaTagSound tags Sound as currency while the scene runs, and the next query includes
        // it.
        Assert.Equal("currency: Coins, Score; saved: Score", Text("MetaText"));
        Click("MetaTagSound");
        Click("MetaQuery");
        Assert.Equal("currency: Coins, Score, Sound; saved: Score", Text("MetaText"));
        // Half a second of simulated time gives the service frames for both its update and fixed
        // update counters; ServiceProvider hands back the instance named after its type.
        EngineHost.Step(0.5f);
        var service = ServiceProvider<UptimeService>.Value;
        Assert.Equal("UptimeService", service.name);
        Assert.True(service.Updates > 0 && service.FixedUpdates > 0);
    }

    [Fact]
    public void APreprocessorChangesTheStoredValue()
    {
        Load();
        // Four doublings from 10 would reach 160, but the expected text is 100, so the stored
        // value is changed on its way in.
        for (int i = 0; i < 4; i++) Click("IntMultiply2");
        Assert.Equal("Coins: 100", Text("CoinsText"));
    }

    [Fact]
    public void ADisabledListenerStopsHearing()
    {
        Load();
        Click("ToggleCoinsListener");
        Click("IntAdd5");
        // The coins asset did change, as the link shows 15, but the disabled listener left its
        // text at the seeded 10.
        Assert.Equal("Coins: 10", Text("CoinsText"));
        Assert.Equal("Coins (link): 15", Text("CoinsLink"));
    }

    [Fact]
    public void AListenerGivenAnotherAssetHearsOnlyThatOne()
    {
        Load();
        var other = ScriptableObject.CreateInstance<IntScriptableData>();
        GameObject.Find("CoinsListener").GetComponent<IntScriptableDataListener>().SetData(other);
        Click("IntAdd5");
        // After SetData the listener no longer follows the scene's coins asset (still 10 after
        // IntAdd5) and follows the new instance instead, whose write of 3 shows at once.
        Assert.Equal("Coins: 10", Text("CoinsText"));
        other.Value = 3;
        Assert.Equal("Coins: 3", Text("CoinsText"));
    }

    [Fact]
    public void AnInitialValueKeepsAValueAlreadySet()
    {
        // 42 is stored before the scene loads, and the scene's initial value for Score does not
        // overwrite it.
        Load(() => DataBank.SetValue("Score", 42));
        Assert.Equal("Score: 42", Text("ScoreText"));
    }

    [Fact]
    public void SettingDefaultOverAValueRemovesTheKey()
    {
        Load();
        var lives = Accessor("Lives");
        lives.Value = 5;
        // Writing the type's default, 0, over an existing 5 removes the key instead of storing 0,
        // so TryGetValue then finds nothing.
        lives.Value = 0;
        Assert.False(lives.TryGetValue(out _));
    }
}
