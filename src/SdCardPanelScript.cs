/*
 * Lists audio files as buttons on a panel; clicking one hands that file and the loop index given
 * to Initialize to SoundManagerScript.SetMainLoopAudio. Each Initialize destroys the previous
 * buttons first, so the list matches the latest call.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SdCardPanelScript : MonoBehaviour
{
    public static SdCardPanelScript Instance;
    public GameObject Panel;
    public GameObject NoSdCardMessage;
    public Button SongButtonPrefab;

    private List<GameObject> _songButtons = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the panel: the no-card message when empty, else a button per file that loads it into
    /// the loop with this index.
    /// </summary>
    public void Initialize(bool empty, List<string> files, int index)
    {
        Panel.SetActive(true);
        NoSdCardMessage.SetActive(empty);
        foreach (var songButton in _songButtons)
            Destroy(songButton);
        _songButtons.Clear();
        // An empty call still shows the panel and clears old buttons; files is then never read.
        if (empty) return;

        foreach (var file in files)
        {
            var button = Instantiate(SongButtonPrefab);
            button.transform.SetParent(Panel.transform, false);
            button.name = Path.GetFileName(file);
            button.GetComponentInChildren<Text>().text = button.name;
            // file is a fresh variable in each foreach pass, so every button keeps its own file.
            button.onClick.AddListener(() => SoundManagerScript.Instance.SetMainLoopAudio(file, index));
            _songButtons.Add(button.gameObject);
        }
    }

    public void OnCloseButtonClick()
    {
        Panel.SetActive(false);
    }
}
