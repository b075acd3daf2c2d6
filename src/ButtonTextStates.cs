/*
 * Tints the Text of each direct child to m_color while the button is pressed, and restores white
 * on release or exit.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ButtonTextStates : MonoBehaviour 
{
	public Color m_color = new Color(1, 1, 1);
	private List<Text> m_texts = new List<Text>();

	void Start () 
	{
		// Each direct child's Text is gathered once, in Start.
		int childCount = gameObject.transform.childCount;
		for(int i=0; i<childCount; i++)
		{
			m_texts.Add(gameObject.transform.GetChild(i).GetComponent<Text>());
		}
	}

	public void ButtonDown()
	{
		for(int i=0; i<m_texts.Count; i++)
		{
			m_texts[i].color = m_color;
		}
	}

	public void ButtonUp()
	{
		for(int i=0; i<m_texts.Count; i++)
		{
			m_texts[i].color = new Color( 1, 1, 1 );
		}
	}

	public void ButtonExit()
	{
		for(int i=0; i<m_texts.Count; i++)
		{
			m_texts[i].color = new Color( 1, 1, 1 );
		}
	}
}
