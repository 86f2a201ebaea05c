// Stand-in for the maio video ad SDK (static class Maio). No network and no video: once started,
// a video is always ready, and showing it prints that it was shown and plays it to the end at once.
using System;

public static class Maio
{
    public enum FailReason
    {
        Unknown
    }

    private static bool started;

    public static event Action OnInitialized;
    public static event Action<string, bool> OnChangedCanShow;
    public static event Action<string> OnStartAd;
    public static event Action<string, int, bool, string> OnFinishedAd;
    public static event Action<string> OnClosedAd;
#pragma warning disable CS0067 // a video that always plays is never clicked and never fails
    public static event Action<string> OnClickedAd;
    public static event Action<string, FailReason> OnFailed;
#pragma warning restore CS0067

    public static void Start(string mediaId)
    {
        started = true;
        OnInitialized?.Invoke();
        OnChangedCanShow?.Invoke("", true);
    }

    public static bool CanShow()
    {
        return started;
    }

    public static void Show()
    {
        Console.WriteLine("[maio video ad shown]");
        OnStartAd?.Invoke("");
        OnFinishedAd?.Invoke("", 0, false, "");
        OnClosedAd?.Invoke("");
    }
}
