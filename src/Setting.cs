/*
 * Runs a settings screen drawn with immediate-mode GUI as stacked horizontal rows whose height
 * scales with the screen. Start loads the sound flag from PlayerPrefs and the draw mode from
 * Solitaire.mode, then sizes the layout for portrait. Each Update picks portrait or landscape
 * sizing and sets the checkbox images from the two flags. OnGUI draws the rows, flips a flag when
 * its checkbox is pressed, and pushes both flags to MainMenu.isSound, Solitaire.mode and
 * PlayerPrefs on every call. Escape or OK hides this object and reactivates the main or game
 * screen according to Solitaire.comingFrom.
 */
using UnityEngine;
using System.Collections;
 

public class Setting:MonoBehaviour
{ 
    public Texture background,blackImage,greyImage,greyDarkImage,checkMark;
	public GUISkin buttonSkin,toggleSkin,OkButtonSkin;
    public GUIStyle style;
	public bool soundOption=true;
	public bool modeOptions;
	/// <summary>
	/// Row height. Row k is drawn at k * yValue, so every vertical position in OnGUI follows from
	/// it. Both layout methods overwrite this initial value.
	/// </summary>
	private int yValue=50;
	private int labelOffsetY=30;
	private int toggelOffsetX,toggelOffsetY;
	private int labeOffSetBUttonY;
	private int labeOffSetBUttonX;
	public GameObject popUp,mainScreen,gameScreen;

	GUIContent content = new GUIContent ();
	GUIContent soundContent = new GUIContent ();
	public GUISkin skin,headingSkin;
	/// <summary>
	/// Starts at -1, which matches neither 0 (portrait) nor 1 (landscape), so the first layout call
	/// always runs its body.
	/// </summary>
	private int currentOrientation = -1;
	Rect checkBoxRect;
	public Texture2D textureON;
	public Texture2D textureOFF;

	void Start()
	{
		// A missing key reads as 0, so sound starts off until a value has been saved.
		int isSound = PlayerPrefs.GetInt ("IsSound");
		if (isSound == 1) {
			soundOption = true;
		} else {
			soundOption = false;
		}
		// Only draw1 clears the Draw Three checkbox; any other mode value sets it.
		if (Solitaire.mode == (int)modeType.draw1) {
			modeOptions = false;
		} else {
			modeOptions = true;
		}
		PortraitPos ();
	}

	void Awake()
	{
	}

	void PortraitPos()
	{
		// Update calls this every frame, and this guard makes it recompute sizes only when the
		// orientation changes.
		if (currentOrientation == 0)
			return;
		currentOrientation = 0;
		style.fontStyle=FontStyle.Normal;
		// Integer math truncates. With a width of 720, yValue = 43200/320 = 135, labelOffsetY =
		// 67, toggelOffsetX = 90, toggelOffsetY = 33 and the font size is 28.
		style.fontSize = 28 * Screen.width / 720;
		yValue = 60 * Screen.width / 320;
		labelOffsetY = 30 * Screen.width / 320;
		toggelOffsetX = 40 * Screen.width / 320;
		toggelOffsetY = 15 * Screen.width / 320;
		labeOffSetBUttonY = 12 * Screen.width / 320;
		labeOffSetBUttonX = 10 * Screen.width / 320;
		skin.button.fontSize = (int)(28 * Screen.width / 720.0f);
		OkButtonSkin.button.fontSize = buttonSkin.customStyles [2].fontSize = buttonSkin.customStyles [1].fontSize = buttonSkin.customStyles [0].fontSize = buttonSkin.button.fontSize = (int)(28 * Screen.width / 720.0f);
		// This runs after the line above. So buttonSkin.button, customStyles 0 and 2, and
		// OkButtonSkin end at the 30-based size, and only customStyles[1] keeps the 28-based size.
		headingSkin.button.fontSize = buttonSkin.customStyles [2].fontSize = buttonSkin.customStyles [0].fontSize = buttonSkin.button.fontSize = OkButtonSkin.button.fontSize = (int)(30 * Screen.width / 720.0f);
	}

