/*
 * Keeps one inactive instance of each character prefab, held across scene loads with
 * DontDestroyOnLoad. FillPool works only while the pool is empty, so later calls change nothing.
 * GetChar activates and returns the instance at the prefab's index. Return detaches an instance,
 * resets its scale and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharPool : MonoBehaviour {

    private static List<GameObject> m_pool = new List<GameObject>();

    void Awake()
    {
        
    }

	public static void FillPool(List<GameObject> _chars)
    {
        if (m_pool.Count != 0)
            return;

        for (int i = 0; i < _chars.Count; ++i)
        {
            m_pool.Add(Instantiate(_chars[i]));
            m_pool[i].transform.localScale = Vector3.one;
            DontDestroyOnLoad(m_pool[i]);
            m_pool[i].SetActive(false);
        }
    }

    public static GameObject GetChar(int _index)
    {
        m_pool[_index].SetActive(true);
        return m_pool[_index];
    }

    static public void Return(GameObject _char)
    {
        _char.transform.SetParent(null);
        _char.transform.localScale = Vector3.one;
        _char.SetActive(false);
    }

    static public void ReturnAll()
    {
        for(int i = 0; i < m_pool.Count; ++i)
        {
            Return(m_pool[i]);
        }
    }


}
