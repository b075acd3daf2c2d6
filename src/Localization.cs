/*
 * Loads a spreadsheet-style XML resource into a static dictionary that maps each text id to one
 * string per language, and serves lookups in the current language. Awake loads the data and then
 * takes the language from GameControl.gameData. The language setter writes the value back to that
 * same data. LocalizeThis components register here, and Relocalize translates them again, either
 * one of them or all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class Localization : MonoBehaviour {
	private static Language m_currentLanguage = Language.RU;
	static string m_fileName = "xmlLocalization";
	static List<LocalizeThis> m_relocalizebleObjects = new List<LocalizeThis>();
	static XmlDocument xmlDoc = null;
	static Dictionary<string, string[]> m_locDict = new Dictionary<string, string[]>();
	void Awake () {
		LoadXML();
		currentLanguage = GameControl.gameData.m_lang;
	}
	/// <summary>
	/// The null check on xmlDoc means the file is parsed once, however many Localization instances
	/// wake up. Clearing the resolver stops the parser from fetching external references.
	/// </summary>
	static void LoadXML(){
		if(xmlDoc!=null){
			return;
		}
		TextAsset textAsset = (TextAsset)Resources.Load(m_fileName);
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(textAsset.text);
		FillDictionary();
	}
	public static Language currentLanguage {
		get {
			return m_currentLanguage;
		}
		set{
			m_currentLanguage = value;
			GameControl.gameData.m_lang = m_currentLanguage;
		}
	}
	
	/// <summary>
	/// The language enum's integer value indexes the row array, so the enum order must match the
	/// column order in the sheet. Language.NULL means the current language is used, and an unknown
	/// id returns "Error".
	/// </summary>
	public static string GetText(string _textID, Language _lang = Language.NULL){
		Language _currentLan = _lang==Language.NULL?m_currentLanguage:_lang;
		string _text = string.Empty;
		if(m_locDict.ContainsKey(_textID)){
			_text = m_locDict[_textID][((int)_currentLan)];
		} else {
			_text = "Error";
		}
		return _text;
	}
	
	static void FillDictionary(){
		XmlNodeList nodes = xmlDoc.DocumentElement.ChildNodes;
		XmlNode worksheetNode = null;
		int count = nodes.Count;
		XmlNode node = null;
		for(int i=0; i<count; i++){
			node = nodes.Item(i);
			// If the root holds several worksheets, the last one wins. The same is true of several
			// Table nodes below.
			if(node.Name == "ss:Worksheet"){
				worksheetNode = node;
			}
		}
		XmlNode tableNode  = null;
		count = worksheetNode.ChildNodes.Count;
		for(int i=0; i<count; i++){
			node = worksheetNode.ChildNodes.Item(i);
			if(node.Name == "Table"){
				tableNode = node;
			}
		}
		XmlNodeList rowNodes = tableNode.ChildNodes;
		XmlNodeList rowCells = null; 
		XmlNode rowNode = null;
		count = rowNodes.Count;
		for(int j=0; j<count; j++){
			rowNode = rowNodes.Item(j);
			if(rowNode.Name == "Row"){
				rowCells = rowNode.ChildNodes;
				// The first cell is the id, and cell i is stored in slot i-1, so the second cell
				// is the text for language value 0. A repeated id overwrites the earlier row.
				string id =  rowCells.Item(0).InnerText;
				string[] text = new string[11];
				for(int i = 1; i<rowCells.Count; i++){
					Debug.Log(i);
					text[i-1] = rowCells.Item(i).InnerText;
				}
				m_locDict[id] = text;
			}
		}
	}
	public static void AddToRelocalizeble(LocalizeThis _val){
		m_relocalizebleObjects.Add(_val);
	}
	/// <summary>
	/// When an object is given, only the LocalizeThis registered for it is refreshed. With no
	/// argument, every registered component is refreshed in registration order.
	/// </summary>
	public static void Relocalize(GameObject _object=null){
		if(_object != null){
			m_relocalizebleObjects[m_relocalizebleObjects.IndexOf(_object.GetComponent<LocalizeThis>())].Locilize();
		} else {
			for(int i=0; i<m_relocalizebleObjects.Count; i++){
				m_relocalizebleObjects[i].Locilize();
			}
		}
	}
	/// <summary>
	/// Drops all registrations, so a later Relocalize reaches only components that register
	/// afterwards.
	/// </summary>
	public static void Reset(){
		m_relocalizebleObjects.Clear();
	}
}
