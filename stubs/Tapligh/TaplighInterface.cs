// A plain stand-in for the Tapligh rewarded-video SDK, not the real SDK. By default a load is ready
// and a shown ad is watched to its end; the static settings below (for the host or a test) make
// loads fail or ads end otherwise. A unit shows only once it has loaded, and each load shows once;
// otherwise the answer is NO_AD_READY. Answers come on a later frame, never inside the call.
using System;
using System.Collections.Generic;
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
    /// The units loaded in this run and not shown yet.
    public static readonly HashSet<string> Loaded = new HashSet<string>();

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
            if (LoadError == null) { Loaded.Add(unit); OnLoadReadyListener?.Invoke(unit, NewToken()); }
            else OnLoadErrorListener?.Invoke(unit, LoadError.Value);
        });
    }

    public void ShowAd(string unit)
    {
        Engine.NextFrame(() => OnAdListener?.Invoke(Loaded.Remove(unit) ? ShowResult : AdResult.NO_AD_READY, NewToken()));
    }

    static string NewToken() { return "token-" + (++tokens); }
}
