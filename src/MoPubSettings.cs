/*
 * Declares four public enums for banner ads: screen positions, generic sizes and MoPub sizes. The
 * two position enums list the same seven values in the same order.
 */
using UnityEngine;

public enum BHBannerPosition
{
    TopLeft,
    TopCenter,
    TopRight,
    Centered,
    BottomLeft,
    BottomCenter,
    BottomRight,
};

public enum BHBannerType
{
    /// <summary>
    /// The leading underscore lets size names that begin with a digit be identifiers, as in
    /// _320x50.
    /// </summary>
    _320x50,
    _728x90,
    _468x60,
    _320x250,
    _300x250,
    _300x50,
    _160x600,
    _240x480,
    _1024x768,
    _768x1024,
    SmartBannerPortrait,
    SmartBannerLandscape
};

public enum BHMoPubBannerType
{
    Size320x50,
    Size300x250,
    Size728x90,
    Size160x600
};

public enum BHMoPubAdPosition
{
    TopLeft,
    TopCenter,
    TopRight,
    Centered,
    BottomLeft,
    BottomCenter,
    BottomRight,
};
