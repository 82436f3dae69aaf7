/*
 * A star rating widget. Each of five star buttons stores a rating of 1 to 5 in the app profile and
 * redraws the stars, and the fifth also opens the app's store link.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateButton : MonoBehaviour
{
    public GameObject[] stars;
    public Text rateLabel;

    public Sprite fill;
    public Sprite empty;

    void Start()
    {
        Refresh();
        Init();
    }

    void Init()
    {
        // Init indexes stars 0 to 4, so the array needs at least five entries. Each listener
        // captures a fixed rating.
        stars[0].GetComponent<Button>().onClick.AddListener(() => { MApplication.instance.profile.rating = 1; Refresh(); });
        stars[1].GetComponent<Button>().onClick.AddListener(() => { MApplication.instance.profile.rating = 2; Refresh(); });
        stars[2].GetComponent<Button>().onClick.AddListener(() => { MApplication.instance.profile.rating = 3; Refresh(); });
        stars[3].GetComponent<Button>().onClick.AddListener(() => { MApplication.instance.profile.rating = 4; Refresh(); });
        stars[4].GetComponent<Button>().onClick.AddListener(() => { MApplication.instance.profile.rating = 5; Refresh();
                                                                    // The link is read from a text asset named AppURL
                                                                    // under Resources.
                                                                    var AppURL = Resources.Load("AppURL") as TextAsset;
                                                                    Application.OpenURL(AppURL.text);
                                                                });
    }
    void Refresh()
    {
        if (MApplication.instance.profile.rating > 0)
            for (int i = 0; i < stars.Length; i++)
            {
                // Rating 3 fills stars 0 to 2 and empties the rest. With rating 0 the sprites are
                // left as set in the scene.
                stars[i].GetComponent<Image>().sprite = i < MApplication.instance.profile.rating ? fill : empty;
            }
        if (MApplication.instance.profile.rating == 5)
            rateLabel.text = "Your Rating:";
    }
}
