using UnityEngine;
using UnityEngine.SceneManagement;

/*
 * Contains all functions to create levels list and manage them
 */

public class LevelsInfo : MonoBehaviour
{
    public bool hasLevels; // Are there levels?
    public bool onlyOneLvlsScene;

    public static bool HasLevels;
    public int levelsCount;
    public static int LevelsCount;
    public bool customLevelsGrid;
    public bool useStars;
    public static bool UseStars;
    public Level buttonPrefab;
    public GameObject container;

    static bool OnlyOneLvlsScene = false;

    void Start()
    {
        LevelsCount = levelsCount;
        HasLevels = hasLevels;

        // Fixing levels count to match the build index in the File->Build Settings
        if (!onlyOneLvlsScene && LevelsCount > SceneManager.sceneCountInBuildSettings - 1)
        {
            Debug.LogError("ERROR: 'LevelsCount > Application.levelCount - 1'");
            LevelsCount = levelsCount = SceneManager.sceneCountInBuildSettings - 1;
        }

        // Copied into statics so that other scenes can read them after this object is gone.
        OnlyOneLvlsScene = onlyOneLvlsScene;
        UseStars = useStars;

        // Creative setup
        if (!customLevelsGrid) SetupGrid();
    }

    void SetupGrid()
    {
        // Set on the prefab before cloning, so every clone copies it.
        buttonPrefab.useStars = useStars;

        // Level IDs start at 1, matching the scene names and the PlayerPrefs keys.
        for (int i = 1; i <= levelsCount; i++)
        {
            Level button = Instantiate(buttonPrefab);
            button.transform.SetParent(container.transform, false); // Parenting
            button.transform.localScale = Vector3.one;
            button.name = "level" + i;
            button.levelID = i;
        }
    }

    // Method to get status of level
    public static bool GetStatus(int levelID)
    {
        // Stored as the strings "true"/"false"; a missing key means locked.
        return PlayerPrefs.GetString("levelStatus" + levelID, "false") == "true"; // возвращает true если уровень доступен
    }

    // Method to get how many stars player have at level
    public static int GetProgress(int levelID)
    {
        return PlayerPrefs.GetInt("levelProgress" + levelID, 0);
    }

    // Method for saving level status in PlayerPrefs
    public static void SetStatus(int levelID, bool unlocked)
    {
        PlayerPrefs.SetString("levelStatus" + levelID, unlocked ? "true" : "false"); // Список уровней ключи = levelStatus1, levelStatus2, levelStatus3  и данные true или false
        PlayerPrefs.Save();
    }

    // Method for save how many stars player have at level
    public static void SetProgress(int levelID, int progress)
    {
        PlayerPrefs.SetInt("levelProgress" + levelID, progress);
        PlayerPrefs.Save();
    }

    // Get info about current level
    public static int GetCurrentLevel()
    {
        // In single-scene mode the number comes from the last LoadLevel call.
        if (OnlyOneLvlsScene) return currentLevel;
        int lvlNum;
        // Reads the digits after "Level": "Level12" gives 12. If they cannot be parsed, the result
        // is 0.
        int.TryParse(SceneManager.GetActiveScene().name.Substring(5), out lvlNum);
        return lvlNum;
    }

    // Method for loading a level
    public static void LoadLevel(int level_index)
    {
        // Recorded before loading so that GetCurrentLevel works in single-scene mode.
        currentLevel = level_index;

        // Index 0 is the menu, loaded by build index rather than by name.
        if (level_index == 0)
        {
            SceneManager.LoadScene(0);
            return;
        }
        if (OnlyOneLvlsScene)
            SceneManager.LoadScene("Level1");
        else
            SceneManager.LoadScene("Level" + level_index);
    }

    private static int currentLevel;
}
