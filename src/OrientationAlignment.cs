/*
 * Every frame, even in edit mode, shows the horizontal panel in landscape and the vertical one in
 * portrait. A square screen hides both.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OrientationAlignment : MonoBehaviour
{
    public GameObject horizontalPanel;
    public GameObject verticalPanel;

    void Update()
    {
        horizontalPanel.SetActive(Screen.height < Screen.width);
        verticalPanel.SetActive(Screen.height > Screen.width);
    }
}
