// Stand-in for the Unify wiki HSBColor script: a colour as hue, saturation, brightness and alpha (all 0..1), converted to and from RGB.
using System;
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public HSBColor(float h, float s, float b, float a) { this.h = h; this.s = s; this.b = b; this.a = a; }

	public static HSBColor FromColor(Color color)
	{
		HSBColor ret = new HSBColor(0f, 0f, 0f, color.a);
		float r = color.r, g = color.g, bl = color.b;
		float max = Math.Max(r, Math.Max(g, bl));
		if (max <= 0f) return ret;
		float min = Math.Min(r, Math.Min(g, bl));
		float dif = max - min;
		if (max > min)
		{
			if (g == max) ret.h = (bl - r) / dif * 60f + 120f;
			else if (bl == max) ret.h = (r - g) / dif * 60f + 240f;
			else if (bl > g) ret.h = (g - bl) / dif * 60f + 360f;
			else ret.h = (g - bl) / dif * 60f;
			if (ret.h < 0f) ret.h += 360f;
		}
		ret.h /= 360f;
		ret.s = dif / max;
		ret.b = max;
		return ret;
	}

	public Color ToColor()
	{
		float r = b, g = b, bl = b;
		if (s != 0f)
		{
			float max = b, dif = b * s, min = b - dif;
			float hue = (h - (float)Math.Floor(h)) * 360f;
			if (hue < 60f) { r = max; g = hue * dif / 60f + min; bl = min; }
			else if (hue < 120f) { r = -(hue - 120f) * dif / 60f + min; g = max; bl = min; }
			else if (hue < 180f) { r = min; g = max; bl = (hue - 120f) * dif / 60f + min; }
			else if (hue < 240f) { r = min; g = -(hue - 240f) * dif / 60f + min; bl = max; }
			else if (hue < 300f) { r = (hue - 240f) * dif / 60f + min; g = min; bl = max; }
			else { r = max; g = min; bl = -(hue - 360f) * dif / 60f + min; }
		}
		return new Color(Clamp01(r), Clamp01(g), Clamp01(bl), a);
	}

	static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }
}
