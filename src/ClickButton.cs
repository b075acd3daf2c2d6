/*
 * Plays a click-down sound on pointer press and a click-up sound on release, using an AudioSource
 * that Start adds to the object. Start reuses an existing EventTrigger or adds one, then appends
 * PointerDown and PointerUp entries to it.
 */
using UnityEngine;

public class ClickButton : MonoBehaviour {

    private UnityEngine.EventSystems.EventTrigger m_eventTrigger;

    private AudioSource m_audioSource;

	// Use this for initialization
	void Start () {
        

        // One source serves both events, so setting a new clip and calling Play cuts off a
        // click-down sound that is still playing when the release arrives.
        m_audioSource = gameObject.AddComponent<AudioSource>();
        m_audioSource.loop = false;

        if (gameObject.GetComponent<UnityEngine.EventSystems.EventTrigger>() != null)
        {
            m_eventTrigger = gameObject.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        }
        else
        {
            m_eventTrigger = gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        }


        UnityEngine.EventSystems.EventTrigger.Entry _mouseDown = new UnityEngine.EventSystems.EventTrigger.Entry();
        _mouseDown.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
        _mouseDown.callback.AddListener(OnMouseDown);
        m_eventTrigger.triggers.Add(_mouseDown);

        UnityEngine.EventSystems.EventTrigger.Entry _mouseUp = new UnityEngine.EventSystems.EventTrigger.Entry();
        _mouseUp.eventID = UnityEngine.EventSystems.EventTriggerType.PointerUp;
        _mouseUp.callback.AddListener(OnMouseUp);
        m_eventTrigger.triggers.Add(_mouseUp);
    }

    void OnMouseUp(UnityEngine.EventSystems.BaseEventData _data)
    {
        m_audioSource.clip = Sounds.clickUp;
        m_audioSource.Play();
    }

    void OnMouseDown(UnityEngine.EventSystems.BaseEventData _data)
    {
        m_audioSource.clip = Sounds.clickDown;
        m_audioSource.Play();
    }

    // Update is called once per frame
    void Update () {
        
	}
}
