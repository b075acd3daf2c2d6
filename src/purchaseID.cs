/*
 * Maps character names to Google Play product ids for in-app purchases. Init fills a static table
 * once, and later calls return because the list is already filled. Lookup goes by table position
 * or by name, and a name missing from the table still gets an id built from a fixed prefix.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class purchaseID : MonoBehaviour {
    /// <summary>
    /// GetStoreID(int) and Count index into this list, so the insertion order in Init defines each
    /// character's index.
    /// </summary>
    static List<ID> m_googlePlayIDs = new  List<ID>();

    public static void Init() {
        if (m_googlePlayIDs.Count > 0)
            return;
        m_googlePlayIDs.Add (new ID ("cow", "flyplanets.cow"));
        m_googlePlayIDs.Add (new ID ("fakeBelkaStrelka", "flyplanets.belka_strelka"));
        m_googlePlayIDs.Add (new ID ("jelly", "flyplanets.jelly"));
        m_googlePlayIDs.Add (new ID ("rabbit", "flyplanets.rabbit"));
        m_googlePlayIDs.Add (new ID ("ship", "flyplanets.ship"));
        m_googlePlayIDs.Add (new ID ("sushi", "flyplanets.sushi"));
        // This entry's id has no flyplanets. prefix, unlike the others.
        m_googlePlayIDs.Add (new ID ("parrot", "parrot"));

        m_googlePlayIDs.Add (new ID ("Bat", "flyplanets.bat"));
        m_googlePlayIDs.Add (new ID ("Beaver", "flyplanets.beaver"));
        m_googlePlayIDs.Add (new ID ("Cat", "flyplanets.cat"));
        // Display names can differ from the id tail, as Chicken Boy maps to flyplanets.chicken;
        // the fallback in GetStoreID would give flyplanets.Chicken Boy instead.
        m_googlePlayIDs.Add (new ID ("Chicken Boy", "flyplanets.chicken"));
        m_googlePlayIDs.Add (new ID ("Computer", "flyplanets.computer"));
        m_googlePlayIDs.Add (new ID ("Cosmocat", "flyplanets.cosmocat"));
        m_googlePlayIDs.Add (new ID ("Death", "flyplanets.death"));
        m_googlePlayIDs.Add (new ID ("Dragon", "flyplanets.dragon"));
        m_googlePlayIDs.Add (new ID ("Jellyfish", "flyplanets.jellyfish"));
        m_googlePlayIDs.Add (new ID ("Mailcar", "flyplanets.mailcar"));
        m_googlePlayIDs.Add (new ID ("Monkey", "flyplanets.monkey"));
        m_googlePlayIDs.Add (new ID ("Night", "flyplanets.night"));
        m_googlePlayIDs.Add (new ID ("Owl", "flyplanets.owl"));
        m_googlePlayIDs.Add (new ID ("Panda", "flyplanets.panda"));
        m_googlePlayIDs.Add (new ID ("Pigeon", "flyplanets.pigeon"));
        m_googlePlayIDs.Add (new ID ("Plane", "flyplanets.plane"));
        m_googlePlayIDs.Add (new ID ("Squirrel", "flyplanets.squirrel"));
        m_googlePlayIDs.Add (new ID ("Sumo", "flyplanets.sumo"));
        m_googlePlayIDs.Add (new ID ("Unicorn", "flyplanets.unicorn"));
        m_googlePlayIDs.Add (new ID ("Zeppelin", "flyplanets.zeppelin"));
        m_googlePlayIDs.Add (new ID ("Zombie", "flyplanets.zombie"));
        m_googlePlayIDs.Add (new ID ("Horse", "flyplanets.horse"));
        m_googlePlayIDs.Add (new ID ("Duck", "flyplanets.duck"));
    }
    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index outside 0 to Count() - 1, including any
    /// index before Init has run.
    /// </summary>
    public static string GetStoreID(int _index) {
        return m_googlePlayIDs [_index].googleStoreID;
    }

    public static string GetStoreID(string _name) {
        string charName = _name;
        // Belka and Strelka share one product, so either name finds the fakeBelkaStrelka entry.
        if (_name == "Belka" || _name == "Strelka")
            charName = "fakeBelkaStrelka";
        for(int i = 0; i < m_googlePlayIDs.Count; i ++) {
            if (charName == m_googlePlayIDs [i].name) {
                return m_googlePlayIDs [i].googleStoreID;
            }
        }
        // Names missing from the table, and any name before Init, get this built id; Fox gives
        // flyplanets.Fox, with its case kept.
        return "flyplanets." + charName;
    }

    public static int Count() {
        return m_googlePlayIDs.Count;
    }


    private class ID {
        public string name;
        public string googleStoreID;
        public ID(string _name, string _googleId) {
            name           = _name;
            googleStoreID = _googleId;
        }
    }
}
