/*
 * Exposes the most recently awoken panel manager through static Instance; Initialize shows its
 * panel.
 */
using UnityEngine;

public class EqualizerPanelManagerScript : MonoBehaviour
{
    public static EqualizerPanelManagerScript Instance;
    public GameObject Panel;

    void Awake()
    {
        Instance = this;
    }

    public void Initialize()
    {
        Panel.SetActive(true);
    }
}
