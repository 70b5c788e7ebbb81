// Stand-in of the outside services (analytics and the publisher's social SDK) for running the game
// without them: each call is only logged. Sign-in, store and analytics are not rebuilt.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryBinding
{
    public static void logEvent(string eventName, bool isTimed)
        => Debug.Log("Flurry: " + eventName + (isTimed ? " (timed)" : ""));

    public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
        => Debug.Log("Flurry: " + eventName + " {" + string.Join(", ", (parameters ?? new Dictionary<string, string>()).Select(kv => kv.Key + "=" + kv.Value)) + "}" + (isTimed ? " (timed)" : ""));
}

public class ChillingoSDK
{
    public void activateCrystal() => Debug.Log("ChillingoSDK: activateCrystal");
}
