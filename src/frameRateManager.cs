/*
 * Component whose Awake, Start and Update are all empty.
 */
using UnityEngine;

public class frameRateManager : MonoBehaviour {
	void Awake(){
	}
	void Start () {
	}
	void Update () {
	}
}
