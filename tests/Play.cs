// Test helper: each test plays a scene through the example host, as a player would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own Host. The assembly
    /// attribute turns off parallel runs.
    /// </summary>
    protected readonly Host host = new Host();

    protected string Run(string script) { return host.Run(script); }
    protected GameObject Obj(string reference) { return host.Resolve(reference); }
    protected bool Active(string reference) { return Obj(reference).activeSelf; }
    protected Image Image(string reference) { return Obj(reference).GetComponent<Image>(); }
    /// <summary>
    /// A missing sprite yields null instead of throwing.
    /// </summary>
    protected string Sprite(string reference) { return Image(reference).sprite?.name; }
    protected static string Pref(string key) { return PlayerPrefs.GetString(key); }
    /// <summary>
    /// Fails if the engine loop recorded any error.
    /// </summary>
    protected static void NoErrors() { Assert.Empty(EngineLoop.Errors); }
}