	void LandScapePos()
	{
		if (currentOrientation == 1)
			return;
		currentOrientation = 1;
		style.fontStyle=FontStyle.Normal;
		// Landscape scales from the height instead. With a height of 720, yValue = 28800/320 = 90.
		style.fontSize = 28 * Screen.height / 720;
		yValue = 40 * Screen.height / 320;
		labelOffsetY = 25 * Screen.height / 320;
		toggelOffsetX = 40 * Screen.height / 320;
		toggelOffsetY = 15 * Screen.height / 320;
		labeOffSetBUttonY = 6 * Screen.height / 320;
		labeOffSetBUttonX = 10 * Screen.width / 320;
		skin.button.fontSize = (int)(28 * Screen.height / 720.0f);
		OkButtonSkin.button.fontSize = buttonSkin.customStyles [2].fontSize = buttonSkin.customStyles [1].fontSize = buttonSkin.customStyles [0].fontSize = buttonSkin.button.fontSize = (int)(28 * Screen.height / 720.0f);
		headingSkin.button.fontSize = buttonSkin.customStyles [2].fontSize = buttonSkin.customStyles [0].fontSize = buttonSkin.button.fontSize = OkButtonSkin.button.fontSize = (int)(30 * Screen.height / 720.0f);
	}

    IEnumerator backPressed()
    {
        // Delays the screen switch until the current frame has finished rendering.
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
        // Any comingFrom value other than 0 or 1 leaves both screens inactive.
        if (Solitaire.comingFrom == 0)
        {
            mainScreen.SetActive(true);
        } else if (Solitaire.comingFrom == 1)
        {
            gameScreen.SetActive(true);
        }
    }

