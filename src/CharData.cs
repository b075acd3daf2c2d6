/*
 * Holds a character's identity, index values and sound clips, and turns its name into an
 * upper-case display name when loaded.
 */
using UnityEngine;

public class CharData : MonoBehaviour
{
	public bool m_isOpen;
	public string m_displayedName = "default";
	public string m_name = "default";
	public int m_index = -1;
    public int m_atlasIndex;

	[Space(10)]
	[Header("Sounds")]
	public AudioClip m_flyingUp;
	public AudioClip m_flyingDown;
	public AudioClip m_flyingDownLoop;
	public AudioClip m_dead;
    public AudioClip m_sunDead;
	public AudioClip m_scare;
	public AudioClip m_main;

	void Awake()
	{
		// Replaces any inspector display name with the localized text for m_name.
		m_displayedName = Localization.GetText(m_name, Language.NULL);
		m_displayedName = m_displayedName.ToUpper ();
	}
}
