/*
 * Shows a level briefing box that slides in from the left while the level is still frozen, then
 * waits for any key. Start picks the text and layout sizes by scene index, Update eases the box's
 * position, and OnGUI draws the box and, once it has arrived, the heading and text. Dismissing it
 * restores timeScale 1 and hands play to the GameManager on the same GameObject by clearing
 * infoStop and unblocking input.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour
{
	public GUISkin gamePlaySkin;
	public Texture2D levelInfoBox;
	
	private Color transparentColor;
	private Color normalColor;
	
	private string infoContent;
	
	/// <summary>
	/// Fractions of screen size: xPos offsets the box's left edge, boxSize is its height, and the
	/// two Y values place the heading and the text.
	/// </summary>
	private float xPos;
	private float boxSize;
	private float headingYPos;
	private float contentYPos;
	
	private bool showInfo;
	private bool xPosReached;
	// Use this for initialization
	void Start ()
	{
		transparentColor = new Color(1,1,1,0.5f);
		normalColor = new Color(1,1,1,1);
		
		// Defaults used for any scene index the switch does not list.
		xPos = 0.5f;
		boxSize = 0.2f;
		headingYPos = 0.355f;
		contentYPos = 0.4f;
		
		// Integer division by screen width: at 1920 pixels wide the heading style is 32 and the
		// body style is 25.
		gamePlaySkin.customStyles[7].fontSize = ((Screen.width * 1)/60);
		gamePlaySkin.customStyles[9].fontSize = ((Screen.width * 1)/75);
		
		
		xPosReached = false;
		showInfo = true;
		
		// Each case sets the briefing text and layout; every case uses the same text, and level 1
		// gets a taller box at 0.35 of screen height.
		switch (Application.loadedLevel)
		{
		case 1:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.35f;
			headingYPos = 0.357f;
			contentYPos = 0.41f;
			break;
		case 2:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.41f;
			break;
		case 3:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.4f;
			break;
		case 4:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.4f;
			break;
		case 5:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.4f;
			break;
		case 6:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.4f;
			break;
		case 7:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.4f;
			break;
		case 8:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.4f;
			break;
		case 9:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.4f;
			break;
		case 10:
			infoContent = " \nYour target time for this level is 90 seconds. \nThe amount of time you save will be added to the remaining steady aim time for the \nnext level. \nEliminate the terrorists but beware that the terrorists on the top have direct access to \nalarm. \nHeadshots would be a good idea.";
			boxSize = 0.25f;
			headingYPos = 0.351f;
			contentYPos = 0.4f;
			break;
		
		
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!xPosReached && showInfo)
		{
			// Frame-based easing toward -0.2 runs even at timeScale 0; from 0.5 it reaches 0 or
			// below after 12 frames (-0.2 + 0.7 * 0.9^12 ≈ -0.002), then stops.
			xPos = Mathf.Lerp(xPos,-0.2f,0.1f);
			if (xPos <= 0)
				xPosReached = true;
		}
	}
	
	void OnGUI()
	{
		GUI.skin = gamePlaySkin;
		GUI.depth = -1;
		GUI.color = transparentColor;
		
		if (showInfo)
			GUI.DrawTexture(new Rect(-Screen.width*xPos, Screen.height*0.35f, Screen.width*0.5f, Screen.height*boxSize), levelInfoBox);
		
		if (showInfo && xPosReached)
		{
			GUI.Label(new Rect(Screen.width*0.215f, Screen.height*headingYPos, Screen.width*0.1f, Screen.height*0.1f)
			          ,"LEVEL INFO",gamePlaySkin.customStyles[7]);
			GUI.Label(new Rect(Screen.width*0.01f, Screen.height*contentYPos, Screen.width*0.48f, Screen.height*0.2f)
			          ,infoContent,gamePlaySkin.customStyles[9]);
			// Input.anyKey is true while any key or mouse button is held. The text appears only
			// after the slide finishes, so earlier presses have no effect.
			if (Input.anyKey)
			{
				showInfo = false;
				// This is the first unfrozen moment of the level; GameManager's levelTime
				// effectively starts counting here because scaled time was frozen until now.
				Time.timeScale = 1;
				Time.fixedDeltaTime =  0.02F * Time.timeScale;
				// GameManager must be on this same GameObject, or GetComponent returns null and
				// this line throws. Setting infoStop false lets GameManager offer the pause
				// button.
				gameObject.GetComponent<GameManager>().infoStop = false;
				gameObject.GetComponent<GameManager>().UnblockInput();
			}
		}
	}
}
