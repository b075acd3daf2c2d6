/*
 * At start, sets the attached Text to bold with the built-in Arial font for RU and UA, and to
 * normal style for other languages. Other languages keep their assigned font.
 */
using UnityEngine;

public class TextFont : MonoBehaviour {
	void Start () {
		if(Localization.currentLanguage == Language.RU || Localization.currentLanguage == Language.UA){
			this.gameObject.GetComponent<UnityEngine.UI.Text>().fontStyle = FontStyle.Bold;
			this.gameObject.GetComponent<UnityEngine.UI.Text>().font = (Font) Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
		} else {
			this.gameObject.GetComponent<UnityEngine.UI.Text>().fontStyle = FontStyle.Normal;
		}
	}
	void Update () {	
	}
}
