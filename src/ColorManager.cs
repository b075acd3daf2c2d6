/*
 * Builds fixed colour tables from six-digit hex strings and produces random three-colour sets for
 * planets from hue offsets. Start parses the hex literals into three static lists and four
 * inspector-visible lists. Update copies the inspector flags into static fields every frame, so
 * the static GetColor, which has no instance, can see them. GetColor picks a base hue and derives
 * two neighbours offset by 30 or 60 degrees. It moves any hue lying above 150 and below 210 to one
 * of those edges through AngleCorection, and writes the base hue and offset onto the planet's
 * planetSetting component.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ColorManager : MonoBehaviour
{

    /// <summary>
    /// Inspector switches that Update mirrors into the static fields below each frame; until an
    /// Update has run, GetColor sees the static defaults of false. When both is30 and is60 are set,
    /// the 60-degree offset wins because GetColor checks it second.
    /// </summary>
    public bool is30 = false;
    public bool is60 = false;
    public bool isOneColor = false;

    /// <summary>
    /// Static tables filled by Start, shared by every ColorManager; each Start call appends its
    /// entries to whatever the lists already hold.
    /// </summary>
    private static List<Color> m_colorRiver = new List<Color>();
    private static List<Color> m_colorDark = new List<Color>();
    private static List<Color> m_colorLight = new List<Color>();

    /// <summary>
    /// Public per-instance lists shown in the inspector; Start adds its entries after any that were
    /// already serialized into them.
    /// </summary>
    public List<Color> color0 = new List<Color>();
    public List<Color> color1 = new List<Color>();
    public List<Color> color2 = new List<Color>();
    public List<Color> color3 = new List<Color>();

    private static bool m_is30 = false;
    private static bool m_is60 = false;
    private static bool m_isOneColor = false;
    /// <summary>
    /// Set from isOneColor in Update; when true it forces m_isOneColor to true in GetColor
    /// regardless of the coin flip from IsOneColor.
    /// </summary>
    private static bool m_isOneColorTest = false;
    /// <summary>
    /// Pool of offsets GetColor picks from at random; with 30 as the single entry, the pick is 30
    /// unless a flag overrides it.
    /// </summary>
    private static int[] m_arrAngles = { 30 };
    // Use this for initialization
    void Start()
    {
        //------------------river
        m_colorRiver.Add(HexToRGB("FFE000"));
        m_colorRiver.Add(HexToRGB("7C29AF"));
        m_colorRiver.Add(HexToRGB("00FFA3"));
        m_colorRiver.Add(HexToRGB("006BFF"));
        m_colorRiver.Add(HexToRGB("FFC400"));
        m_colorRiver.Add(HexToRGB("E71F61"));
        m_colorRiver.Add(HexToRGB("FFFED9"));
        m_colorRiver.Add(HexToRGB("FF6200"));
        m_colorRiver.Add(HexToRGB("48D200"));
        m_colorRiver.Add(HexToRGB("008C3A"));
        m_colorRiver.Add(HexToRGB("0079BD"));
        m_colorRiver.Add(HexToRGB("0071D7"));
        m_colorRiver.Add(HexToRGB("8330FF"));
        m_colorRiver.Add(HexToRGB("0024B6"));
        m_colorRiver.Add(HexToRGB("006BFF"));
        m_colorRiver.Add(HexToRGB("0087FF"));
        m_colorRiver.Add(HexToRGB("0079FF"));
        m_colorRiver.Add(HexToRGB("00D966"));
        m_colorRiver.Add(HexToRGB("00A3FF"));
        m_colorRiver.Add(HexToRGB("FF3169"));
        m_colorRiver.Add(HexToRGB("D05A00"));

        m_colorRiver.Add(HexToRGB("B5110B"));
        m_colorRiver.Add(HexToRGB("FF6200"));
        m_colorRiver.Add(HexToRGB("007703"));
        m_colorRiver.Add(HexToRGB("4F2193"));
        m_colorRiver.Add(HexToRGB("161664"));
        m_colorRiver.Add(HexToRGB("6B003B"));
        //-------------------------------dark
        m_colorDark.Add(HexToRGB("FF6200"));
        m_colorDark.Add(HexToRGB("FF281C"));
        m_colorDark.Add(HexToRGB("4D8EFF"));
        m_colorDark.Add(HexToRGB("0036B1"));
        m_colorDark.Add(HexToRGB("F02700"));
        m_colorDark.Add(HexToRGB("C566FF"));
        m_colorDark.Add(HexToRGB("F5B435"));
        m_colorDark.Add(HexToRGB("FFAD10"));
        m_colorDark.Add(HexToRGB("FF7E00"));
        m_colorDark.Add(HexToRGB("51B100"));
        m_colorDark.Add(HexToRGB("00B67E"));
        m_colorDark.Add(HexToRGB("5000C9"));
        m_colorDark.Add(HexToRGB("2400C9"));
        m_colorDark.Add(HexToRGB("0024B6"));
        m_colorDark.Add(HexToRGB("00B406"));
        m_colorDark.Add(HexToRGB("5FBB00"));
        m_colorDark.Add(HexToRGB("00AD82"));
        m_colorDark.Add(HexToRGB("A76BFF"));
        m_colorDark.Add(HexToRGB("A76BFF"));
        m_colorDark.Add(HexToRGB("AC24DE"));
        m_colorDark.Add(HexToRGB("006413"));

        m_colorDark.Add(HexToRGB("B5110B"));
        m_colorDark.Add(HexToRGB("FF6200"));
        m_colorDark.Add(HexToRGB("007703"));
        m_colorDark.Add(HexToRGB("4F2193"));
        m_colorDark.Add(HexToRGB("161664"));
        m_colorDark.Add(HexToRGB("6B003B"));
        m_colorDark.Add(HexToRGB("381D90"));
        m_colorDark.Add(HexToRGB("055800"));
        m_colorDark.Add(HexToRGB("5F0B14"));
        m_colorDark.Add(HexToRGB("0D1B6B"));

        m_colorDark.Add(HexToRGB("D52F20"));
        m_colorDark.Add(HexToRGB("008A29"));
        m_colorDark.Add(HexToRGB("9C003C"));
        m_colorDark.Add(HexToRGB("662CAD"));
        m_colorDark.Add(HexToRGB("3A2ED4"));
        m_colorDark.Add(HexToRGB("FF8C00"));
        m_colorDark.Add(HexToRGB("D7002E"));

        //--------------------------------light

        m_colorLight.Add(HexToRGB("FF9A00"));
        m_colorLight.Add(HexToRGB("FF6200"));
        m_colorLight.Add(HexToRGB("69B0FF"));
        m_colorLight.Add(HexToRGB("003FCB"));
        m_colorLight.Add(HexToRGB("951800"));
        m_colorLight.Add(HexToRGB("D48EFF"));
        m_colorLight.Add(HexToRGB("FFF783"));
        m_colorLight.Add(HexToRGB("FFD54A"));
        m_colorLight.Add(HexToRGB("FFA800"));
        m_colorLight.Add(HexToRGB("5ED000"));
        m_colorLight.Add(HexToRGB("00D26F"));
        m_colorLight.Add(HexToRGB("5B00E5"));
        m_colorLight.Add(HexToRGB("4300E5"));
        m_colorLight.Add(HexToRGB("0032C6"));
        m_colorLight.Add(HexToRGB("00CB1D"));
        m_colorLight.Add(HexToRGB("7ECB00"));
        m_colorLight.Add(HexToRGB("00C98C"));
        m_colorLight.Add(HexToRGB("BA8BFF"));
        m_colorLight.Add(HexToRGB("BA8BFF"));
        m_colorLight.Add(HexToRGB("6B1DA6"));
        m_colorLight.Add(HexToRGB("007015"));
        m_colorLight.Add(HexToRGB("FF3A13"));

        m_colorLight.Add(HexToRGB("FF9A00"));
        m_colorLight.Add(HexToRGB("3D9A00"));
        m_colorLight.Add(HexToRGB("822EE5"));
        m_colorLight.Add(HexToRGB("391FAF"));
        m_colorLight.Add(HexToRGB("95006A"));
        m_colorLight.Add(HexToRGB("3F219B"));
        m_colorLight.Add(HexToRGB("006619"));
        m_colorLight.Add(HexToRGB("700E18"));
        m_colorLight.Add(HexToRGB("10207B"));
        m_colorLight.Add(HexToRGB("DB6616"));
        m_colorLight.Add(HexToRGB("4E9A00"));
        m_colorLight.Add(HexToRGB("BB2E64"));
        m_colorLight.Add(HexToRGB("8C36DE"));
        m_colorLight.Add(HexToRGB("344EE5"));
        m_colorLight.Add(HexToRGB("FFA800"));
        m_colorLight.Add(HexToRGB("E92C6A"));
        //--------------------------------------------
        color0.Add(HexToRGB("FF9A00"));
        color0.Add(HexToRGB("FF6200"));
        color0.Add(HexToRGB("FFE000"));
        color0.Add(HexToRGB("FF6200"));
        color0.Add(HexToRGB("FF281C"));
        color0.Add(HexToRGB("7C29AF"));
        color0.Add(HexToRGB("69B0FF"));
        color0.Add(HexToRGB("4D8EFF"));
        color0.Add(HexToRGB("00FFA3"));
        color0.Add(HexToRGB("003FCB"));
        color0.Add(HexToRGB("0036B1"));
        color0.Add(HexToRGB("006BFF"));
        color0.Add(HexToRGB("951800"));
        color0.Add(HexToRGB("F02700"));
        color0.Add(HexToRGB("FFC400"));
        color0.Add(HexToRGB("D48EFF"));
        color0.Add(HexToRGB("C566FF"));
        color0.Add(HexToRGB("E71F61"));
        color0.Add(HexToRGB("FFF783"));
        color0.Add(HexToRGB("F5B435"));
        color0.Add(HexToRGB("FFFED9"));
        color0.Add(HexToRGB("FFD54A"));
        color0.Add(HexToRGB("FFAD10"));
        color0.Add(HexToRGB("FF6200"));
        color0.Add(HexToRGB("FFA800"));
        color0.Add(HexToRGB("FF7E00"));
        color0.Add(HexToRGB("48D200"));
        color0.Add(HexToRGB("5ED000"));
        color0.Add(HexToRGB("51B100"));
        color0.Add(HexToRGB("008C3A"));
        color0.Add(HexToRGB("00D26F"));
        color0.Add(HexToRGB("00B67E"));
        color0.Add(HexToRGB("0079BD"));
        color0.Add(HexToRGB("5B00E5"));
        color0.Add(HexToRGB("5000C9"));
        color0.Add(HexToRGB("0071D7"));
        color0.Add(HexToRGB("4300E5"));
        color0.Add(HexToRGB("2400C9"));
        color0.Add(HexToRGB("8330FF"));
        color0.Add(HexToRGB("0032C6"));
        color0.Add(HexToRGB("0024B6"));
        color0.Add(HexToRGB("0024B6"));
        color0.Add(HexToRGB("00CB1D"));
        color0.Add(HexToRGB("00B406"));
        color0.Add(HexToRGB("006BFF"));
        color0.Add(HexToRGB("7ECB00"));
        color0.Add(HexToRGB("5FBB00"));
        color0.Add(HexToRGB("0087FF"));
        color0.Add(HexToRGB("00C98C"));
        color0.Add(HexToRGB("00AD82"));
        color0.Add(HexToRGB("0079FF"));
        color0.Add(HexToRGB("BA8BFF"));
        color0.Add(HexToRGB("A76BFF"));
        color0.Add(HexToRGB("00D966"));
        color0.Add(HexToRGB("BA8BFF"));
        color0.Add(HexToRGB("A76BFF"));
        color0.Add(HexToRGB("00A3FF"));
        color0.Add(HexToRGB("6B1DA6"));
        color0.Add(HexToRGB("AC24DE"));
        color0.Add(HexToRGB("FF3169"));
        color0.Add(HexToRGB("007015"));
        color0.Add(HexToRGB("006413"));
        color0.Add(HexToRGB("D05A00"));
        //---------------------
        color1.Add(HexToRGB("FF3A13"));
        color1.Add(HexToRGB("D9240D"));
        color1.Add(HexToRGB("B5110B"));
        color1.Add(HexToRGB("FF9A00"));
        color1.Add(HexToRGB("FF7E00"));
        color1.Add(HexToRGB("FF6200"));
        color1.Add(HexToRGB("3D9A00"));
        color1.Add(HexToRGB("368700"));
        color1.Add(HexToRGB("007703"));
        color1.Add(HexToRGB("822EE5"));
        color1.Add(HexToRGB("672BAF"));
        color1.Add(HexToRGB("4F2193"));
        color1.Add(HexToRGB("391FAF"));
        color1.Add(HexToRGB("2D1987"));
        color1.Add(HexToRGB("161664"));
        color1.Add(HexToRGB("95006A"));
        color1.Add(HexToRGB("790056"));
        color1.Add(HexToRGB("6B003B"));

        color2.Add(HexToRGB("3F219B"));
        color2.Add(HexToRGB("381D90"));
        color2.Add(HexToRGB("006619"));
        color2.Add(HexToRGB("055800"));
        color2.Add(HexToRGB("700E18"));
        color2.Add(HexToRGB("5F0B14"));
        color2.Add(HexToRGB("10207B"));
        color2.Add(HexToRGB("0D1B6B"));

        color3.Add(HexToRGB("DB6616"));
        color3.Add(HexToRGB("D52F20"));
        color3.Add(HexToRGB("4E9A00"));
        color3.Add(HexToRGB("008A29"));
        color3.Add(HexToRGB("BB2E64"));
        color3.Add(HexToRGB("9C003C"));
        color3.Add(HexToRGB("8C36DE"));
        color3.Add(HexToRGB("662CAD"));
        color3.Add(HexToRGB("344EE5"));
        color3.Add(HexToRGB("3A2ED4"));
        color3.Add(HexToRGB("FFA800"));
        color3.Add(HexToRGB("FF8C00"));
        color3.Add(HexToRGB("E92C6A"));
        color3.Add(HexToRGB("D7002E"));
}
    void Update()
    {
        // Copying every frame lets inspector changes made at runtime reach the next GetColor call.
        m_is30 = is30;
        m_is60 = is60;
        m_isOneColorTest = isOneColor;
    }

    /// <summary>
    /// Reads the first six characters as three hex byte pairs for red, green and blue and divides
    /// each by 255 into the 0–1 range, with alpha fixed at 1; for example FF6200 gives (1, 98/255 ≈
    /// 0.384, 0). A string shorter than six characters makes Substring throw, and a pair that is
    /// not hex makes byte.Parse throw a FormatException.
    /// </summary>
    Color HexToRGB(string hex)
    {
        byte hexVal1 = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte hexVal2 = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte hexVal3 = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color((float)hexVal1 / 255, (float)hexVal2 / 255, (float)hexVal3 / 255, 1f);
    }

    /// <summary>
    /// Returns three colours in a fixed order: the base hue, the hue offset below it, then the hue
    /// offset above it. The planet must carry a planetSetting component, because the result of
    /// GetComponent is used directly without a null check.
    /// </summary>
    public static List<Color> GetColor(GameObject _planet)
    {
        List<Color> colorList = new List<Color>();

        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length - 1.
        int addAngle = m_arrAngles[UnityEngine.Random.Range(0, m_arrAngles.Length)];
        if (m_is30 == true)
        {
            addAngle = 30;
        }
        if (m_is60 == true)
        {
            addAngle = 60;
        }
        m_isOneColor = IsOneColor();
        if (m_isOneColorTest == true)
        {
            m_isOneColor = true;
        }
        // Base hue in degrees; its third HSBColor argument is drawn from 0.5–0.75, below the
        // 0.75–0.85 used for the two neighbours, with the second argument fixed at 0.75 for all
        // three.
        float angle_first = UnityEngine.Random.Range(0f, 360f);
        // The base is corrected before the offsets are applied, so they are measured from the
        // corrected hue: a random 170 becomes 150, the lower neighbour is 120, and the upper
        // neighbour 180 is pulled back to 150, the same hue as the base.
        angle_first = AngleCorection(angle_first);
        float lum_first = UnityEngine.Random.Range(0.5f, 0.75f);
        HSBColor hsb_first = new HSBColor(angle_first / 360, 0.75f, lum_first);

        // Wraps below zero by adding 360; for example, base 20 with offset 30 gives -10, then 350.
        float angle_second = angle_first - addAngle;
        if (angle_second < 0)
        {
            angle_second = 360 + angle_second;
        }
        angle_second = AngleCorection(angle_second);
        float lum_second = UnityEngine.Random.Range(0.75f, 0.85f);
        HSBColor hsb_second = new HSBColor(angle_second / 360, 0.75f, lum_second);


        // Only values strictly above 360 wrap, so a sum of exactly 360 stays 360 and becomes hue
        // 1.0 after division; base 350 with offset 30 gives 380, then 20.
        float angle_third = angle_first + addAngle;
        if (angle_third > 360)
        {
            angle_third = angle_third - 360;
        }
        angle_third = AngleCorection(angle_third);
        float lum_third = UnityEngine.Random.Range(0.75f, 0.85f);
        HSBColor hsb_third = new HSBColor(angle_third / 360, 0.75f, lum_third);

        // Stores the corrected base angle, not the raw random draw, together with the offset
        // actually used.
        _planet.GetComponent<planetSetting>().angle = angle_first;
        _planet.GetComponent<planetSetting>().addAngle = addAngle;

        colorList.Add(HSBColor.ToColor(hsb_first));
        colorList.Add(HSBColor.ToColor(hsb_second));
        colorList.Add(HSBColor.ToColor(hsb_third));

        return colorList;
    }

    /// <summary>
    /// Angles above 150 up to and including 180 become 150, and angles above 180 and below 210
    /// become 210. So 180 gives 150, 195 gives 210, and 150 or 210 pass unchanged, which keeps hues
    /// strictly between them out of GetColor.
    /// </summary>
    static float AngleCorection(float _angle)
    {
        float angle = _angle;
        if ((angle > 150) && (angle <= 180))
        {
            angle = 150;
        }
        if ((angle < 210) && (angle > 180))
        {
            angle = 210;
        }
        return angle;
    }

    /// <summary>
    /// Random.Range(0, 100) yields 0 to 99, so draws of 50–99 return true, an even chance.
    /// </summary>
    static bool IsOneColor()
    {
        int temp = UnityEngine.Random.Range(0, 100);
        if (temp < 50)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
