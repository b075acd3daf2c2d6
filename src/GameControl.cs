/*
 * Keeps a single static GameData record and stores it as XML under Unity's persistent data path.
 * Awake resets the record, then Load reads the file; a missing or unreadable file leads Save to
 * write defaults. Load finishes by passing the opened-character list to CharManager.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.IO;

public class GameControl : MonoBehaviour
{
    static GameData m_gameData = new GameData();

    void Awake()
    {
        // The record is reset first so that Load's missing-file branch saves defaults, not data
        // left from earlier.
        m_gameData = new GameData();

        Load();
    }

    public static void Save()
    {
        googlePlay.SaveData(m_gameData);

        XmlSerializer serializer = new XmlSerializer(typeof(GameData));
        // FileMode.Create truncates an existing file, so each save replaces the whole record.
        FileStream file = File.Open(Application.persistentDataPath + "/openCharData.gd", FileMode.Create);

        serializer.Serialize(file, m_gameData);
        file.Close();
    }

    public static void Load()
    {
        if(File.Exists(Application.persistentDataPath + "/openCharData.gd"))
        {
            XmlSerializer serializer = new XmlSerializer(typeof(GameData));
            FileStream file = File.Open(Application.persistentDataPath + "/openCharData.gd", FileMode.Open);

            try
            {
                m_gameData = serializer.Deserialize(file) as GameData;
            }
            catch (InvalidOperationException)
            {
                // Malformed XML makes Deserialize throw InvalidOperationException, and that case
                // is handled like a missing record.
                m_gameData = null;
            }
            file.Close();

            if (m_gameData == null)
            {
                m_gameData = new GameData();
                Save();
            }
        }
        else
        {
            Save();
        }

        CharManager.SetOpenCharArray(m_gameData.m_arrOpenedChar);
    }

    public static GameData gameData
    {
        get
        {
            return m_gameData;
        }
        set
        {
            m_gameData = value;
        }
    }
}

[Serializable]
public class GameData
{
    /// <summary>
    /// XmlSerializer builds the object with its parameterless constructor, so these initializers
    /// serve as defaults for elements absent from the file.
    /// </summary>
    public int m_indexTempChar = -1;
    public int m_tryCount;
    public bool m_isFirstPresent = true;
    public bool m_soundOn = true;
    public bool m_notificationOn = true;
    public List<bool> m_arrOpenedChar;
    public int m_currentCharIndex;
    public DateTime m_lastAdsClick;
    public DateTime m_lastPresentClick;
    public bool m_isLiked;
    public Language m_lang;
    public bool m_isFirstPlay = true;
    public int m_coinCount;
    public int m_distanceMax;
}
