using UnityEngine;

/// <summary>
/// Shares a picture of a character, the way the lottery shares a won one.
/// </summary>
public class Postcard : MonoBehaviour {

	public static void ShareChar(GameObject _char)
	{
		GameObject.Find("GameEventManager").GetComponent<GameEventManager>().ShareWinChar(_char);
	}
}
