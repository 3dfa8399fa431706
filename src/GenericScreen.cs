/*
 * Base screen with a shared OK dialog: ShowOKDialog fills its texts and shows it, and
 * OKButtonClicked vibrates and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GenericScreen : MonoBehaviour
{
	public Transform okDialog;
	public Text title;
	public Text message;

	public void ShowOKDialog(string titleValue, string messageValue)
	{
		title.text = titleValue;
		message.text =  messageValue;
		okDialog.gameObject.SetActive(true);
	}

	public void OKButtonClicked()
	{
		VibrateManager.Vibrate();
		okDialog.gameObject.SetActive(false);
	}
}
