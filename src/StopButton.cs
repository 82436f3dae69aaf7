/*
 * Stop control for one loop. On click it shows the play button, hides the pause button, and has
 * the sound manager pause and rewind the loop at LoopIndex and its vinyl.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class StopButton : MonoBehaviour
{

    public int LoopIndex;
    
    private Button _btn;
    
    public GameObject PlayBtn;
    public GameObject PauseBtn;
    
    private void Start()
    {
        _btn = GetComponent<Button>();
        _btn.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        PlayBtn.SetActive(true);
        PauseBtn.SetActive(false);
        SoundManagerScript.Instance.StopMainLoop(LoopIndex);
    }
}
