/*
 * Drives a character's Animator components from one static state shared by every instance. Init
 * gathers the active Animators below the object into a static list. SetState pushes a bool
 * parameter to those Animators and records the current state. Update maps number keys to state
 * changes, then runs a 0.3 second timer that turns coin states back off. Init only appends to the
 * list, so ResetAnimArray must run before gathering again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AnimatorManager : MonoBehaviour 
{
	public const string DEAD = "isDead";
	public const string UP = "isPartUp";
	public const string SCARED = "isScared";
	public const string GET_COIN = "isGetCoin";
	public const string GET_ALL_COIN = "isGetAllCoin";
	public const string NORMAL = "nomal";
	private static bool isGetCoin = false;
	private static bool isGetAllCoin = false;
	private static List<Animator> m_arrAnim = new List<Animator>();
	private static string m_currentState = NORMAL;
	private static bool m_currentStateVal = false;
	/// <summary>
	/// One timer serves both coin states. At 60 frames per second, 0.3 seconds lasts about 18
	/// frames, and with both coin states on it drains twice per frame.
	/// </summary>
	private static float animOffset = 0.3f;
	/// <summary>
	/// UP is kept apart from m_currentState so it can overlap another state.
	/// </summary>
	private static bool m_isUp = false;
	private int m_countChild;
	private CharManager m_charManager;
	private static AnimatorOverrideController m_overrideController = null;
	private Animator anim;

	public AnimatorManager() 
	{
	}

	void Start()
	{
	}

	public void Init()
	{
		// Only objects whose grandparent is named "character" gather animators.
		if(gameObject.transform.parent.parent == null || gameObject.transform.parent.parent.name != "character")
		{
			return;
		}

		m_charManager = GameObject.Find("CharManager").GetComponent<CharManager>();
		m_currentState = NORMAL;
		FindAnim(gameObject);
	}
	
	void Update () 
	{
		//측정 코드//
		if(Input.GetKeyDown(KeyCode.Alpha1)) 
		{
			GameObject.Find("CharManager").GetComponent<CharManager>().characterAnim.GetComponent<Animator>().SetBool( DEAD, true );
			SetState(DEAD, true);
		}
		if(Input.GetKeyUp(KeyCode.Alpha1))
		{
			GameObject.Find("CharManager").GetComponent<CharManager>().characterAnim.GetComponent<Animator>().SetBool( DEAD, false );
			SetState(DEAD, false);
		}
		
		if(Input.GetKeyDown(KeyCode.Alpha2)) 
		{
			SetState(GET_COIN, true);
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)) 
		{
			GameObject.Find("CharManager").GetComponent<CharManager>().TakeAllCoin();
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)) 
		{
			SetState(AnimatorManager.SCARED, true);
		}
		if(Input.GetKeyUp(KeyCode.Alpha4)) 
		{
			SetState(AnimatorManager.SCARED, false);
		}

		if(Input.GetKeyDown(KeyCode.Alpha5)) 
		{
			GameObject.Find("CharManager").GetComponent<CharManager>().characterAnim.GetComponent<Animator>().SetBool("isUp", true);
			SetState(UP, true);
		}
		if(Input.GetKeyUp(KeyCode.Alpha5)) 
		{
			GameObject.Find("CharManager").GetComponent<CharManager>().characterAnim.GetComponent<Animator>().SetBool("isUp", false);
			SetState(UP, false);
		}
		//측정 코드//

		UpdateState();
	}

	void UpdateState()
	{
		if(isGetCoin == true)
		{
			animOffset -= Time.deltaTime;
			if(animOffset <= 0)
			{
				SetState(AnimatorManager.GET_COIN, false);
				animOffset = 0.3f;
			}
		}		
		if(isGetAllCoin == true)
		{
			animOffset -= Time.deltaTime;
			if(animOffset <= 0)
			{
				SetState(AnimatorManager.GET_ALL_COIN, false);
				animOffset = 0.3f;
			}
		}
	}

	public static string currentState
	{
		get{return m_currentState;}
	}

	public static void SetState(string _state, bool _val)
	{
		// Once DEAD is current, every later call returns early.
		if(currentState == AnimatorManager.DEAD)
			return;

		if(_state == SCARED && _val == false)
		{
			CharManager.m_isScared = false;
		}

		//현재 해야할 동작이 무엇이든간에 죽음 동작은 예외적으로 항상 해야한다.
		if((m_currentState != NORMAL)&&(m_currentState != _state))
		{
			// A held state is cleared before a different one starts: with SCARED held, setting
			// GET_COIN to true turns SCARED off first. The recursive call passes the current
			// state, so it skips this branch. UP leaves the held state on, while DEAD always
			// clears it.
			if( (_state != UP && _val == true) || _state == DEAD )
			{
				SetState(m_currentState, false);
			}
		}

		if(_state == GET_COIN)
		{
			isGetCoin = _val;
		}
		if(_state == GET_ALL_COIN)
		{
			isGetAllCoin = _val;
		}

		for(int i=0; i<m_arrAnim.Count; i++)
		{
			if(m_arrAnim[i] == null)
				continue;

			//SCARED 상태에서 UP이 추가된 다면 SCARED 상태로 고정 되지않고 UP이 같이 호출된다.
			if(_state == UP)
			{
				// UP reaches only animators whose override controller replaces "fakePartUp". Other
				// states skip those animators, except DEAD, which reaches all of them.
				if(_state != DEAD && IsUpAnimExist(i) == false)
					continue;
			}
			else
			{
				if(_state != DEAD && IsUpAnimExist(i) == true)
					continue;
			}

			m_arrAnim[i].SetBool(_state, _val);
		}

		if(_state == UP)
		{
			m_isUp = _val;
		}
		else
		{
			m_currentState = _state;
			m_currentStateVal = _val;
			// False returns the state to NORMAL, so the switch above fires only while a state is
			// held.
			if(_val == false)
				m_currentState = NORMAL;
		}
	}

	/// <summary>
	/// True when the animator's override controller maps "fakePartUp" to another non-null clip;
	/// plain controllers give false.
	/// </summary>
	private static bool IsUpAnimExist(int _index)
	{
		if(m_arrAnim[_index] == null)
			return false;

		m_overrideController = m_arrAnim[_index].runtimeAnimatorController as AnimatorOverrideController;
		if(m_overrideController != null)
		{
			int clipCount = m_overrideController.clips.Length;
			AnimationClipPair[] animationClipPairs = m_overrideController.clips;
			for(int i=0; i<clipCount; i++)
			{
				if(animationClipPairs[i].originalClip.name == "fakePartUp")
				{
					if(animationClipPairs[i].overrideClip != null && animationClipPairs[i].overrideClip.name != "fakePartUp")
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	public static void ResetAnimArray()
	{
		m_arrAnim.Clear();
		m_arrAnim.Capacity = 0;
	}

	/// <summary>
	/// Walks depth-first over all descendants, not the root itself.
	/// </summary>
	private void FindAnim(GameObject parent)
	{
		int childCount = parent.transform.childCount;
		for( int i=0; i<childCount; i++ )
		{
			anim = parent.transform.GetChild(i).gameObject.GetComponent<Animator> ();
			if (anim && anim.isActiveAndEnabled)
			{
				m_arrAnim.Add (anim);
			}

			FindAnim(parent.transform.GetChild(i).gameObject);
		}
	}
}
