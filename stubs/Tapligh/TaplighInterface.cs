// A plain stand-in for the Tapligh rewarded-video SDK, not the real SDK. By default a load is ready
// and a shown ad is watched to its end; the static settings below (for the host or a test) make
// loads fail or ads end otherwise. Answers come on a later frame, never inside the call.
using System;
using UnityEngine;

public enum AdResult
{
    BAD_TOKEN_USED,
    INTERNAL_ERROR,
    NO_AD_READY,
    NO_INTERNET_ACSSES,
    AD_VIEWED_COMPLETELY,
    AD_CLICKED,
    AD_IMAGE_CLOSED,
    AD_VIDEO_CLOSED_AFTER_FULL_VIEW,
    AD_VIDEO_CLOSED_ON_VIEW
}

public enum LoadErrorStatus
{
    NO_INTERNET_ACCSSES,
    BAD_TOKEN_USED,
    AD_UNIT_DISABLED,
    AD_UNIT_NOT_FOUND,
    INTERNAL_ERROR,
    NO_AD_READY,
    AD_UNIT_NOT_READY
}

public enum TokenResult
{
    INTERNAL_ERROR,
    NOT_USED,
    SUCCESS,
    TOKEN_EXPIRED,
    TOKEN_NOT_FOUND
}

public class TaplighInterface
{
    /// When set, every load fails with this status; when null, every load is ready.
    public static LoadErrorStatus? LoadError;
    /// How every shown ad ends.
    public static AdResult ShowResult = AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW;

    static int tokens;

    public static TaplighInterface Instance { get; } = new TaplighInterface();

    public Action<string, string> OnLoadReadyListener;
    public Action<string, LoadErrorStatus> OnLoadErrorListener;
    public Action<AdResult, string> OnAdListener;

    public void InitializeTapligh(string token) { }

    public void SetTestEnable(bool enable) { }

    public void LoadAd(string unit)
    {
        Engine.NextFrame(() =>
        {
            if (LoadError == null) OnLoadReadyListener?.Invoke(unit, NewToken());
            else OnLoadErrorListener?.Invoke(unit, LoadError.Value);
        });
    }

    public void ShowAd(string unit)
    {
        Engine.NextFrame(() => OnAdListener?.Invoke(ShowResult, NewToken()));
    }

    static string NewToken() { return "token-" + (++tokens); }
}
