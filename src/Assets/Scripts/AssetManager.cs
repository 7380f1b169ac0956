/*
 * Loads the parts used to build people from Resources into one persistent instance and hands out
 * random pieces for new people. init creates that instance once, keeps it across scene loads, then
 * runs loadSprite. loadSprite fills the sprite lists, the three prefabs and the name list, waiting
 * a frame between steps so the loading is spread over several frames. The getters index those
 * lists, so they are only usable after loadSprite has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetManager : MonoBehaviour
{

    /// <summary>
    /// Set by init; all the getters are reached through this.
    /// </summary>
    public static AssetManager Instance;

    /// <summary>
    /// Filled from the NameData text asset in loadSprite; getRandomName picks from it.
    /// </summary>
    private List<string> nameList = new List<string>();

    /// <summary>
    /// These lists are serialized, so they show in the Inspector, but loadSprite replaces every one
    /// of them, so values set in the editor do not survive loading.
    /// </summary>
    [SerializeField]
    private List<Sprite> face;
    [SerializeField]
    private List<Sprite> nose;
    [SerializeField]
    private List<Sprite> lip;
    [SerializeField]
    private List<Sprite> feature;
    /// <summary>
    /// Both hair lists are filled from a single folder, split by sprite name in loadSprite.
    /// </summary>
    [SerializeField]
    private List<Sprite> m_hair;
    [SerializeField]
    private List<Sprite> f_hair;
    [SerializeField]
    private List<Sprite> eye;
    [SerializeField]
    private List<Sprite> age;

    /// <summary>
    /// Loaded by name from Resources; if no GameObject exists at that path, Load or the as-cast
    /// leaves this null.
    /// </summary>
    private GameObject personPrefab;
    private GameObject slot_empty;
    private GameObject slot_unlock;

    /// <summary>
    /// Creates the instance only when none exists, but runs loadSprite on every call; yielding on
    /// this coroutine waits until every asset is loaded.
    /// </summary>
    public static IEnumerator init()
    {
        if (Instance == null)
        {
            Debug.Log("Init FaceManager");
            GameObject go = new GameObject();
            go.name = "AssetManager";
            go.AddComponent<AssetManager>();
            DontDestroyOnLoad(go);
            Instance = go.GetComponent<AssetManager>();
        }
        yield return Instance.loadSprite();
    }

    /// <summary>
    /// Each yield return null waits one frame, so the Resources loads are spread over frames
    /// instead of all running in one.
    /// </summary>
    IEnumerator loadSprite()
    {
        face = new List<Sprite>(Resources.LoadAll<Sprite>(Constants.PEOPLE_RESOURCE_ROOT_PATH + Constants.FACE_FOLDER_NAME));
        yield return null;
        nose = new List<Sprite>(Resources.LoadAll<Sprite>(Constants.PEOPLE_RESOURCE_ROOT_PATH + Constants.NOSE_FOLDER_NAME));
        yield return null;
        lip = new List<Sprite>(Resources.LoadAll<Sprite>(Constants.PEOPLE_RESOURCE_ROOT_PATH + Constants.LIP_FOLDER_NAME));
        yield return null;
        feature = new List<Sprite>(Resources.LoadAll<Sprite>(Constants.PEOPLE_RESOURCE_ROOT_PATH + Constants.FEATURE_FOLDER_NAME));
        yield return null;
        List<Sprite> hair = new List<Sprite>(Resources.LoadAll<Sprite>(Constants.PEOPLE_RESOURCE_ROOT_PATH + Constants.HAIR_FOLDER_NAME));
        f_hair = new List<Sprite>();
        m_hair = new List<Sprite>();
        // Sprites are sorted by a substring of their name: one containing hair_f goes to f_hair
        // and one containing hair_m goes to m_hair. A name with neither goes to no list, and a
        // name with both goes to both.
        foreach (var item in hair)
        {
            if (item.name.Contains("hair_f"))
            {
                f_hair.Add(item);
            }
            if (item.name.Contains("hair_m"))
            {
                m_hair.Add(item);
            }
        }
        yield return null;
        eye = new List<Sprite>(Resources.LoadAll<Sprite>(Constants.PEOPLE_RESOURCE_ROOT_PATH + Constants.EYE_FOLDER_NAME));
        yield return null;
        age = new List<Sprite>(Resources.LoadAll<Sprite>(Constants.PEOPLE_RESOURCE_ROOT_PATH + Constants.AGE_FOLDER_NAME));
        yield return null;
        personPrefab = Resources.Load("Person") as GameObject;
        yield return null;
        slot_empty = Resources.Load("Slot_Empty") as GameObject;
        yield return null;
        slot_unlock = Resources.Load("Slot_Unlock") as GameObject;
        yield return null;

        TextAsset txt = Resources.Load("Data/NameData") as TextAsset;

        // The first line is read and dropped before the loop, so the file's first line never
        // becomes a name.
        StringReader reader = new StringReader(txt.text);
        string str = reader.ReadLine();
        var counter = 0;
        while ((str = reader.ReadLine()) != null)
        {
            nameList.Add(str);
            counter++;
            // Waits one frame after every 20 names; for example, a 100-name file pauses five
            // times.
            if (counter%20 == 0)
            {
                yield return null;
            }
        }
        reader.Close();

    }

    public string getRandomName()
    {
        // The int form of Random.Range excludes its upper bound, so any index from 0 to Count-1
        // can come out, each equally likely.
        return nameList[UnityEngine.Random.Range(0, nameList.Count)];
    }

    public GameObject getPersonPrefab()
    {
        return personPrefab;
    }

    public GameObject getSlotEmpty()
    {
        return slot_empty;
    }

    public GameObject getSlotUnlock()
    {
        return slot_unlock;
    }

    /// <summary>
    /// The Person argument is unused here: the face is drawn uniformly from all loaded faces. The
    /// nose, lip, feature and eye getters below work the same way.
    /// </summary>
    public Sprite getFaceSprite(Person ppl)
    {
        return face[UnityEngine.Random.Range(0, face.Count)];
    }

    public Sprite getNoseSprite(Person ppl)
    {
        return nose[UnityEngine.Random.Range(0, nose.Count)];
    }

    public Sprite getLipSprite(Person ppl)
    {
        return lip[UnityEngine.Random.Range(0, lip.Count)];
    }

    public Sprite getFeatureSprite(Person ppl)
    {
        return feature[UnityEngine.Random.Range(0, feature.Count)];
    }

    public Sprite getHairSprite(Person ppl)
    {
        // Only Sex.male draws from m_hair; every other Sex value, not just female, draws from
        // f_hair.
        if (ppl.Sex == Sex.male)
        {
            return m_hair[UnityEngine.Random.Range(0, m_hair.Count)];
        }
        else
        {
            return f_hair[UnityEngine.Random.Range(0, f_hair.Count)];
        }
    }

    public Sprite getEyeSprite(Person ppl)
    {
        return eye[UnityEngine.Random.Range(0, eye.Count)];
    }

    public Sprite getAgeSprite(Person ppl)
    {
        // Each age level is turned into a name fragment, and returnIfContains gives the first
        // sprite whose name contains it. Old people are also split by sex, male to old_m and the
        // rest to old_f. Any value outside these cases gives null.
        switch (ppl.AgeLevel)
        {
            case AgeLevel.small:
                return returnIfContains(age,"small");
            case AgeLevel.young:
                return returnIfContains(age, "young");
            case AgeLevel.middle:
                return returnIfContains(age, "young");
            case AgeLevel.old:
                if (ppl.Sex == Sex.male)
                {
                    return returnIfContains(age, "old_m");
                }
                else
                {
                    return returnIfContains(age, "old_f");
                }
            default:
                return null;
        }
    }

    /// <summary>
    /// A linear search by substring, not exact name, so a fragment also matches longer names; it
    /// returns null when nothing matches.
    /// </summary>
    private Sprite returnIfContains(List<Sprite> list, string str)
    {
        foreach (var item in list)
        {
            if (item.name.Contains(str))
            {
                return item;
            }  
        }
        return null;
    }
}
