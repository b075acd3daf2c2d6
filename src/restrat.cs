using UnityEngine;

/// <summary>
/// Kills the character on touching a border, the sun or a planet. It skips this while updates are
/// stopped, while the matching ignore flag is set, or while the character is already falling.
/// </summary>
public class restrat : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D otherCollider)
    {
		// These names must match the scene objects exactly.
		if(otherCollider.gameObject.name == "borderTop" || otherCollider.gameObject.name == "borderBottom" || otherCollider.gameObject.name == "sun" || otherCollider.gameObject.name == "planet" ){
			
			if(GameObject.Find("GameSetting").GetComponent<GameSetting>().isStopUpdate){
				return;
			}

			if(GameObject.Find("GameSetting").GetComponent<GameSetting>().ignorePlanet && otherCollider.gameObject.name == "planet" ){
				return;
			}

			if(GameObject.Find("GameSetting").GetComponent<GameSetting>().ignoreSun && otherCollider.gameObject.name == "sun" ){
				return;
			}

			if(GameObject.Find("CharManager").GetComponent<CharManager>().m_isFalling){
				return;
			}

			// A planet death passes an empty cause; the others pass the collider's name.
			if(otherCollider.gameObject.name == "planet"){
				GameObject.Find("CharManager").GetComponent<CharManager>().Dead(false, string.Empty);
			}
			else{
				GameObject.Find("CharManager").GetComponent<CharManager>().Dead(false, otherCollider.gameObject.name);
			}

			// звук если захаватило солнце
			if(otherCollider.gameObject.name == "sun"){
				Camera.main.gameObject.GetComponent<AudioSource>().clip = Sounds.sunCatch;
				Camera.main.gameObject.GetComponent<AudioSource>().Play();
			}

			// если тригер не сработал после смерти персонажа то триггер возвращается в перед анимацию смерти после 2 сек
			// если тригер сработа то это начала другой анимации в мкин гейм есть отслеживание этой анимации и она сама сброрит тригер
			if(GameObject.Find("CharManager").GetComponent<CharManager>().m_isFalling == false)
				GameObject.Find("CharManager").GetComponent<CharManager>().SetTrigger(false);
		}
    }
}
