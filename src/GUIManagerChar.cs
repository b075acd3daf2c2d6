/*
 * Runs the character selection menu. A strip of frozen character copies sits in a container and
 * scrolls when dragged; the copy nearest the screen's centre line is hidden and shown instead as a
 * larger, animated copy parented to the menu. CreateCharMenu builds the strip on first display.
 * DragMenu sets a per-frame scroll delta, and MainDown and UpdateTouch start or zero how it slows
 * down. UpdateCharMenu, run from Update each frame while the menu is open, applies limits and
 * bounces at both ends, moves the container, snaps a character to the centre and calls
 * FindCenterChar. CharInCenter then sets the name and the choose, buy, lock and share buttons from
 * that character's open state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class GUIManager
{
	/// <summary>
	/// Opening the menu pauses the game, resets the scroll state, positions the strip on the
	/// current character and shows the action buttons. Closing hides the action buttons and the
	/// centred copy. Either way, the main-screen buttons and the hand hint are set to the opposite
	/// of the menu.
	/// </summary>
	public void ShowCharMenu(bool _val)
	{
		m_charMenu.SetActive(_val);
		m_isMoveToCenter = false;
		
		if (!m_charMenuCreated)
		{
			m_charMenuCreated = true;
			CreateCharMenu();
		}
		
		
		
		GameObject.Find("GameSetting").GetComponent<GameSetting>().isGamePaused = _val;
		m_openCharCanvas.SetActive(_val);
		if (_val)
		{
			UpdateCharStat();
			m_isMoveToCenter = false;
			m_ignorFirstBorderChar = false;
			m_ignorLastBorderChar = false;
			m_movingDelta = 0;
			// Container x is the centre x minus spacing times (current index + 1). For spacing 4
			// and current index 2, that is the centre minus 12.
			m_charMenuContaner.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x - (m_distBetweenChar * GameControl.gameData.m_currentCharIndex) - m_distBetweenChar, m_charMenuContaner.transform.position.y, m_charMenuContaner.transform.position.z);
			CharInCenter();
			
			if (m_charInCenter)
			{
				m_charInCenter.SetActive(true);
			}
			
			googleAnalytics.LogScreen("Char Menu");
		}
		else
		{
			m_buttonChooseChar.SetActive(false);
			m_buttonBuy.SetActive(false);
			m_buttonLock.SetActive(false);
			if (m_charInCenter)
			{
				m_charInCenter.SetActive(false);
			}
		}
		m_charMenuContaner.SetActive(_val);
		m_buttonBack.SetActive(_val);
		m_buttonChar.SetActive(!_val);

		m_buttonBord.SetActive(!_val);
		m_buttonAch.SetActive(!_val);
		m_buttonScreenshot.SetActive(_val);
		
		m_hand.SetActive(!_val);
		
		m_isCharMenuShowing = _val;
	}
	
	public void HideButtons()
	{
		m_buttonChar.SetActive(false);
		m_buttonBord.SetActive(false);
		m_buttonAch.SetActive(false);
	}
	
	/// <summary>
	/// The "allChar" label shows the opened-char list length minus one. The "openChar" label shows
	/// CharManager's open count.
	/// </summary>
	private void UpdateCharStat()
	{
		m_openCharCanvas.transform.Find("allChar").gameObject.GetComponent<Text>().text = (m_opendChar.Count-1).ToString();
		m_openCharCanvas.transform.Find("openChar").gameObject.GetComponent<Text>().text = m_charManagar.GetNumOpenChar().ToString();
	}
	
	List<GameObject> m_chars;
	/// <summary>
	/// A null entry in CharManager.m_arrCharacter adds a null here so indices stay aligned. The
	/// "fakeBelkaStrelka" entry is replaced by one of two variants picked at random. Animators,
	/// particles and trails are removed from each copy and its sprites are moved to the Default
	/// layer before the copy is placed.
	/// </summary>
	private void CreateCharMenu()
	{
		m_chars = CharManager.m_arrCharacter;
		
		UpdateCharStat();

		GameObject tempChar = null;
		Vector3 tempVec = new Vector3();
		tempVec.x = Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x;
		
		for (int i = 0; i < m_chars.Count; ++i)
		{
			if (m_chars[i] == null)
			{
				m_arrChar.Add(null);
				continue;
			}
			
			if (m_chars[i].GetComponent<CharData>().m_name == "fakeBelkaStrelka")
			{
				m_belkaStrelkaIndex = Random.Range(0, 2);
				tempChar = Instantiate(m_charManagar.m_belkaStrelka[m_belkaStrelkaIndex]);
			}
			else
			{
				tempChar = Instantiate(m_chars[i]);
			}
			
			if (tempChar.transform.GetChild(0).gameObject.GetComponent<AnimatorManager>())
			{
				Destroy(tempChar.transform.GetChild(0).gameObject.GetComponent<AnimatorManager>());
			}
			
			if (tempChar.transform.GetChild(0).gameObject.GetComponent<Animator>())
			{
				Destroy(tempChar.transform.GetChild(0).gameObject.GetComponent<Animator>());
			}
			
			
			ChangeCharacter(tempChar);
			
			// x advances before placement, so the first character sits one spacing right of the
			// centre. Depth is 4 minus atlasIndex/41. Atlas index 41 gives z 3, and an open
			// character moves back another 0.12195122, which equals 5/41.
			tempVec.x+=m_distBetweenChar;
			tempVec.z = 4f - (tempChar.GetComponent<CharData>().m_atlasIndex/41f);
			
			if (tempChar.GetComponent<CharData>().m_isOpen)
				tempVec.z += 0.12195122f;

			
			tempChar.transform.parent = m_charMenuContaner.transform;
			tempChar.transform.position = tempVec;
			// Only x and y are doubled; z scale is set to 1.
			tempChar.transform.localScale = new Vector3(tempChar.transform.localScale.x * 2, tempChar.transform.localScale.y * 2, 1);
			m_originScale = tempChar.transform.localScale.x;
			
			m_arrChar.Add(tempChar);
			
			// m_arrChar[i] is tempChar here because entries are added in order. A copy turns gray
			// only if it is neither purchased nor open.
			if (!Purchaser.GetPurchaseredChar(m_arrChar[i].GetComponent<CharData>().m_name) && !m_opendChar[i])
			{
				ToGrayScale(tempChar, true);
			}
			
			// The copy's remaining animators are frozen with speed 0.
			AnimPlay(tempChar, false);
		}
		
		// The container's first and last children are used as the scroll limits.
		m_firstChar = m_charMenuContaner.transform.GetChild(0).gameObject;
		m_lastChar = m_charMenuContaner.transform.GetChild(m_charMenuContaner.transform.childCount -1).gameObject;

	}
	
	GameObject tempChild;
	/// <summary>
	/// Works through every descendant, moving each to layer 5 and removing particles and trails.
	/// For strip copies (_isFront false), sprites go to the Default layer, empty sprites are
	/// hidden, and animators two or more levels below the root are removed. The centred copy keeps
	/// its sorting layers and animators.
	/// </summary>
	private void ChangeCharacter(GameObject parent, bool _isFront = false)
	{
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			tempChild = parent.transform.GetChild(i).gameObject;
			tempChild.layer = 5;
			
			if (tempChild.GetComponent<ParticleSystem>() != null) 
			{
				DisableParticleSistem(tempChild);
			}
			
			if (tempChild.GetComponent<TrailRenderer>() != null) 
			{
				DisableTrail(tempChild);
			}
			
			if (!_isFront && tempChild.GetComponent<SpriteRenderer>() != null)
			{	
				ToFrontLayer(tempChild);
				
				
				if (tempChild.GetComponent<SpriteRenderer>().sprite == null)
				{
					tempChild.GetComponent<SpriteRenderer>().enabled = false;
				}
			}
			
			if (!_isFront && tempChild.GetComponent<Animator>() != null  && tempChild.transform.parent.parent != null)
			{
				Destroy(tempChild.GetComponent<Animator>());
			}
			
			ChangeCharacter(parent.transform.GetChild(i).gameObject, _isFront);
		}
	}
	
	/// <summary>
	/// Works through every descendant. Only animators with a controller are changed: speed 0
	/// freezes the pose and 1 resumes it.
	/// </summary>
	private void AnimPlay(GameObject parent, bool _val)
	{
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			tempChild = parent.transform.GetChild(i).gameObject;
			
			if (tempChild.GetComponent<Animator>() != null && tempChild.GetComponent<Animator>().runtimeAnimatorController)
			{
				if (!_val)
				{
					tempChild.GetComponent<Animator>().speed = 0;
				}
				else
				{
					tempChild.GetComponent<Animator>().speed = 1;
				}
			}
			
			AnimPlay(tempChild, _val);
		}
	}
	
	private void DisableParticleSistem(GameObject _gameObject)
	{
		Destroy(_gameObject.GetComponent<ParticleSystem>());
	}
	
	private void DisableTrail(GameObject _gameObject)
	{
		Destroy(_gameObject.GetComponent<TrailRenderer>());
	}
	
	/// <summary>
	/// The sorting order becomes depth. For order 4, z drops by 0.1 + 0.2 = 0.3. The order is then
	/// set to 0, so depth alone decides drawing within the Default layer.
	/// </summary>
	private void ToFrontLayer(GameObject _gameObject)
	{
		_gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Default";	
		
		Vector3 tempVector = _gameObject.transform.position;
		tempVector.z -= 0.1f;
		tempVector.z -= _gameObject.GetComponent<SpriteRenderer>().sortingOrder / 20f;
		_gameObject.transform.position = tempVector;
		
		_gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
	}
	
	/// <summary>
	/// A press held still since the last frame stops the scroll at once.
	/// </summary>
	private void UpdateTouch()
	{
		if (Input.mousePosition == m_lastPos && m_isDown)
		{
			m_movingDelta = 0;
		}
		
		m_lastPos = Input.mousePosition;
	}
	
	float m_movingDelta = 0;
	int m_direction;
	
	bool m_ignorFirstBorderChar = false;
	bool m_ignorLastBorderChar = false;
	
	/// <summary>
	/// The drag delta is clamped to ±40. A drag of -55 becomes -40. Leftward drags below -10 set
	/// the first-border flag and rightward drags above 10 set the last-border flag; these flags let
	/// the scroll keep moving after an end bounce returns.
	/// </summary>
	public void DragMenu(BaseEventData _data)
	{
		if (GameSetting.isPreloading)
		{
			return;
		}
		
		
		
		m_ignorFirstBorderChar = false;
		m_ignorLastBorderChar = false;
		
		PointerEventData eventData = _data as PointerEventData;
		m_movingDelta = eventData.delta.x;
		
		if (m_movingDelta  > 40)
		{
			m_movingDelta  = 40;
		}
		
		if (m_movingDelta  < -40)
		{
			m_movingDelta  = -40;
		}
		
		if (m_movingDelta  < -10)
		{
			m_ignorFirstBorderChar = true;
		}
		
		if (m_movingDelta  > 10)
		{
			m_ignorLastBorderChar = true;
		}
	}
	
	bool m_needReturnLastToCenter = false;
	bool m_needStopedLastChar = false;
	
	bool m_needReturnFirstToCenter = false;
	bool m_needStopedFirstChar = false;
	
	/// <summary>
	/// Flags an end bounce when the last character is left of centre or the first is right of
	/// centre. UpdateCharMenu clears the flags once that character is back.
	/// </summary>
	private void CheckExtremElement()
	{
		if (m_lastChar.transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x)
		{
			m_needReturnLastToCenter = true;	
			m_needStopedLastChar = true;
		}
		
		if (m_firstChar.transform.position.x > Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x)
		{
			m_needReturnFirstToCenter = true;	
			m_needStopedFirstChar = true;
		}
	}
	
	bool m_isMoveToCenter = false;
	int indexChar;
	GameObject m_tempChar = null;
	GameObject m_hand;
	
	/// <summary>
	/// While snapping, pushes the strip 5 per frame toward the centred character. A character left
	/// of centre gets +5, which moves the container right.
	/// </summary>
	private void UpdateMoveToCenter()
	{
		if (m_isMoveToCenter)
		{
			if (m_indexCharInCenter >= 0)
			if (m_arrChar[m_indexCharInCenter].transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x < 0)
			{
				m_movingDelta = 5;
			}
			
			
			if (m_indexCharInCenter >= 0)
			if (m_arrChar[m_indexCharInCenter].transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x > 0)
			{
				m_movingDelta = -5;
			}
		}
	}
	
	/// <summary>
	/// Catches the frame where the snapping character passes the centre in the direction of travel.
	/// It shifts the container back by the exact overshoot and ends the snap.
	/// </summary>
	private void CheckCurrentCharInCenter()
	{
		if (m_isMoveToCenter && m_indexCharInCenter >= 0)
		{
			if (m_movingDelta > 0)
			{
				if (m_arrChar[m_indexCharInCenter].transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x > 0)
				{
					m_vecPos = m_charMenuContaner.transform.position;
					m_vecPos.x -= m_arrChar[m_indexCharInCenter].transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x;
					m_charMenuContaner.transform.position = m_vecPos;
					
					m_isMoveToCenter = false;
					m_movingDelta = 0;
				}
			}
			
			
			if (m_movingDelta < 0)
			{
				if (m_arrChar[m_indexCharInCenter].transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x < 0)
				{
					m_vecPos = m_charMenuContaner.transform.position;
					m_vecPos.x -= m_arrChar[m_indexCharInCenter].transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x;
					m_charMenuContaner.transform.position = m_vecPos;
					
					m_isMoveToCenter = false;
					m_movingDelta = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// The order matters. Snapping and the end checks set the delta, the slowdown applies, and the
	/// hard limits may return before any movement. Then the bounces adjust the delta, the container
	/// moves, and the centre checks run.
	/// </summary>
	private void UpdateCharMenu()
	{
		if (!m_isCharMenuShowing)
		{
			return;
		}
		
		UpdateMoveToCenter();
		CheckExtremElement();
		
		// After release the delta moves 1 toward zero each frame: 3 gives 2, 1, 0, and snapping
		// starts. A delta already at 0 starts snapping at once.
		if (m_updateStopping)
		{
			if (m_movingDelta >= 0)
			{
				m_movingDelta-=m_speedStopping;
				if (m_movingDelta <= 0)
				{
					m_isMoveToCenter = true;
					m_movingDelta = 0;
					m_updateStopping = false;
				}
			}
			
			if (m_movingDelta < 0)
			{
				m_movingDelta+=m_speedStopping;
				if (m_movingDelta >= 0)
				{
					m_isMoveToCenter = true;
					m_movingDelta = 0;
					m_updateStopping = false;
				}
			}
		}
		
			// Hard stop: moving left is blocked once the last character is within 150 px of the
			// left edge, and moving right once the first is within 150 px of the right.
			if (m_lastChar.transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3(150, 0)).x && m_movingDelta  < 0)
			{
				m_movingDelta  = 0;
				return;
			}
			
			if (m_firstChar.transform.position.x > Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x-150, 0)).x && m_movingDelta  > 0)
			{
				m_movingDelta  = 0;
				return;
			}
			
		
		// With no press held, the bounce back from the first end speeds up by -1 per frame, down
		// to -25. The bounce from the last end adds 1 per frame with no cap. Each ends when its
		// character reaches the centre, and the delta is zeroed unless a strong drag set that
		// side's flag.
		if (m_needReturnFirstToCenter && !Input.GetMouseButton(0))
		{
			if (m_movingDelta  > -25)
			{
				m_movingDelta--;
			}
			
			if (m_firstChar.transform.position.x <= Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x )
			{
				m_needReturnFirstToCenter = false;
				m_stoppingFactor = 1;
				if (!m_ignorFirstBorderChar)
				{
					m_movingDelta  = 0;
				}
			}
		}
		
		if (m_needReturnLastToCenter && !Input.GetMouseButton(0))
		{
			m_movingDelta ++;
			
			if (m_lastChar.transform.position.x >= Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x )
			{
				m_needReturnLastToCenter = false;
				m_stoppingFactor = 1;
				if (!m_ignorLastBorderChar)
				{
					m_movingDelta  = 0;
				}
			}
		}

		
		
		m_charMenuContaner.transform.localPosition = new Vector3(m_charMenuContaner.transform.localPosition.x + m_movingDelta  / m_stoppingFactor , m_charMenuContaner.transform.localPosition.y, m_charMenuContaner.transform.localPosition.z);
		
		CheckCurrentCharInCenter();
		FindCenterChar();

	}
	
	private void ClosestChar()
	{
		for (int i = 0; i < m_arrChar.Count; ++i)
		{
			m_tempChar = m_arrChar[i];
			
			if (m_tempChar == null)
			{
				continue;
			}
			
			if (Mathf.Abs(m_tempChar.transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x) < Mathf.Abs(m_arrChar[indexChar].transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x))
			{
				indexChar = i;
				Debug.Log(i + " >>> " + Mathf.Abs(m_tempChar.transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x));
			} 
		}
	}
	
	/// <summary>
	/// The first active strip copy within 0.5 world units of the centre becomes the centred one.
	/// The strip copy is hidden, so it can't trigger again. The previous large copy is destroyed
	/// and a fresh one is made from the prefab (same variant), grayed if not open, placed at local
	/// (0,0,1) under the menu and drawn on "front2". Copies at other indices are reactivated, so a
	/// character moving off centre shows in the strip again.
	/// </summary>
	private void FindCenterChar()
	{
		for (int i = 0; i < m_arrChar.Count; ++i)
		{
			m_tempChar = m_arrChar[i];
			
			
			if (m_tempChar == null)
			{
				continue;
			}
			
			if (m_tempChar.activeSelf)
			{
				if (Mathf.Abs(m_tempChar.transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x) < 0.5)
				{
					m_scaleVec.x = m_originScale * 2;
					m_scaleVec.y = m_originScale * 2;
					m_scaleVec.z = 1;
					
					
					
					m_indexCharInCenter = i;
					
					m_tempChar.SetActive(false);
					
					
					
					if (m_charInCenter != null)
					{
						Destroy(m_charInCenter);
					}
					
					if (m_chars[m_indexCharInCenter].GetComponent<CharData>().m_name == "fakeBelkaStrelka")
					{
						m_charInCenter = Instantiate(m_charManagar.m_belkaStrelka[m_belkaStrelkaIndex]);
					}
					else
					{
						m_charInCenter = Instantiate(m_chars[m_indexCharInCenter]);
					}
					
					
					
					
					ChangeCharacter(m_charInCenter, true);
					
					if (!m_opendChar[m_indexCharInCenter])
					{
						ToGrayScale(m_charInCenter, true);
					}
					
					m_charInCenter.transform.parent =  m_charMenu.transform;
					m_charInCenter.transform.localPosition = Vector3.forward;
					
					m_charInCenter.transform.localScale = m_scaleVec;
					
					ToFront2(m_charInCenter);
					
					m_charInCenter.SetActive(true);
					
					CharInCenter();
					return;
				}
			}
			
				if (i != m_indexCharInCenter)
				if (!m_tempChar.activeSelf)
				{
					m_tempChar.SetActive(true);
				}
			
		}
		
		// Snapping stops if the first character is the centred one but sits over 1 unit right of
		// centre. The same goes for the last character (matched by its CharData index) sitting
		// over 1 unit left.
		if (m_indexCharInCenter == 0 && m_firstChar.transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x > 1 ||
			m_indexCharInCenter == m_lastChar.GetComponent<CharData>().m_index && m_lastChar.transform.position.x - Camera.main.ScreenToWorldPoint(new Vector3(cameraSize.x/2, 0)).x < -1)
		{
			m_isMoveToCenter = false;
		}
	}
	
	/// <summary>
	/// Works through every descendant. Gray assigns the shared gray material. Reverting destroys
	/// each renderer's current material and gives it a new Sprites/Default material.
	/// </summary>
	private void ToGrayScale(GameObject _parent, bool _toGray)
	{
		for (int i = 0; i < _parent.transform.childCount; ++i)
		{
			if (_parent.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
			{
				if (_toGray)
				{
					_parent.transform.GetChild(i).GetComponent<SpriteRenderer>().material = grayScaleMaterial;
				}
				else
				{
					Destroy(_parent.transform.GetChild(i).GetComponent<SpriteRenderer>().material);
					_parent.transform.GetChild(i).GetComponent<SpriteRenderer>().material = new Material(Shader.Find("Sprites/Default"));
				}
			}
			
			ToGrayScale(_parent.transform.GetChild(i).gameObject, _toGray);
		}
	}
	
	/// <summary>
	/// Puts every descendant on layer 5 and sprites on "front2", so the centred copy draws above
	/// the strip.
	/// </summary>
	private void ToFront2(GameObject parent)
	{
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			parent.transform.GetChild(i).gameObject.layer = 5;
			
			if (parent.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
			{
				parent.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingLayerName = "front2";
			}
			
			ToFront2(parent.transform.GetChild(i).gameObject);
		}
	}
	
	private void ToFront(GameObject parent)
	{
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			if (parent.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
			{
				parent.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingLayerName = "front";
			}
			
			ToFront(parent.transform.GetChild(i).gameObject);
		}
	}
	
	Material m_shareMaterial = null;
	
	/// <summary>
	/// A negative index is clamped to 0 and the open flags are refreshed first. An open character
	/// gets the choose button, a usable share button and animation. A closed one gets the buy
	/// button with its price and a gray share button. On mobile, if the player is not logged in,
	/// the lock button replaces buy and the method returns early. Index 0 can never be shared.
	/// </summary>
	private void CharInCenter()
	{
		
		if (m_indexCharInCenter < 0)
		{
			m_indexCharInCenter = 0;
		}
		
		m_opendChar = m_charManagar.GetOpenedChar();
		
		if (m_charInCenter)
		{
			m_charMenuCharName.text = m_charInCenter.GetComponent<CharData>().m_displayedName;
		}
        	
		if (m_opendChar[m_indexCharInCenter])
		{
			m_buttonChooseChar.SetActive(true);
			m_buttonBuy.SetActive(false);
			m_buttonLock.SetActive(false);
			
			m_buttonShare.GetComponent<Button>().interactable = true;
			// The default material is made once and reused each time an opened character is centred.
			if (m_shareMaterial == null)
			{
				m_shareMaterial = new Material(Shader.Find("Sprites/Default"));
			}
			m_buttonShare.GetComponent<Image>().material = m_shareMaterial;
			
			if (m_charInCenter)
			{
				AnimPlay(m_charInCenter, true);
			}
		}
		else
		{
			m_buttonBuy.SetActive(true);
			m_buttonChooseChar.SetActive(false);
			m_buttonLock.SetActive(false);
			
			m_buttonShare.GetComponent<Button>().interactable = false;
			m_buttonShare.GetComponent<Image>().material =  grayScaleMaterial;
			
			if (Application.isMobilePlatform)
			if (!googlePlay.IsLogIn())
			{
				m_buttonLock.SetActive(true);
				m_buttonBuy.SetActive(false);
				
				m_buttonBuy.transform.Find("price").gameObject.SetActive(false);
				return;
			}
			
			m_buttonBuy.transform.Find("price").gameObject.SetActive(true);
			m_buttonBuy.GetComponent<RectTransform>().Find("price").gameObject.GetComponent<Text>().text = Purchaser.GetPrice(m_arrChar[m_indexCharInCenter].GetComponent<CharData>().m_name);
		}
		
		if (m_indexCharInCenter == 0)
		{
			m_buttonShare.GetComponent<Button>().interactable = false;
		}
		
	}
	
	/// <summary>
	/// Removes the gray from both the strip copy and the centred copy, opens the character, then
	/// refreshes the buttons and counts.
	/// </summary>
	public void BuyClick()
	{
			ToGrayScale(m_arrChar[m_indexCharInCenter], false);
			if (m_charInCenter)
			{
				ToGrayScale(m_charInCenter, false);
			}
					
			CharManager.OpenChar(m_indexCharInCenter);
			CharInCenter();
			UpdateCharStat();
	}
	
	
	/// <summary>
	/// Does nothing with no centred character or while the buy button is not interactable.
	/// Otherwise it starts the purchase with fixed arguments and logs an analytics event.
	/// </summary>
	public void BuyChar()
	{
		if (m_indexCharInCenter < 0 || !m_buttonBuy.GetComponent<Button>().interactable)
		{
			return;
		}
		
		PurchaserController.purchaser.Buy("menu", -1);
		googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("purchase").SetEventAction("menu"));
	}
	
	/// <summary>
	/// Clears the temporary character index to -1, sets the centred character as current and closes
	/// the menu.
	/// </summary>
	public void ChooseClick()
	{
		if (m_indexCharInCenter < 0)
		{
			return;
		}
		
		GameControl.gameData.m_indexTempChar = -1;
		m_charManagar.SetCharacter(m_indexCharInCenter);
		ShowCharMenu(false);
	}
	
	/// <summary>
	/// Only a slider value of exactly 1 gives 10000 coins; any other value sets 0.
	/// </summary>
	public void CoinSetting(Slider _slider)
	{
		if (_slider.value == 1)
		{
			CharManager.coin = 10000;
		}
		else
		{
			CharManager.coin = 0;
		}
	}
	
	public void ResetCharMenu()
	{
		CharManager.ResetData();
	}
	
	/// <summary>
	/// The R key resets character data, but only while the character menu is open.
	/// </summary>
	private void UpdateReset()
	{
		if (m_isCharMenuShowing && Input.GetKeyDown(KeyCode.R))
		{
			ResetCharMenu();
		}
	}
	
	/// <summary>
	/// Finds the photo card while it is still active so the reference stays usable after it is
	/// hidden. ShowPhotoCard and HidePhotoCard depend on this reference.
	/// </summary>
	public void ShowMenu()
	{
		ScoreMenuShow(true);

		m_photoCard = GameObject.Find("photoCardCanvas");
		if (m_photoCard != null)
		{
			m_photoCard.SetActive(false);
		}
	}
	
	public static int CharIndexInCenter()
	{
		return m_indexCharInCenter;
	}
}
