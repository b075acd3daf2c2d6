/*
 * Shows a smoothed frame time and frame rate at the top left, in dark blue text two percent of the
 * screen height tall.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{

	float deltaTime = 0.0f;
	
	void Update ()
	{
	// Moves the average a tenth of the way toward each new frame time, which damps single-frame
	// spikes.
	deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI ()
	{
	int w = Screen.width, h = Screen.height;

	GUIStyle style = new GUIStyle();

	Rect rect = new Rect(0, 0, w, h * 2 / 100);
	style.alignment = TextAnchor.UpperLeft;
	style.fontSize = h * 2 / 100;
			style.normal.textColor = new Color (0F, 0F, 0.5F, 1.0F);
	float msec = deltaTime * 1000.0f;
	float fps = 1.0f / deltaTime;
	string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
	GUI.Label(rect, text, style);
	}
}
