using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class LocalizeThis : MonoBehaviour {
	string m_textId = string.Empty;
	string m_text = string.Empty;
	void Start () {
		m_textId = this.gameObject.GetComponent<Text>().text;
		Localization.AddToRelocalizeble(this);
		Locilize();
	}
	/// <summary>
	/// Splits the text's ids on single spaces and translates every word that is not an
	/// integer, so "score 10" keeps 10 and translates "score".
	/// </summary>
	public void Locilize(){
		// A text that still holds the last translation is translated again from its ids, as after
		// a change of language; a text set anew since then is read as the new ids.
		if(this.gameObject.GetComponent<Text>().text != m_text){
			m_textId = this.gameObject.GetComponent<Text>().text;
		}
		List<string> _stringlist = new List<string>();
		string _stringParsing = m_textId;
		string _partString = string.Empty;
		for(int i = 0; i<_stringParsing.Length; i++){
			if(_stringParsing[i] == ' '){
				_stringlist.Add(_partString);
				_partString = string.Empty;
				
			} else {
				_partString+=_stringParsing[i];
			}
		}
		_stringlist.Add(_partString);
		string _text = string.Empty;
		for(int i = 0; i<_stringlist.Count; i++){
			if(i!=0){
				_text+=" ";
			}
			int res = 0;
			if(int.TryParse(_stringlist[i],out res)){
				_text+=_stringlist[i];
			} else {
				_text+=Localization.GetText(_stringlist[i]);
			}
		}
		m_text = _text;
		this.gameObject.GetComponent<Text>().text = _text;
		SetFontStyle();
	}
	void SetFontStyle(){
		// The Cyrillic languages switch to bold built-in Arial.
		if(Localization.currentLanguage == Language.RU || Localization.currentLanguage == Language.UA){
			this.gameObject.GetComponent<Text>().fontStyle = FontStyle.Bold;
			this.gameObject.GetComponent<Text>().font = (Font) Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
		} else {
			this.gameObject.GetComponent<Text>().fontStyle = FontStyle.Normal;
		}
	}
}
