// Stand-in of the outside services (analytics, the publisher's social SDK and the app store) for
// running the game without them: each call is only logged, and the store never takes a payment.
// Sign-in, store and analytics are not rebuilt.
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

// The app store, asked by the shop for real-money items. There is no store here: every purchase is
// answered unpaid, so nothing bought with money is ever given.
public static class Store
{
    public static bool Purchase(int product)
    {
        Debug.Log("Store: purchase of product " + product + " not paid");
        return false;
    }
}
