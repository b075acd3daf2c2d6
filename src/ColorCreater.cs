/*
 * Each frame tints this sprite with the fully saturated, full-brightness hue at m_angle degrees.
 * "Temp1" and "Temp2" get the hues m_addAngle below and above it, wrapped into 0–360.
 */
using UnityEngine;

public class ColorCreater : MonoBehaviour {

	[Range(0f, 360f)]
	public float m_angle;
    public float m_addAngle = 30f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        gameObject.GetComponent<SpriteRenderer>().color = HSBColor.ToColor(new HSBColor(m_angle / 360.0f, 1.0f, 1.0f));

        // Example: m_angle 10 with m_addAngle 30 gives -20, which wraps to 340; the upper hue is
        // 40.
        float _angle = m_angle - m_addAngle;
        if (_angle < 0)
            _angle = 360 + _angle;

        GameObject.Find("Temp1").GetComponent<SpriteRenderer>().color = HSBColor.ToColor(new HSBColor(_angle / 360.0f, 1.0f, 1.0f));

        _angle = m_angle + m_addAngle;
        if (_angle > 360)
            _angle -= 360;

        GameObject.Find("Temp2").GetComponent<SpriteRenderer>().color = HSBColor.ToColor(new HSBColor(_angle / 360.0f, 1.0f, 1.0f));
    }

	/// <summary>
	/// Maps a hue in 0–1 to RGB with clamped piecewise-linear ramps, so 0 gives red and 1/3 gives
	/// green.
	/// </summary>
	Color Hue(float _h)
	{
		float _r = Mathf.Clamp01(Mathf.Abs(_h * 6 - 3) - 1);
		float _g = Mathf.Clamp01(2 - Mathf.Abs(_h * 6 - 2));
		float _b = Mathf.Clamp01(2 - Mathf.Abs(_h * 6 - 4));

		return new Color(_r,_g,_b);
	}
}
