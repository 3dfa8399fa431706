/*
 * Routes the in-game HUD buttons to the turret and camera components, which Start finds under the
 * object tagged Player, and owns the pause state. Pausing sets Time.timeScale to 0 and pauses
 * audio; playing restores both. Exit pauses the game and shows a yes/no dialog: yes resumes and
 * loads the main menu, and no hides the dialog and resumes. Sending the app to the background
 * pauses the game, and returning resumes it only if the player had not already paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHUDActions : MonoBehaviour
{
    public Button missileButton;			// Reference to the missile button
	public Button playButton;				// Reference to the play button
	public Button pauseButton;				// Reference to the pause button
	public Text pausedText;					// Reference to the Paused text
	public Transform yesNoDialog;			// Reference to the yesNoDialog
	
	private bool isPaused;					// whether the game is paused
	private bool pausedByApp;				// whether leaving the app paused the game
	private PlayerTurretActions playerTurretActions;
    private CameraSwitchManager cameraSwitchManager;

    #region Unity functions

	private void Start()
	{
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		// Start must run before any button handler, because every handler uses these cached
		// references.
		playerTurretActions = player.GetComponentInChildren<PlayerTurretActions> ();
		cameraSwitchManager = player.GetComponentInChildren<CameraSwitchManager> ();
	}

	public void PauseButtonPressed()
	{
		playButton.gameObject.SetActive (true);
		pauseButton.gameObject.SetActive (false);
		
		// pause the game
		isPaused = true;
		pausedText.gameObject.SetActive (true);
		
		// pause all the audio
        if (SoundManager.instance != null) {
		    SoundManager.instance.PauseAudio (true);
        }
		// With timeScale 0, Time.deltaTime is 0, so deltaTime-driven motion such as turret
		// rotation stops while Update still runs.
		Time.timeScale = 0;
	}

	public void PlayButtonPressed()
	{
		playButton.gameObject.SetActive (false);
		pauseButton.gameObject.SetActive (true);
		
		// unpause the game
		isPaused = false;
		pausedText.gameObject.SetActive (false);
		
		// play all the audio
        if (SoundManager.instance != null)
        {
            SoundManager.instance.PauseAudio(false);
        }
		Time.timeScale = 1;
	}

	public void ExitButtonPressed()
	{
		// pause the game first
		if (!isPaused)
		{
			// Skips pausing a game that is already paused; the dialog opens either way.
			PauseButtonPressed ();
		}
		
		yesNoDialog.gameObject.SetActive (true);
	}
	
	public void YesButtonClicked()
	{
		// Restores timeScale to 1 before leaving, since timeScale persists across scene loads.
		PlayButtonPressed ();
		LevelManager.Load ("MainMenu");
	}

	public void NoButtonClicked()
	{
		yesNoDialog.gameObject.SetActive (false);
		// Resumes even if the player had paused before pressing exit.
		PlayButtonPressed ();
	}
	
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// Remembers whether this background pause was ours. If the player had already paused,
			// pausedByApp is false and returning keeps the game paused.
			pausedByApp = !isPaused;
			PauseButtonPressed();
		}
		else if (pausedByApp)
		{
			PlayButtonPressed();
		}
	}
    #endregion

    #region Triggered by buttons

    public void MissileButtonPressed()
    {
        playerTurretActions.MissileButtonPressed();
        if (playerTurretActions.CanDisableMissileButton()) {
            // Once the turret reports no missiles left, the button is made non-interactable and
            // its normal colour set to red.
            missileButton.interactable = false;
            ColorBlock cb = missileButton.colors;
            cb.normalColor = new Color(1F, 0F, 0F);
            missileButton.colors = cb;
        }
    }
    public void ShellButtonPressed()
    {
        playerTurretActions.ShellButtonPressed();
    }
    public void BulletButtonPressed()
    {
        playerTurretActions.BulletButtonPressed();
    }
    public void LeftRotateButtonPressed()
    {
        playerTurretActions.LeftRotateButtonPressed();
    }
    public void RightRotateButtonPressed()
    {
        playerTurretActions.RightRotateButtonPressed();
    }
    public void LeftRotateButtonReleased()
    {
        playerTurretActions.LeftRotateButtonReleased();
    }
    public void RightRotateButtonReleased()
    {
        playerTurretActions.RightRotateButtonReleased();
    }
    public void CameraButtonPressed()
    {
        cameraSwitchManager.SwitchCamera();
    }
    #endregion
}
