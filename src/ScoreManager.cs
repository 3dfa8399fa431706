/*
 * Keeps the round's score in a static field that GameOverScreen also reads, resets it to zero when
 * this component wakes, and redraws it on the attached Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	public static int score;		// The player's score.

	private Text text;				// Reference to the Text component.
	
	void Awake ()
	{
		// Set up the reference.
		text = GetComponent<Text> ();
		
		// Reset the score.
		score = 0;
	}
    
	
	void Update ()
	{
		// Set the displayed text to be the word "Score" followed by the score value.
		text.text = "Score " + score;
	}
}
