/*
 * A level-select button that reads a level's saved unlock status and star count and shows the
 * matching sprite, label and stars. When clicked while unlocked, it starts the level through the
 * main menu.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * Class allows to create lock and unlock levels
 */
[RequireComponent(typeof(Button))]
public class Level : MonoBehaviour
{
    public int levelID; // Номер уровня
    public bool unlocked; //  Статус уровня
    public Sprite unlockImage; // Открытая кнопка
    public Sprite lockImage; // Закрытая кнопка
    public bool useStars;
    public Image[] stars;
    public Sprite empty;
    public Sprite fill;

    private Text levelLabel;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => OnClick());
        levelLabel = GetComponentInChildren<Text>();
        GetLevelInfo();
    }

    void GetLevelInfo()
    {
        // Level 1 is always open, and higher levels depend on their saved status.
        if (levelID > 1)
        {
            unlocked = LevelsInfo.GetStatus(levelID); // Статус уровня
        }
        else
        {
            unlocked = true;
        }

        levelLabel.text = levelID.ToString();
        levelLabel.enabled = unlocked;

        if (useStars && unlocked)
        {
            int progress = LevelsInfo.GetProgress(levelID);
            for (int i = 0; i < 3; i++)
            {
                // Example: progress 2 fills stars 0 and 1 and leaves star 2 empty. The loop
                // expects at least three images.
                stars[i].sprite = i < progress ? fill : empty;
            }
        }
        else
        {
            foreach (var star in stars) star.enabled = false;
        }

        GetComponent<Image>().sprite = unlocked ? unlockImage : lockImage; // Меняем картинку в зависимости от статуса
    }

    void OnClick()
    {
        if (unlocked)
        {
            MainMenu.Instance.LoadLevel(levelID);
        }
    }
}
