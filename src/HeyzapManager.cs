/*
 * A static flag lets only the first Init call, across all instances, get past the check.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class HeyzapManager : MonoBehaviour {

	private static bool m_isCreated = false;

	void Start()
	{
		Init ();
	}

	public void Init()
	{
		if (m_isCreated)
			return;

		m_isCreated = true;

	}
	public static void Confetti(int _coin) {
	}



}
