using UnityEngine;

/// <summary>
/// This app's own store link, in the form the rate button opens. The promo icon skips it.
/// </summary>
public static class AdsIds
{
    public static string appId = "market://details?id=" + Application.identifier;
}
