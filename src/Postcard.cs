using UnityEngine;
using System.IO;

/// <summary>
/// Shares a picture of a character, the way the lottery shares a won one.
/// </summary>
public class Postcard : MonoBehaviour {

	/// <summary>
	/// A copy of the character goes on the ScreenCamera layer over the backdrop, and a temporary
	/// camera renders it into a texture; on a phone the picture is then sent with the share intent.
	/// </summary>
	public static void ShareChar(GameObject _char)
	{
		int width = Screen.width / 2;
		int height = Screen.height / 2;
		Texture2D screenTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
		GameObject backGround = new GameObject();
		backGround.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("backScreen");
		backGround.layer = 12;
		backGround.transform.position = new Vector3(0f, 0f, 10f);
		GameObject charTemp = Instantiate(_char);
		SetLayer(charTemp, 12);
		charTemp.transform.localScale = new Vector3(2f, 2f, 1f);
		charTemp.transform.position = new Vector3(0f, 0f, 5f);
		GameObject cameraShare = new GameObject();
		Camera cameraTemp = cameraShare.AddComponent<Camera>();
		cameraTemp.orthographic = true;
		cameraTemp.cullingMask = 1 << LayerMask.NameToLayer("ScreenCamera");
		cameraTemp.clearFlags = CameraClearFlags.Depth;
		cameraTemp.orthographicSize = 3f;
		RenderTexture renderTexture = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);
		renderTexture.Create();
		RenderTexture.active = renderTexture;
		cameraTemp.targetTexture = renderTexture;
		cameraTemp.Render();
		screenTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
		screenTexture.Apply();
		cameraTemp.targetTexture = null;
		RenderTexture.active = null;

		Destroy(backGround);
		Destroy(charTemp);
		Destroy(cameraShare);

		if (!Application.isMobilePlatform)
		{
			return;
		}

		string filePath = Path.Combine(Application.persistentDataPath, "temp.png");
		File.WriteAllBytes(filePath, screenTexture.EncodeToPNG());
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + filePath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
		intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", chooser);
	}

	static void SetLayer(GameObject _parent, int _layer)
	{
		_parent.layer = _layer;
		for (int i = 0; i < _parent.transform.childCount; i++)
		{
			SetLayer(_parent.transform.GetChild(i).gameObject, _layer);
		}
	}
}