    void Update()
    {
        // GetKeyDown is true on the frame the key goes down only, so a held key goes back one step.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine(backPressed());
        }
        // A square screen counts as portrait.
        if (Screen.width > Screen.height)
        {
            LandScapePos();
        }
        else
        {
            PortraitPos();
        }
		// OnGUI draws these images, so a checkbox press made in OnGUI shows in the image only
		// after the next Update.
		if (modeOptions) 
		{
			content.image = textureON;
		}
		else {
			content.image = textureOFF;
		}
		if (soundOption) 
		{
			soundContent.image = textureON;
		}
		else {
			soundContent.image = textureOFF;
		}
	}

	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),greyImage);
		GUI.DrawTexture(new Rect(0,0,Screen.width,yValue),greyDarkImage);
		GUI.Label(new Rect(labeOffSetBUttonX,yValue/2,Screen.width,50),"Settings",buttonSkin.customStyles[2]);
		GUI.DrawTexture(new Rect(0,yValue,Screen.width,yValue),greyImage);
		// Each of the three option buttons stores which popup to show in Solitaire.popupType (1, 2
		// or 3), activates the popup and hides this screen.
		if(GUI.Button(new Rect(labeOffSetBUttonX,yValue+labeOffSetBUttonY,Screen.width,yValue),"Background",buttonSkin.button))
			 {
				Solitaire.popupType=1;
			popUp.SetActive (true);
			gameObject.SetActive (false);
			 }
		GUI.Label(new Rect(labeOffSetBUttonX,yValue+labelOffsetY,Screen.width,50),"Change the background",buttonSkin.customStyles[1]);
		GUI.DrawTexture(new Rect(0,(2)*yValue,Screen.width,yValue),greyImage);
		if(GUI.Button(new Rect(labeOffSetBUttonX,(2)*yValue+labeOffSetBUttonY,Screen.width,yValue),"Card Back",buttonSkin.button))
			 {
				Solitaire.popupType=2;
			popUp.SetActive (true);
			gameObject.SetActive (false);
			 }
		GUI.Label(new Rect(labeOffSetBUttonX,labelOffsetY+(2)*yValue,Screen.width,50),"Change the card back",buttonSkin.customStyles[1]);
		GUI.DrawTexture(new Rect(0,(3)*yValue,Screen.width,yValue),greyImage);
		if(GUI.Button(new Rect(labeOffSetBUttonX,(3)*yValue+labeOffSetBUttonY,Screen.width,yValue),"Orientation",buttonSkin.button))
			 {
				Solitaire.popupType=3;
			popUp.SetActive (true);
			gameObject.SetActive (false);
			 }
		GUI.Label(new Rect(labeOffSetBUttonX,labelOffsetY+(3)*yValue,Screen.width,50),"Choose the orientation you prefer",buttonSkin.customStyles[1]);
		GUI.DrawTexture(new Rect(0,(4)*yValue,Screen.width,yValue),greyImage);
		GUI.Label(new Rect(labeOffSetBUttonX,(4)*yValue+labeOffSetBUttonY,Screen.width,50),"Sounds",buttonSkin.button);		
		GUI.Label(new Rect(labeOffSetBUttonX,labelOffsetY+(4)*yValue,Screen.width,50),"Check/Uncheck to turn sounds on/off",buttonSkin.customStyles[1]);
			// A square of side yValue/2 near the right edge. With a portrait width of 720 it sits
			// at x 630, y 33 + 540 = 573, with side 67.
			checkBoxRect = new Rect (Screen.width - toggelOffsetX, toggelOffsetY + 4 * yValue, yValue/2, yValue/2);
		GUI.DrawTexture(checkBoxRect,soundContent.image);
		// An empty button over the drawn image takes the click and flips the flag.
		if(GUI.Button(checkBoxRect,string.Empty,toggleSkin.button))
			soundOption=!soundOption;
		// Runs on every OnGUI call, so MainMenu.isSound and the saved "IsSound" always mirror
		// soundOption.
		if (soundOption) {
			MainMenu.isSound = true;
		} else {
			MainMenu.isSound = false;
		}
		if (MainMenu.isSound) {
			PlayerPrefs.SetInt ("IsSound", 1);
		} else {
			PlayerPrefs.SetInt ("IsSound", 0);
		}
		GUI.DrawTexture(new Rect(0,(5)*yValue,Screen.width,yValue),greyDarkImage);
		GUI.Label(new Rect(labeOffSetBUttonX,(5)*yValue+labeOffSetBUttonY,Screen.width,50),"Solitaire",headingSkin.button);		
		GUI.DrawTexture(new Rect(0,(6)*yValue,Screen.width,yValue),greyImage);
		GUI.Label(new Rect(labeOffSetBUttonX,(6)*yValue+labeOffSetBUttonY,Screen.width,50),"Draw Three",buttonSkin.button);		
		GUI.Label(new Rect(labeOffSetBUttonX,(6)*yValue+labelOffsetY,Screen.width,50),"Check to draw three cards everytime",buttonSkin.customStyles[1]);	

			checkBoxRect = new Rect (Screen.width - toggelOffsetX, toggelOffsetY + 6 * yValue, yValue/2, yValue/2);
		GUI.DrawTexture(checkBoxRect,content.image);
		if(GUI.Button(checkBoxRect,string.Empty,toggleSkin.button))
			modeOptions=!modeOptions;
		// In the same way, this writes the mode to Solitaire.mode and PlayerPrefs on each call, so
		// the game sees a toggle at once.
		if (modeOptions) {
			Solitaire.mode = (int)modeType.draw3;
			PlayerPrefs.SetInt ("mode", (int)modeType.draw3);
		} else {
			Solitaire.mode = (int)modeType.draw1;
			PlayerPrefs.SetInt ("mode", (int)modeType.draw1);
		}
		GUI.DrawTexture(new Rect(0,(7)*yValue,Screen.width,yValue),greyImage);
		// The full-width final row at 7 * yValue. It uses the same return routing as backPressed
		// and also plays a button sound, but it switches screens immediately rather than at the
		// end of the frame.
		if(GUI.Button(new Rect(0,(7)*yValue,Screen.width,yValue),"OK",OkButtonSkin.button))
		{
			gameObject.SetActive (false);
            if (Solitaire.comingFrom == 0)
            {
                mainScreen.SetActive(true);
            }
			else if (Solitaire.comingFrom == 1)
			{
				gameScreen.SetActive(true);
			}
			SoundPlay.PlayButton ();
		}
	}
}
