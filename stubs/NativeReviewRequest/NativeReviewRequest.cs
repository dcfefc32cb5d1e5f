// Stand-in for the phone's own review prompt asked for by RateUsManager.cs: there is none here, so
// the app shows its own rate-us pop-up instead.
using UnityEngine;

public static class NativeReviewRequest
{
    public static bool ReviewSupported
    {
        get { return false; }
    }

    public static void RequestReview()
    {
        Debug.Log("Review: no native review prompt here");
    }
}
