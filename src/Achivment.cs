/*
 * Builds the achievement catalogue from an embedded XML string and routes event names to it
 * through an observer list. The constructor sorts each entry into one of three dictionaries of
 * Item, using substrings of its name. It wraps each dictionary in its own observer and registers
 * all three on one subject. doNotify passes a name to that subject, which calls every observer in
 * turn. The observer whose dictionary holds the name unlocks it at most once, records 1 under the
 * name in PlayerPrefs and pushes the Item to AchivmentGUIManager.achivment.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;


public class Achivment : Singleton<Achivment>
{

    /// <summary>
    /// Entries whose name contains "achievement_completed_": the seven level entries,
    /// all_levels_done, the seven perfect-level entries and perfect_all, 16 in all, because the
    /// perfect names share that substring.
    /// </summary>
    Dictionary<string, Item> achivmentLevelStored = new Dictionary<string, Item>();

    /// <summary>
    /// Entries whose name contains "_of_gold", the four gold thresholds.
    /// </summary>
    Dictionary<string, Item> achivmentCashStored = new Dictionary<string, Item>();
    /// <summary>
    /// Entries whose name contains "medicine", eight in all (1 to 7 plus all).
    /// </summary>
    Dictionary<string, Item> eventsStored = new Dictionary<string, Item>();

    /// <summary>
    /// Holds the three observers; doNotify fans each event out through it.
    /// </summary>
    AchivmentSubject achivments = new AchivmentSubject();

    /// <summary>
    /// Runs once per instance and every Item starts with status false, so unlocks are remembered
    /// across runs only through PlayerPrefs.
    /// </summary>
    protected Achivment()
    {
        XmlDocument doc = new XmlDocument();

        // Each string element's name attribute becomes the key for the dictionaries, the notified
        // events and PlayerPrefs, and its inner text becomes Item.code.
        doc.LoadXml(@"<resources>		          
                      <string name=""achievement_completed_level_1"">YOUR_ACHIEVEMENT_ID_01</string>
                      <string name=""achievement_completed_level_2"">YOUR_ACHIEVEMENT_ID_02</string>
                      <string name=""achievement_completed_level_3"">YOUR_ACHIEVEMENT_ID_03</string>
                      <string name=""achievement_completed_level_4"">YOUR_ACHIEVEMENT_ID_04</string>
                      <string name=""achievement_completed_level_5"">YOUR_ACHIEVEMENT_ID_05</string>
                      <string name=""achievement_completed_level_6"">YOUR_ACHIEVEMENT_ID_06</string>
                      <string name=""achievement_completed_level_7"">YOUR_ACHIEVEMENT_ID_07</string>
                      <string name=""achievement_completed_all_levels_done"">YOUR_ACHIEVEMENT_ID_08</string>
                      <string name=""achievement_completed_perfect_level_1"">YOUR_ACHIEVEMENT_ID_09</string>
                      <string name=""achievement_completed_perfect_level_2"">YOUR_ACHIEVEMENT_ID_10</string>
                      <string name=""achievement_completed_perfect_level_3"">YOUR_ACHIEVEMENT_ID_11</string>
                      <string name=""achievement_completed_perfect_level_4"">YOUR_ACHIEVEMENT_ID_12</string>
                      <string name=""achievement_completed_perfect_level_5"">YOUR_ACHIEVEMENT_ID_13</string>
                      <string name=""achievement_completed_perfect_level_6"">YOUR_ACHIEVEMENT_ID_14</string>
                      <string name=""achievement_completed_perfect_level_7"">YOUR_ACHIEVEMENT_ID_28</string>
                      <string name=""achievement_completed_perfect_all"">YOUR_ACHIEVEMENT_ID_15</string>
                      <string name=""achievement_5000_of_gold"">YOUR_ACHIEVEMENT_ID_16</string>
                      <string name=""achievement_7500_of_gold"">YOUR_ACHIEVEMENT_ID_17</string>
                      <string name=""achievement_10000_of_gold"">YOUR_ACHIEVEMENT_ID_18</string>
                      <string name=""achievement_20000_of_gold"">YOUR_ACHIEVEMENT_ID_19</string>
                      <string name=""achievement_medicine_1"">YOUR_ACHIEVEMENT_ID_20</string>
                      <string name=""achievement_medicine_2"">YOUR_ACHIEVEMENT_ID_21</string>
                      <string name=""achievement_medicine_3"">YOUR_ACHIEVEMENT_ID_22</string>
                      <string name=""achievement_medicine_4"">YOUR_ACHIEVEMENT_ID_23</string>
                      <string name=""achievement_medicine_5"">YOUR_ACHIEVEMENT_ID_24</string>
                      <string name=""achievement_medicine_6"">YOUR_ACHIEVEMENT_ID_25</string>
                      <string name=""achievement_medicine_7"">YOUR_ACHIEVEMENT_ID_26</string>
                      <string name=""achievement_medicine_all"">YOUR_ACHIEVEMENT_ID_27</string>
            </resources>");

        // GetElementsByTagName searches the whole tree, so how deeply the string elements are
        // nested does not matter.
        XmlNodeList nodeList = doc.GetElementsByTagName("string");

        foreach (XmlElement node in nodeList)
        {
           
            // The tests use Contains rather than a prefix match and are independent ifs, so a name
            // containing more than one of the substrings would be stored in several dictionaries
            // and unlocked by several observers. Every element needs a name attribute, because
            // GetNamedItem returns null when it is absent.
            if (node.Attributes.GetNamedItem("name").InnerText.Contains("achievement_completed_"))
            {
                // Item takes the code first and the name second; assigning through the indexer
                // replaces a duplicate name instead of throwing.
                achivmentLevelStored[node.Attributes.GetNamedItem("name").InnerText] = new Item(node.InnerText, node.Attributes.GetNamedItem("name").InnerText);
            }
            if (node.Attributes.GetNamedItem("name").InnerText.Contains("_of_gold"))
            {
                achivmentCashStored[node.Attributes.GetNamedItem("name").InnerText] = new Item(node.InnerText, node.Attributes.GetNamedItem("name").InnerText);
            }
            if (node.Attributes.GetNamedItem("name").InnerText.Contains("medicine"))
            {
                eventsStored[node.Attributes.GetNamedItem("name").InnerText] = new Item(node.InnerText, node.Attributes.GetNamedItem("name").InnerText);
            }
        }

        // Registration order is notification order: level, then gold, then medicine.
        achivments.addObserver(new AchievementLevel(achivmentLevelStored));
        achivments.addObserver(new AchievementCash(achivmentCashStored));
        achivments.addObserver(new EventGameList(eventsStored));
    }

    static Achivment Instance
    {
        get
        {
            return null;
        }
    }

    public void chec_unotified_achievements()
    {
    }

    /// <summary>
    /// Each of the three observers looks the name up in its own dictionary; the ones that miss
    /// swallow the lookup exception, so an unknown name changes nothing and reports nothing.
    /// Example: "achievement_5000_of_gold" is acted on only by AchievementCash.
    /// </summary>
    public void doNotify(string evento)
    {
        achivments.onNotify(evento);
    }

    /// <summary>
    /// Only writes a log line; nothing is loaded here.
    /// </summary>
    public void generate()
    {
        Debug.Log("loading achievements....");
    }
}

/// <summary>
/// Name constants matching the XML name attributes, for callers of doNotify. LEVEL_COMPLETED,
/// LEVEL_COMPLETED_PERFECT and EVENT_MEDICINE_ are bare prefixes that match no stored entry, so
/// passing one unchanged unlocks nothing.
/// </summary>
public class AchivmentList
{
    public const string LEVEL_1_COMPLETED = "achievement_completed_level_1";
    public const string LEVEL_2_COMPLETED = "achievement_completed_level_2";
    public const string LEVEL_3_COMPLETED = "achievement_completed_level_3";
    public const string LEVEL_4_COMPLETED = "achievement_completed_level_4";
    public const string LEVEL_5_COMPLETED = "achievement_completed_level_5";
    public const string LEVEL_6_COMPLETED = "achievement_completed_level_6";
    public const string LEVEL_7_COMPLETED = "achievement_completed_level_7";
    public const string ALL_LEVELS_DONE = "achievement_completed_all_levels_done";
    public const string LEVEL_COMPLETED = "achievement_completed_";

    public const string LEVEL_1_PERFECT_COMPLETED = "achievement_completed_perfect_level_1";
    public const string LEVEL_2_PERFECT_COMPLETED = "achievement_completed_perfect_level_2";
    public const string LEVEL_3_PERFECT_COMPLETED = "achievement_completed_perfect_level_3";
    public const string LEVEL_4_PERFECT_COMPLETED = "achievement_completed_perfect_level_4";
    public const string LEVEL_5_PERFECT_COMPLETED = "achievement_completed_perfect_level_5";
    public const string LEVEL_6_PERFECT_COMPLETED = "achievement_completed_perfect_level_6";
    public const string LEVEL_7_PERFECT_COMPLETED = "achievement_completed_perfect_level_7";
    public const string LEVEL_ALL_PERFECT_COMPLETED = "achievement_completed_perfect_all";
    public const string LEVEL_COMPLETED_PERFECT = "achievement_completed_perfect_";
  

    public const string GOLD_A_COLLECTED = "achievement_5000_of_gold";
    public const string GOLD_B_COLLECTED = "achievement_7500_of_gold";
    public const string GOLD_C_COLLECTED = "achievement_10000_of_gold";
    public const string GOLD_D_COLLECTED = "achievement_20000_of_gold";
 

    public const string EVENT_MEDICINE_ = "achievement_medicine_";
    public const string EVENT_MEDICINE_1 = "achievement_medicine_1";
    public const string EVENT_MEDICINE_2 = "achievement_medicine_2";
    public const string EVENT_MEDICINE_3 = "achievement_medicine_3";
    public const string EVENT_MEDICINE_4 = "achievement_medicine_4";
    public const string EVENT_MEDICINE_5 = "achievement_medicine_5";
    public const string EVENT_MEDICINE_6 = "achievement_medicine_6";
    public const string EVENT_MEDICINE_ALL = "achievement_medicine_all";
   
    /// <summary>
    /// Thresholds pair with the gold names by letter, for example GOLD_B_AMOUNT 7500 with
    /// "achievement_7500_of_gold".
    /// </summary>
    public const decimal GOLD_A_AMOUNT = 5000;
    public const decimal GOLD_B_AMOUNT = 7500;
    public const decimal GOLD_C_AMOUNT = 10000;
    public const decimal GOLD_D_AMOUNT = 20000;

}

/// <summary>
/// Observer for the gold dictionary.
/// </summary>
public class AchievementCash : Observer
{
    protected Dictionary<string, Item> _aList;

    public AchievementCash(Dictionary<string, Item> aList) : base(aList)
    {
        this._aList = aList;
    }

    public override void onNotify(string evento)
    {
        // The empty catch absorbs the KeyNotFoundException raised for names outside this
        // dictionary, and any other exception in the block, without logging.
        try
        {
            // Both guards must be clear. status blocks a repeat in this run, and the PlayerPrefs
            // value blocks a repeat after a restart, when status is false again. GetInt yields 0
            // for a missing key, so a name never unlocked passes. Example: the first
            // "achievement_10000_of_gold" sets status true and stores 1. A second call in the same
            // run stops at status, and one in the next run stops at the stored 1.
            if (_aList[evento].status == false && PlayerPrefs.GetInt(_aList[evento].name) == 0)
            {
                _aList[evento].status = true;
                PlayerPrefs.SetInt(_aList[evento].name, 1);
                // The Item is pushed only after being persisted, so an exception from Push still
                // leaves it recorded as unlocked.
                AchivmentGUIManager.achivment.Push(_aList[evento]);
            }
        }catch{}
    }
}
/// <summary>
/// Observer for the level and perfect-level dictionary; the unlock rule and silent catch match
/// AchievementCash.
/// </summary>
public class AchievementLevel : Observer
{
    protected Dictionary<string, Item> _aList;
    List<Item> lista = new List<Item>();

     public AchievementLevel(Dictionary<string, Item> aList) : base(aList)
    {
        this._aList = aList;
	}

     public override void onNotify(string evento)
     {
         try
         {
             if (_aList[evento].status == false && PlayerPrefs.GetInt(_aList[evento].name) == 0)
             {
                 _aList[evento].status = true;
                 PlayerPrefs.SetInt(_aList[evento].name, 1);
                 AchivmentGUIManager.achivment.Push(_aList[evento]);
             }
         }
         catch { }
     }  
}


/// <summary>
/// Observer for the medicine dictionary; same unlock rule and silent catch as AchievementCash.
/// </summary>
public class EventGameList : Observer
{
    protected Dictionary<string, Item> _aList;

    public EventGameList(Dictionary<string, Item> aList)
        : base(aList)
    {
        this._aList = aList;
    }
  
    public override void onNotify(string evento)
    {
        try
        {
            if (_aList[evento].status == false && PlayerPrefs.GetInt(_aList[evento].name) == 0)
            {
                _aList[evento].status = true;
                PlayerPrefs.SetInt(_aList[evento].name, 1);
                AchivmentGUIManager.achivment.Push(_aList[evento]);
            }
        }
        catch { }
    }

}
/// <summary>
/// Holder for one entry: code is the XML text, name is the key, status is the in-run unlock flag.
/// </summary>
public class Item
    {
        private string _name;
        private string _code;
        private bool _status;

        /// <summary>
        /// Parameter order is code then name; status always starts false.
        /// </summary>
        public Item(string _c, string _n)
        {
            this._status = false;
            this._name = _n;
            this._code = _c;
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        public bool status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
    }
/// <summary>
/// Base for the three observers. The constructor ignores its dictionary, so each subclass keeps its
/// own reference, and the default onNotify does nothing.
/// </summary>
public class Observer
{
    protected Observer(Dictionary<string, Item> list)
    {

    }

    public virtual void onNotify(string evento)
    {}
}

/// <summary>
/// Creates a single instance lazily on the first read of Instance, with no locking.
/// </summary>
public class SingletonAchivment
{
    static SingletonAchivment instance;
    SingletonAchivment() { }

    public static SingletonAchivment Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SingletonAchivment();
            }
            return instance;
        }
    }
}

public class AchivmentSubject : Subject 
{
    public AchivmentSubject()
    {
        
    }
}

/// <summary>
/// Keeps observers in a list and calls them in insertion order.
/// </summary>
public class Subject
{
    private List<Observer> _observers = new List<Observer>();

    public Subject()
    {

    }

    /// <summary>
    /// List.Add accepts the same observer twice, and that observer would then be notified twice per
    /// event.
    /// </summary>
    public void addObserver(Observer observer)
    {
        _observers.Add(observer);
    }

    /// <summary>
    /// Removes only the first occurrence; removing an observer that is not present does nothing.
    /// </summary>
    public void removeObserver(Observer observer)
    {
        _observers.Remove(observer);
    }

    public void onNotify(string evento)
    {
        // Count is read again on each pass, so an observer added during notification is also
        // called for the current event.
        for (int i = 0; i < _observers.Count; i++)
        {
            _observers[i].onNotify(evento);
        }
    }
}
