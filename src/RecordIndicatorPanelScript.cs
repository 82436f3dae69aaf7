/*
 * Displays a file path on a panel that hides itself five seconds after every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordIndicatorPanelScript : MonoBehaviour
{
	public Text FilePathText;

	public void Initialize (string path)
	{
		FilePathText.text = path;
	}

	void OnEnable ()
	{
		// Invoke finds the method by its string name, so renaming DisableObject silently breaks
		// it.
		Invoke ("DisableObject", 5f);
	}

	void DisableObject ()
	{
		gameObject.SetActive (false);
	}
}
