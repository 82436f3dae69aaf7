/*
 * End-screen star display. It hides itself when stars are off and fills the first Progress images.
 * It then saves the count clamped to the number of images, so a count of 5 with three images saves
 * 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stars : MonoBehaviour
{
    public Image[] stars;
    public Sprite empty;
    public Sprite fill;

    void Start()
    {
        if (!LevelsInfo.UseStars)
        {
            gameObject.SetActive(false);
            return;
        }

        int currentStars = GameMenu.Instance.Progress;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].sprite = i < currentStars ? fill : empty;
        }
        LevelsInfo.SetProgress(LevelsInfo.GetCurrentLevel(), Mathf.Clamp(currentStars, 0, stars.Length));
    }
}
