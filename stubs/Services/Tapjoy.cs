// Stand-in for the Tapjoy plug-in (the offer wall is not reached): showing the offer wall prints
// one line and credits nothing.
using UnityEngine;

public class TapjoyEvent { }

public class TapjoyEventRequest { }

public class TapjoyAds
{
    public static readonly TapjoyAds tapJoyAds = new TapjoyAds();

    public void ShowOffer() { Engine.Print("[tapjoy] offer wall"); }
}
