using UnityEngine;

public class OpenURL : MonoBehaviour
{
    // Start URL
    public string URL = "https://www.facebook.com/sampledeveloper";

    // Method for open URL
    public void OnClick()
    {
        // Opens the address in the system's default handler.
        Application.OpenURL(URL);
    }

}
