/*
 * Keeps a line object shifted left of a child Text by that text's width. Start finds the Text and
 * the mask/line child and stores the line's starting position. Update watches the text length and
 * moves the line on the frame after the length changes.
 */
using UnityEngine;

public class ChangeIngmaeInfo : MonoBehaviour {
	UnityEngine.UI.Text m_text;
	GameObject m_line;
	Vector3 m_startLinePos = new Vector3();
	Vector3 m_linePos = new Vector3();
	bool m_needUpdate = false;
	int m_lastNumCount = 0;
	void Start () {
		// If several children carry a Text, the loop keeps overwriting m_text, so the last one
		// found is used.
		for(int i = 0; i<gameObject.transform.childCount;i++){
			if(gameObject.transform.GetChild(i).GetComponent<UnityEngine.UI.Text>()!=null){
				m_text = gameObject.transform.GetChild(i).GetComponent<UnityEngine.UI.Text>();
			}
		}
		m_line = gameObject.transform.Find("mask").Find("line").gameObject;
		m_startLinePos = m_line.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_needUpdate){
			m_linePos = m_startLinePos;
			// The offset is always measured from the stored start, so shifts never add up: a text
			// width of 100 with a line scale of 2 puts the line (100+15)*2 = 230 units left of its
			// start.
			m_linePos.x-=(m_text.gameObject.GetComponent<RectTransform>().sizeDelta.x+15)*m_line.transform.localScale.x;
			m_line.transform.localPosition = m_linePos;
			m_needUpdate = false;
		}
		if(m_lastNumCount !=  m_text.text.Length){
			m_lastNumCount =  m_text.text.Length;
			m_needUpdate = true;
		}
	}
}
