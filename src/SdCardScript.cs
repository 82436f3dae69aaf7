using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SdCardScript : MonoBehaviour
{
    public int LoopIndex;

    private bool _isSet;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    /// <summary>
    /// Opens the SD-card panel, or, once a song is set, puts back the built-in clip.
    /// </summary>
    private void OnClick()
    {
        if (_isSet)
        {
            SoundManagerScript.Instance.ResetMainLoopAudio(LoopIndex);
            Set(false);
        }
        else
        {
            SoundManagerScript.Instance.OnSdCardClick(LoopIndex);
        }
    }

    public void Set(bool isSet)
    {
        _isSet = isSet;
        GetComponent<Image>().sprite = SoundManagerScript.Instance.LoopButtonSprites[isSet ? 1 : 0];
    }
}
