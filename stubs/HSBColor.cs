// Stand-in for HSBColor, a community helper the scripts use: hue, saturation and brightness in
// 0..1 and the conversion to RGB.
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public HSBColor(float h, float s, float b)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		a = 1f;
	}

	public static Color ToColor(HSBColor hsb)
	{
		float h = (hsb.h - (float)System.Math.Floor(hsb.h)) * 6f;
		int sector = (int)h % 6;
		float f = h - (int)h, v = hsb.b, p = v * (1 - hsb.s), q = v * (1 - hsb.s * f), t = v * (1 - hsb.s * (1 - f));
		switch (sector)
		{
			case 0: return new Color(v, t, p, hsb.a);
			case 1: return new Color(q, v, p, hsb.a);
			case 2: return new Color(p, v, t, hsb.a);
			case 3: return new Color(p, q, v, hsb.a);
			case 4: return new Color(t, p, v, hsb.a);
			default: return new Color(v, p, q, hsb.a);
		}
	}
}
