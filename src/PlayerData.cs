/*
 * Keeps the player's progress in static fields, plus per-car and per-level tables on one instance
 * that survives scene loads, and stores it in PlayerPrefs and a binary file. Awake builds the
 * default tables with Initialize, then the first instance calls LoadData. LoadData either writes
 * defaults or replaces the statics and carUpgrade from the file. SaveData writes the gold key and
 * then a full GameData snapshot, so the key's presence marks that a save exists. Other scripts
 * read and change the statics directly and call instance.SaveData to persist them.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System;

public class PlayerData : MonoBehaviour
{
    #region public zone
    // Информация по автопарку //
    public CarSetings[] carSetings;
    public LvLSetings[] lvlSetings;
    /// <summary>
    /// Entry i holds the ownership of the car described by carSetings[i]; Initialize builds 12 of
    /// each, and a loaded save replaces this array wholesale.
    /// </summary>
    public CarUpgrade[] carUpgrade;
    public int[] upStatsValue;

    public static int curentCar;

    public static int missionLevel;

    public static int highestLevel;

    public static PlayerData instance;

    public static int menuSteeringChoose;

    public static int steeringType;

    /// <summary>
    /// Setting Gold raises GoldChanged before logging. LoadDefault and LoadBinaryFile write the
    /// gold field directly, so loading never raises the event.
    /// </summary>
    public static int Gold
    {
        get { return gold; }
        set
        {
            gold = value;
            if (GoldChanged != null)
                GoldChanged();

            Debug.Log("GOLD: " + value);
        }
    }

    public static Action GoldChanged;
    #endregion

    /// <summary>
    /// The new type is saved at once through the singleton, so Awake must already have set
    /// instance.
    /// </summary>
    public void SetSteeringType(int type)
    {
        steeringType = type;
        instance.SaveData();
    } //Change controll in garage
    #region save load zone
    /// <summary>
    /// Initialize runs before the singleton check, so every copy builds the tables. The surviving
    /// instance loads afterwards, so a saved carUpgrade replaces the default one. Any later copy,
    /// such as one brought in by a new scene, is destroyed and the first copy's data is kept.
    /// </summary>
    void Awake()
    {
        Initialize();

        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            LoadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private static int gold;
    /// <summary>
    /// It starts with a slash because it is appended directly to persistentDataPath.
    /// </summary>
    private string savePath = "/playerDatav0_2.dat";

    /// <summary>
    /// The GoldCurrent key only marks that an earlier save exists; the gold amount itself is then
    /// read from the file, not from the key.
    /// </summary>
    public void LoadData()
    {
        Debug.Log("Load data");
        if (!PlayerPrefs.HasKey("GoldCurrent"))
        {
            LoadDefault();
            return;
        }

        LoadBinaryFile();
    }

    void LoadDefault()
    {
        Debug.Log("loadDefault");
        // A first start gives 500 gold, or 50500 in debug builds; missionLevel and steeringType
        // are left as they are.
        gold = 500;
        if (Debug.isDebugBuild)
        {
            gold += 50000;
        }
        menuSteeringChoose = 1;
        highestLevel = 1;
        curentCar = 0;
        Initialize();
        // Saving here writes the GoldCurrent key, so the next LoadData takes the file path instead
        // of coming back here.
        SaveData();
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("GoldCurrent", gold);

        PlayerPrefs.Save();

        SaveToBinaryFile();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }
    /// <summary>
    /// Only PlayerPrefs and the in-memory tables are reset and the file stays on disk. Without the
    /// key, though, the next LoadData takes the default path, and its SaveData overwrites the file.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        Initialize();
    }

    void SaveToBinaryFile()
    {
        // File.Create replaces any earlier file, so each save holds only the current snapshot.
        using (FileStream stream = File.Create(Application.persistentDataPath + savePath))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            Debug.Log("<b>File saved at: </b>" + Application.persistentDataPath + savePath);

            GameData gameData = new GameData()
            {
                missionLevel = missionLevel,
                highestLevel = highestLevel,
                steeringType = steeringType,
                menuSteeringChoose = menuSteeringChoose,
                curentCar = curentCar,
                gold = gold,
                carUpgrade = carUpgrade
            };
            binaryFormatter.Serialize(stream, gameData);
        }
    }
    void LoadBinaryFile()
    {
        if (File.Exists(Application.persistentDataPath + savePath))
        {
            using (FileStream stream = File.Open(Application.persistentDataPath + savePath, FileMode.Open))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // With this binder, Deserialize throws SerializationException for any type outside
                // the allowed set. Nothing here catches it, so it passes up to LoadData's caller.
                binaryFormatter.Binder = new SaveDataBinder();
                GameData gameData = (GameData)binaryFormatter.Deserialize(stream);
                missionLevel = gameData.missionLevel;
                highestLevel = gameData.highestLevel;
                steeringType = gameData.steeringType;
                menuSteeringChoose = gameData.menuSteeringChoose;
                curentCar = gameData.curentCar;
                gold = gameData.gold;
                carUpgrade = gameData.carUpgrade;
            }
        }
        else
        {
            // Without a file, the statics keep their current values and only the tables are reset
            // before a fresh file is written.
            Initialize();
            SaveToBinaryFile();
        }
    }

    // Only lets the save file create the game's own data types, primitives and generic collections of them.
    class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Type.GetType returns null for a name it cannot resolve, and that case is rejected the
        /// same way as a disallowed type.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Unexpected type in save file: " + typeName);
            return type;
        }

        /// <summary>
        /// Arrays are judged by their element type, and generics by their namespace and every type
        /// argument, recursively. For example, List&lt;int&gt; passes, while a generic type from
        /// another namespace fails even when its arguments are allowed.
        /// </summary>
        static bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType)
            {
                if (type.Namespace != "System.Collections.Generic")
                    return false;
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                        return false;
                }
                return true;
            }
            // The assembly test admits GameData itself and every other type declared beside it.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type.Assembly == typeof(GameData).Assembly;
        }
    }

    void Initialize()
    {
        upStatsValue = new int[] { 50, 50, 50, 50 };

        // Only index 0 is owned from the start, and each entry gets its own fresh four-slot array.
        carUpgrade = new CarUpgrade[]
        {
            new CarUpgrade(true, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4]),
            new CarUpgrade(false, new int[4])
        };

        // Prices in the second argument rise from 0 for the first car to 8000 for the last.
        carSetings = new CarSetings[]
       {

            new CarSetings("car1", 0,300,350,400,370),
            new CarSetings("car1", 1500, 300,350, 400, 370),
            new CarSetings("car1", 1700, 320,350, 400, 410),
            new CarSetings("car1", 2200, 360, 380, 420, 410),
            new CarSetings("car1", 3000, 380, 380, 420, 410),
            new CarSetings("car1", 3800, 410, 410, 420, 440),
            new CarSetings("car1", 4500, 430, 420, 440, 440),
            new CarSetings("car1", 5300, 450, 420, 440, 440),
            new CarSetings("car1",6000, 460, 440, 440, 440),
            new CarSetings("car1",6500, 460, 440, 460, 470),
            new CarSetings("car1",7300, 480, 500, 460, 470),
            new CarSetings("car1",8000, 500, 500, 460, 470),
       };

        // Holds 40 entries of three numbers each, in a fixed order.
        lvlSetings = new LvLSetings[]
        {
            new LvLSetings(3, 100, 0),
            new LvLSetings(3, 100, 0),
            new LvLSetings(3, 100, 1),
            new LvLSetings(3, 100, 1),
            new LvLSetings(4, 100, 1),
            new LvLSetings(4, 150, 1),
            new LvLSetings(4, 150, 1),
            new LvLSetings(4, 150, 1),
            new LvLSetings(4, 150, 2),
            new LvLSetings(4, 150, 2),
            new LvLSetings(5, 200, 3),
            new LvLSetings(5, 200, 3),
            new LvLSetings(5, 200, 4),
            new LvLSetings(5, 200, 4),
            new LvLSetings(5, 200, 5),
            new LvLSetings(5, 250, 5),
            new LvLSetings(5, 250, 5),
            new LvLSetings(5, 250, 6),
            new LvLSetings(5, 250, 6),
            new LvLSetings(5, 250, 6),
            new LvLSetings(6, 300, 6),
            new LvLSetings(6, 300, 7),
            new LvLSetings(6, 300, 7),
            new LvLSetings(6, 300, 7),
            new LvLSetings(6, 300, 7),
            new LvLSetings(7, 330, 8),
            new LvLSetings(7, 330, 8),
            new LvLSetings(7, 330, 8),
            new LvLSetings(7, 330, 8),
            new LvLSetings(7, 330, 8),
            new LvLSetings(7, 360, 9),
            new LvLSetings(7, 360, 9),
            new LvLSetings(7, 360, 9),
            new LvLSetings(7, 360, 9),
            new LvLSetings(7, 360, 9),
            new LvLSetings(7, 400, 9),
            new LvLSetings(7, 400, 10),
            new LvLSetings(7, 400, 10),
            new LvLSetings(7, 400, 10),
            new LvLSetings(7, 400, 10)
        };
    }
    #endregion
}
