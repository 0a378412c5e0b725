/*
 * Draws a full-screen popup with Unity's immediate-mode GUI, and picks its content from the shared
 * Solitaire.popupType value: background theme choice (1), card style choice (2), screen
 * orientation (3), an in-game menu (4) and a statistics page (5). Each frame, Update turns the
 * selection flags into checked or unchecked images and re-runs the layout method that fits the
 * current screen shape. OnGUI then reads those images and sizes, and writes the choices back to
 * Solitaire static fields and PlayerPrefs. The popup closes by deactivating its own GameObject.
 * For types 1 to 3 it also re-activates the settings screen. Escape goes back one step through a
 * coroutine that waits for the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUp : MonoBehaviour {

	/// <summary>
	/// Height of one row in pixels. PortraitPos and LandScapePos set it, and popup types 1 and 2
	/// overwrite it with Screen.height/6. Type 3 then uses whichever value was stored last.
	/// </summary>
	int yValue=50;
	public Texture blackImage;
	public Texture greyImage;
	public Texture darkGreyImage;
	public Texture blackTransparent;
	public GUISkin buttonSkin;
	public GUISkin OkButtonskin;
	public GUISkin toggleSkin;
	public GUIStyle style;

	string[] str;

	/// <summary>
	/// bk1 to bk5 are the five background-theme checkboxes. OnGUI keeps at most one of them true
	/// through setMebkOnly.
	/// </summary>
	private bool bk2=false;
	private bool bk3=false;
	private bool bk4=false;
	private bool bk5=false;

	/// <summary>
	/// ct1 to ct5 are the five card-style checkboxes. setMectOnly keeps them exclusive in the same
	/// way as the bk flags.
	/// </summary>
	private bool ct2=false;
	private bool ct3=false;
	private bool ct4=false;
	private bool ct5=false;

	/// <summary>
	/// Orientation checkboxes. Start loads them from PlayerPrefs, and OnGUI type 3 keeps exactly
	/// one of the three true whenever it sets one.
	/// </summary>
	private bool portrait=false;
	private bool landscape=false;

	bool bk1=true;
	bool ct1=true;
	bool auto=true;

	int labelOffsetY=30;

	public GameObject settingScreen;
	public GameObject gameScreen;

	/// <summary>
	/// OnGUI reads indexes 0 to 4 of backgroundTheme, backgroundLandScape and cardtype, so each
	/// array needs at least five textures.
	/// </summary>
	public Texture[] backgroundTheme;
	public Texture[] backgroundLandScape;
	public Texture[] cardtype;
	/// <summary>
	/// Only the image of each content object is used: Update sets it to textureON or textureOFF,
	/// and OnGUI draws it as the checkbox face.
	/// </summary>
	GUIContent backgroundContent5 = new GUIContent();
	GUIContent backgroundContent1 = new GUIContent();
	GUIContent backgroundContent2 = new GUIContent();
	GUIContent backgroundContent3 = new GUIContent();
	GUIContent backgroundContent4 = new GUIContent();
	GUIContent cardTypeContent5 = new GUIContent();
	GUIContent cardTypeContent1 = new GUIContent();
	GUIContent cardTypeContent2 = new GUIContent();
	GUIContent cardTypeContent3 = new GUIContent();
	GUIContent cardTypeContent4 = new GUIContent();

	GUIContent portraitContent = new GUIContent();
	GUIContent landScapeContent = new GUIContent();
	GUIContent autoContent = new GUIContent();

	public GUISkin skin;

	/// <summary>
	/// These sizes are recomputed only when the orientation changes. Portrait scales them from
	/// Screen.width and landscape from Screen.height, in both cases against a 320-pixel reference.
	/// </summary>
	private int labeOffSetX;
	private int toggelOffsetX;
	private int toggelOffsetY;
	private int imageOffSetX;
	private int imageOffSetY;
	private int imageOffSetCardY;
	private int labeOffSetBUttonY;
	private int labeOffSetBUttonX;
	private int bgWidth;
	private int bgHeight;
	private int cardWidth;
	private int cardHeight;
	public GUISkin buttonskinTrans;
	public GUISkin alignskin;
	public GUISkin greyskin;

	/// <summary>
	/// -1 means no layout has run yet, so the first PortraitPos or LandScapePos call never returns
	/// early. After that, 0 means portrait and 1 means landscape.
	/// </summary>
	int currentOrientation = -1;

	/// <summary>
	/// Square box for the in-game menu, centred on the screen, with a side of 60% of the shorter
	/// screen dimension.
	/// </summary>
	Rect scoreBox;
	/// <summary>
	/// Reused for every checkbox row. The same rectangle is given to both DrawTexture and the
	/// invisible Button so the image and the click area match.
	/// </summary>
	Rect checkBoxRect;

	public Texture2D textureON;
	public Texture2D textureOFF;

	/// <summary>
	/// Averages shown on the statistics page, recomputed on every OnGUI call. The two int fields
	/// use integer division, so a fraction is dropped: 250 moves over 3 wins shows 83.
	/// </summary>
	int DOaVM;
	int DTaVM;

	float DOaVT;
	float DTaVT;
	// Use this for initialization
	void Start () 
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run lands on auto. Any value
		// other than 0, 1 or 2 keeps the field defaults, which are also auto.
		int orientation = PlayerPrefs.GetInt("orientation");
		if(orientation == 0) //for Auto
		{
			auto = true;
			portrait = false;
			landscape = false;
		}
		else if(orientation == 1) //for Portrait
		{
			auto = false;
			portrait = true;
			landscape = false;
		}
		else if(orientation == 2) //for LandScape
		{
			auto = false;
			portrait = false;
			landscape = true;
		}

		// Only the flags and layout are set here; Screen.orientation is applied only when the
		// orientation popup is drawn. PortraitPos always runs here because currentOrientation
		// starts at -1, and Update switches to landscape on its first frame if the screen is wider
		// than tall.
		PortraitPos();
	}

	string GetFormattedTime(float timer)
	{
		// Truncates to whole seconds and formats minutes without padding and seconds with two
		// digits: 125.7 gives "2:05", 3725 gives "62:05".
		int intTimer = (int)timer;
		return string.Format("{0}:{1:00}", intTimer/60, intTimer%60);
	}

	void PortraitPos()
	{
		// The early return keeps per-frame calls from Update cheap and stops them from resetting
		// font sizes that OnGUI does not change back.
		if(currentOrientation == 0)
			return;
		currentOrientation = 0; //portrait
		// Integer arithmetic, multiplied before dividing to keep precision: on a 720-pixel-wide
		// screen, 50*720/320 is 112 (112.5 truncated).
		yValue=50 * Screen.width/320;

		style.fontStyle = FontStyle.Normal;

		style.fontSize = 28 * Screen.width/720;

		skin.button.fontSize = (int)(28 * Screen.width/720.0f);

		labelOffsetY = 30 * Screen.width/320;

		toggelOffsetX = 40 * Screen.width/320;
		toggelOffsetY = 15 * Screen.width/320;

		imageOffSetX = 10 * Screen.width/320;
		imageOffSetY = 50 * Screen.width/320;

		imageOffSetCardY = imageOffSetY;

		labeOffSetX = 15 * Screen.width/320;

		labeOffSetBUttonY = 12 * Screen.width/320;
		labeOffSetBUttonX = 10 * Screen.width/320;

		bgWidth = 40 * Screen.width/320;
		bgHeight = 50 * Screen.width/320;

		cardWidth = 40 * Screen.width/320;
		cardHeight = 50 * Screen.width/320;

		// Portrait uses the width as the square's side base. For 720x1280 the side is 432 and the
		// box starts at (144, 424).
		float screenSize = currentOrientation == 0 ? Screen.width : Screen.height;
		scoreBox = new Rect (Screen.width * 0.5f - screenSize*0.3f, Screen.height * 0.5f - screenSize*0.3f, screenSize * 0.6f, screenSize * 0.6f);

		// The divisor picks 720 in portrait and 1280 in landscape, so on a 720x1280 portrait
		// screen or a 1280x720 landscape screen the button font comes out at 28.
		skin.button.fontSize = (int)(28 * Screen.width/(currentOrientation == 0 ? 720.0f : 1280.0f));
		// A chained assignment that gives three alignskin styles and two greyskin styles the same
		// size. The statistics page and the in-game menu share these styles.
		alignskin.customStyles[2].fontSize = alignskin.customStyles[1].fontSize = alignskin.customStyles[0].fontSize
			= greyskin.button.fontSize = greyskin.customStyles[0].fontSize = (int)(28 * Screen.width/(currentOrientation == 0 ? 720.0f : 1280.0f));
		greyskin.customStyles[0].fontSize = (int)(28 * Screen.width/(currentOrientation == 0 ? 720.0f : 1280.0f));
	}

	void LandScapePos()
	{
		if(currentOrientation == 1)
			return;
		currentOrientation = 1; //landscape
		// Landscape scales from the screen height. On a 1280x720 screen the row height is
		// 40*720/320 = 90.
		yValue=40 * Screen.height/320;
		
		style.fontStyle = FontStyle.Normal;
		
		style.fontSize = 28 * Screen.height/720;
		
		skin.button.fontSize = (int)(28 * Screen.height/720.0f);
		
		labelOffsetY = 30 * Screen.height/320;
		
		toggelOffsetX = 40 * Screen.height/320;
		toggelOffsetY = 15 * Screen.height/320;
		
		imageOffSetX = 10 * Screen.height/320;
		imageOffSetY = 10 * Screen.height/320;
		
		// In landscape the card images sit lower (80 units) than the background images (10 units).
		// In portrait, both use imageOffSetY.
		imageOffSetCardY = 80 * Screen.height/320;
		
		labeOffSetX = 15 * Screen.height/320;
		
		labeOffSetBUttonY = 12 * Screen.height/320;
		labeOffSetBUttonX = 10 * Screen.height/320;
		
		// Landscape background previews are wider than tall (65x40 units), while in portrait both
		// previews are 40x50.
		bgWidth = 65 * Screen.height/320;
		bgHeight = 40 * Screen.height/320;
		
		cardWidth = 33 * Screen.height/320;
		cardHeight = 40 * Screen.height/320;
		
		// currentOrientation is 1 here, so the square is based on the height: for 1280x720 its
		// side is 432 and it starts at (424, 144).
		float screenSize = currentOrientation == 0 ? Screen.width : Screen.height;
		scoreBox = new Rect (Screen.width * 0.5f - screenSize*0.3f, Screen.height * 0.5f - screenSize*0.3f, screenSize * 0.6f, screenSize * 0.6f);
		
		skin.button.fontSize = (int)(28 * Screen.width/(currentOrientation == 0 ? 720.0f : 1280.0f));
		alignskin.customStyles[2].fontSize = alignskin.customStyles[1].fontSize = alignskin.customStyles[0].fontSize
			= greyskin.button.fontSize = greyskin.customStyles[0].fontSize = (int)(28 * Screen.width/(currentOrientation == 0 ? 720.0f : 1280.0f));
		// In landscape the greyskin custom style gets size 30 rather than the 28 assigned just
		// above, so the menu title is slightly larger.
		greyskin.customStyles[0].fontSize = (int)(30 * Screen.width/(currentOrientation == 0 ? 720.0f : 1280.0f));
	}

	// Update is called once per frame
	void Update () 
	{
		// These images are what OnGUI draws as checkbox faces, so a flag changed in OnGUI shows
		// its new image after the next Update.
		if(bk1)
			backgroundContent1.image = textureON;
		else
			backgroundContent1.image = textureOFF;
		if(bk2)
			backgroundContent2.image = textureON;
		else
			backgroundContent2.image = textureOFF;
		if(bk3)
			backgroundContent3.image = textureON;
		else
			backgroundContent3.image = textureOFF;
		if(bk4)
			backgroundContent4.image = textureON;
		else
			backgroundContent4.image = textureOFF;
		if(bk5)
			backgroundContent5.image = textureON;
		else
			backgroundContent5.image = textureOFF;

		if(ct1)
			cardTypeContent1.image = textureON;
		else
			cardTypeContent1.image = textureOFF;
		if(ct2)
			cardTypeContent2.image = textureON;
		else
			cardTypeContent2.image = textureOFF;
		if(ct3)
			cardTypeContent3.image = textureON;
		else
			cardTypeContent3.image = textureOFF;
		if(ct4)
			cardTypeContent4.image = textureON;
		else
			cardTypeContent4.image = textureOFF;		
		if(ct5)
			cardTypeContent5.image = textureON;
		else
			cardTypeContent5.image = textureOFF;

		if(portrait)
			portraitContent.image = textureON;
		else
			portraitContent.image = textureOFF;
		if(landscape)
			landScapeContent.image = textureON;
		else
			landScapeContent.image = textureOFF;
		if(auto)
			autoContent.image = textureON;
		else
			autoContent.image = textureOFF;

		// GetKeyDown is true on the frame the key goes down only, so a held key goes back one step.
		if (Input.GetKeyDown (KeyCode.Escape))
			StartCoroutine(backPressed());
		// A square screen counts as portrait. Each branch returns at once unless the orientation
		// actually changed.
		if(Screen.width > Screen.height)
		{
			LandScapePos();
		}
		else
		{
			PortraitPos();
		}
	}

	IEnumerator backPressed()
	{
		// Waiting for the end of the frame lets the current OnGUI pass finish with the old
		// popupType before the popup is hidden or switched.
		yield return new WaitForEndOfFrame();
		// Types 1 to 3 all return to the settings screen. Type 4 closes the menu and re-enables
		// touch input. Type 5 goes back from statistics to the menu without closing.
		if(Solitaire.popupType == 1)
		{
			this.gameObject.SetActive(false);
			settingScreen.SetActive(true);
		}
		else if(Solitaire.popupType == 2)
		{
			this.gameObject.SetActive(false);
			settingScreen.SetActive(true);
		}
		else if(Solitaire.popupType == 3)
		{
			this.gameObject.SetActive(false);
			settingScreen.SetActive(true);
		}
		else if(Solitaire.popupType == 4)
		{
			this.gameObject.SetActive(false);
			Solitaire.touchDisable = false;
		}
		else if(Solitaire.popupType == 5)
		{
			Solitaire.popupType = 4;
		}
	}

	/// <summary>
	/// Clears every background flag and returns true, so that "bkN = setMebkOnly()" leaves bkN as
	/// the only flag set.
	/// </summary>
	bool setMebkOnly()
	{
		bk1 = bk2 = bk3 = bk4 = bk5 = false;
		return true;
	}

	/// <summary>
	/// The card-style counterpart of setMebkOnly: it clears all five ct flags and returns true.
	/// </summary>
	bool setMectOnly()
	{
		ct1 = ct2 = ct3 = ct4 = ct5 =false;
		return true;
	}

	void OnGUI () 
	{	
		// The value 1 draws this popup in front of any OnGUI script with a higher depth and behind
		// those with a lower one.
		GUI.depth = 1;

		if(Solitaire.popupType == 1)
		{
			// Six equal rows: five themes and the OK bar.
			yValue=Screen.height/6;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),darkGreyImage);
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX,bgWidth,bgHeight),currentOrientation == 0 ? backgroundTheme[0] : backgroundLandScape[0]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX,Screen.width,50), "Paris Theme",style);
			// The checkbox sits 2*toggelOffsetX from the right edge and is half a row high and
			// wide.
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, backgroundContent1.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				bk1 =!bk1;
			}

			// Runs on every OnGUI call while bk1 is set, so it re-assigns backGround each time.
			// Clicking an already checked box clears it; no flag is then true, and
			// Solitaire.backGround keeps its last value.
			if (bk1)
			{
				bk1=setMebkOnly();
				Solitaire.backGround=0;
			}
		
			GUI.DrawTexture(new Rect(0,yValue,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX + yValue,bgWidth,bgHeight),currentOrientation == 0 ? backgroundTheme[1] : backgroundLandScape[1]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX + yValue,Screen.width,50), "Hollywood Theme",style);
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , yValue+toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, backgroundContent2.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				bk2 =!bk2;

			}
			
			if (bk2)
			{
				// Order example: while bk1 is true, its block runs first. A click here then sets
				// bk2, clears bk1 through setMebkOnly and leaves backGround at 1.
				bk2=setMebkOnly();
				Solitaire.backGround=1;
			}
			
			GUI.DrawTexture(new Rect(0,2*yValue,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX + 2*yValue,bgWidth,bgHeight),currentOrientation == 0 ? backgroundTheme[2] : backgroundLandScape[2]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX + 2*yValue,Screen.width,50),"Rome Theme",style);
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , 2*yValue+toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, backgroundContent3.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				bk3 =!bk3;

			}
			
			if (bk3)
			{
				bk3=setMebkOnly();
				Solitaire.backGround=2;
			}
			
			GUI.DrawTexture(new Rect(0,3*yValue,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX + 3*yValue,bgWidth,bgHeight),currentOrientation == 0 ? backgroundTheme[3] : backgroundLandScape[3]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX + 3*yValue,Screen.width,50), "Beach Theme",style);
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , 3*yValue+toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, backgroundContent4.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				bk4 =!bk4;
			}
			
			if (bk4)
			{
				bk4=setMebkOnly();
				Solitaire.backGround=3;
			}
			
				GUI.DrawTexture(new Rect(0,4*yValue,Screen.width,yValue),greyImage);
				GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX + 4*yValue,bgWidth,bgHeight),currentOrientation == 0 ? backgroundTheme[4] : backgroundLandScape[4]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX + 4*yValue,Screen.width,50),"NewYork Theme",style);
				checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , 4*yValue+toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, backgroundContent5.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				bk5 =!bk5;
			}
			
			if (bk5)
			{
				bk5=setMebkOnly();
				Solitaire.backGround=4;
			}
			
			GUI.DrawTexture(new Rect(0,5*yValue,Screen.width,yValue),greyImage);
			// The OK button is drawn over the grey bar with the same rectangle. It only hides this
			// popup and shows the settings screen; the choice was already written to
			// Solitaire.backGround when the box was ticked.
			if(GUI.Button(new Rect(0,5*yValue,Screen.width,yValue),"OK",OkButtonskin.button))
			{
				this.gameObject.SetActive(false);
				settingScreen.SetActive(true);
				SoundPlay.PlayButton();
			}
		}
		else if(Solitaire.popupType == 2)
		{
			// Same six-row layout as the background list, using card previews sized by cardWidth
			// and cardHeight.
			yValue=Screen.height/6;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),darkGreyImage);
			GUI.DrawTexture(new Rect(0,0,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX,cardWidth,cardHeight),cardtype[0]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX,Screen.width,50), "Paris Theme",style);
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, cardTypeContent1.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				ct1 =!ct1;

			}
			
			if (ct1)
			{
				// Mirrors the background logic: one ct flag stays true and Solitaire.cardType gets
				// its index.
				ct1=setMectOnly();
				Solitaire.cardType=0;
			}
			
			GUI.DrawTexture(new Rect(0,yValue,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX + yValue,cardWidth,cardHeight),cardtype[1]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX + yValue,Screen.width,50), "Hollywood Theme",style);
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , yValue+toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, cardTypeContent2.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				ct2 =!ct2;

			}
			
			if (ct2)
			{
				ct2=setMectOnly();
				Solitaire.cardType=1;
			}
			
			GUI.DrawTexture(new Rect(0,2 * yValue,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX+ 2 * yValue,cardWidth,cardHeight),cardtype[2]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX + 2 * yValue,Screen.width,50),"Rome Theme",style);
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , 2 * yValue+toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, cardTypeContent3.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				ct3 =!ct3;

			}
			
			if (ct3)
			{
				ct3=setMectOnly();
				Solitaire.cardType=2;
			}
			
			GUI.DrawTexture(new Rect(0,3*yValue,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX + 3*yValue,cardWidth,cardHeight),cardtype[3]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX + 3*yValue,Screen.width,50), "Beach Theme",style);
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , 3*yValue+toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, cardTypeContent4.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				ct4 =!ct4;
				
			}
			
			if (ct4)
			{
				ct4=setMectOnly();
				Solitaire.cardType=3;
			}
			
			GUI.DrawTexture(new Rect(0,4*yValue,Screen.width,yValue),greyImage);
			GUI.DrawTexture(new Rect(imageOffSetX,imageOffSetX + 4*yValue,cardWidth,cardHeight),cardtype[4]);
			GUI.Label(new Rect(Screen.width/4,labeOffSetX + 4*yValue,Screen.width,50),"NewYork Theme",style);
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , 4*yValue+toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, cardTypeContent5.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				ct5 =!ct5;
				
			}
			
			if (ct5)
			{
				ct5=setMectOnly();
				Solitaire.cardType=4;
			}
			
			GUI.DrawTexture(new Rect(0,5*yValue,Screen.width,yValue),greyImage);
			// Hides the popup and shows the settings screen; Solitaire.cardType already holds the
			// choice.
			if(GUI.Button(new Rect(0,5*yValue,Screen.width,yValue),"OK",OkButtonskin.button))
			{
				this.gameObject.SetActive(false);
				settingScreen.SetActive(true);
				SoundPlay.PlayButton();
			}
		}
		else if(Solitaire.popupType == 3)
		{
			// No row height is set here, so the rows use the shared yValue as it currently stands.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),darkGreyImage);
			GUI.DrawTexture(new Rect(0,0,Screen.width,yValue),greyImage);
			GUI.Label(new Rect(labeOffSetBUttonX,yValue/2,Screen.width,50),"Portrait",style);
			
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , toggelOffsetY, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, portraitContent.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				portrait =!portrait;
			}

			if(portrait)
			{
				// While portrait is true, this block re-applies the orientation and re-saves the
				// preference on every OnGUI call. The saved values 1, 2 and 0 are the ones Start
				// reads back.
				Screen.orientation = ScreenOrientation.Portrait;
				portrait=true;
				landscape=false;
				auto =false;
				PlayerPrefs.SetInt("orientation", 1);
			}
			
			GUI.DrawTexture(new Rect(0,yValue,Screen.width,yValue),greyImage);
			GUI.Label(new Rect(labeOffSetBUttonX,yValue+yValue/2,Screen.width,50),"LandScape",style);
			
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , toggelOffsetY+yValue, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, landScapeContent.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				landscape =!landscape;
			}

			// Checked after portrait, so a landscape click in the same pass wins and clears
			// portrait.
			if(landscape)
			{
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				portrait=false;
				landscape=true;
				auto =false;
				PlayerPrefs.SetInt("orientation", 2);
			}
			
			GUI.DrawTexture(new Rect(0,2*yValue,Screen.width,yValue),greyImage);
			GUI.Label(new Rect(labeOffSetBUttonX,2*yValue+yValue/2,Screen.width,50),"Auto",style);
			
			checkBoxRect = new Rect (Screen.width -2*toggelOffsetX , toggelOffsetY + 2*yValue, yValue/2,yValue/2);
			GUI.DrawTexture(checkBoxRect, autoContent.image);
			if (GUI.Button(checkBoxRect, string.Empty, toggleSkin.button))
			{
				auto =!auto;
			}

			if(auto)
			{
				// AutoRotation lets the device rotate freely. Update then switches the layout
				// whenever the screen's width and height swap.
				Screen.orientation = ScreenOrientation.AutoRotation;
				auto =true ;
				portrait =false;
				landscape =false;
				PlayerPrefs.SetInt("orientation", 0);
			}
			
			GUI.DrawTexture(new Rect(0,3*yValue,Screen.width,yValue),greyImage);
			if(GUI.Button(new Rect(0,3*yValue,Screen.width,yValue),"OK",OkButtonskin.button))
			{
				this.gameObject.SetActive(false);
				settingScreen.SetActive(true);
				SoundPlay.PlayButton();
			}
		}
		else if(Solitaire.popupType == 4)
		{
			// The translucent overlay covers the game, and the menu box is drawn over it.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackTransparent);
			DrawNewScreen();
		}
		else if(Solitaire.popupType == 5)
		{
			StatsScreen();
		}
	}

	void DrawNewScreen()
	{
		// Set on every draw of the menu so game input stays blocked while it is open. Each exit
		// path sets it back to false.
		Solitaire.touchDisable = true;
		GUI.Box(scoreBox, string.Empty);
		// Rectangles inside the group are relative to scoreBox's corner, and anything past its
		// edges is clipped.
		GUI.BeginGroup(scoreBox);
			// Header bar drawn as a button; its click result is ignored, so it only serves as a
			// background.
			GUI.Button(new Rect(0, 0, scoreBox.width, scoreBox.height * 0.15f), string.Empty, greyskin.button);
			GUI.Label(new Rect(labeOffSetBUttonX, labeOffSetBUttonY, scoreBox.width, scoreBox.height * 0.15f), "Game", greyskin.customStyles[0]);
			// Each row draws an empty label as a full-width background, then a button shifted
			// right by labeOffSetBUttonX. The button's overflow past the right edge is clipped by
			// the group.
			GUI.Label(new Rect( 0, scoreBox.height * 0.15f, scoreBox.width, scoreBox.height * 0.15f), string.Empty, greyskin.button);
			if(GUI.Button(new Rect(labeOffSetBUttonX, scoreBox.height * 0.15f, scoreBox.width, scoreBox.height * 0.15f), "Restart",greyskin.button))
			{
				// Init runs before ResetStat, and the popup is deactivated between the two calls.
				Solitaire.Init();
				this.gameObject.SetActive(false);
				Solitaire.ResetStat();
				SoundPlay.PlayButton();
				Solitaire.touchDisable = false;
			}
			GUI.Label(new Rect( 0, scoreBox.height * 0.3f, scoreBox.width, scoreBox.height * 0.15f), string.Empty, greyskin.button);
			if(GUI.Button(new Rect(labeOffSetBUttonX, scoreBox.height * 0.3f, scoreBox.width, scoreBox.height * 0.15f), "New Game - Draw 1",greyskin.button))
			{
				Solitaire.drawOne.currentStreak = PlayerPrefs.GetInt("DOCStreak");
				// Starting a new game from this menu sets the current streak to 0 and adds one to
				// the current losing streak.
				Solitaire.drawOne.currentStreak = 0;
				PlayerPrefs.SetInt("DOCStreak",Solitaire.drawOne.currentStreak);

				Solitaire.drawOne.currentLStreak = PlayerPrefs.GetInt("DOCLStreak");
				Solitaire.drawOne.currentLStreak++;
				PlayerPrefs.SetInt("DOCLStreak",Solitaire.drawOne.currentLStreak);
				Solitaire.drawOne.lLosingStreak = PlayerPrefs.GetInt("DOfLossS");
				// Keeps the longest losing streak as a running maximum: if the saved longest is 3
				// and the current one becomes 4, 4 is stored.
				if(Solitaire.drawOne.lLosingStreak < Solitaire.drawOne.currentLStreak)
					Solitaire.drawOne.lLosingStreak = Solitaire.drawOne.currentLStreak;
				PlayerPrefs.SetInt("DOfLossS",Solitaire.drawOne.lLosingStreak);

				// The mode is saved and set before Init runs.
				Solitaire.mode = (int)modeType.draw1;
				PlayerPrefs.SetInt("mode",Solitaire.mode);


				this.gameObject.SetActive(false);
				Solitaire.Init();
				SoundPlay.PlayButton();
				Solitaire.touchDisable = false;
			}
			GUI.Label(new Rect( 0, scoreBox.height * 0.45f, scoreBox.width, scoreBox.height * 0.15f), string.Empty, greyskin.button);
			if(GUI.Button(new Rect(labeOffSetBUttonX, scoreBox.height * 0.45f, scoreBox.width, scoreBox.height * 0.15f), "New Game - Draw 3",greyskin.button))
			{
				// Same streak bookkeeping as the Draw 1 button, using the draw-three keys and
				// counters.
				Solitaire.drawThree.currentStreak = PlayerPrefs.GetInt("DTCStreak");
				Solitaire.drawThree.currentStreak = 0;
				PlayerPrefs.SetInt("DTCStreak",Solitaire.drawThree.currentStreak);

				Solitaire.drawThree.currentLStreak = PlayerPrefs.GetInt("DTCLStreak");
				Solitaire.drawThree.currentLStreak++;
				PlayerPrefs.SetInt("DTCLStreak",Solitaire.drawThree.currentLStreak);
				Solitaire.drawThree.lLosingStreak = PlayerPrefs.GetInt("DTfLossS");
				if(Solitaire.drawThree.lLosingStreak < Solitaire.drawThree.currentLStreak)
					Solitaire.drawThree.lLosingStreak = Solitaire.drawThree.currentLStreak;
				PlayerPrefs.SetInt("DTfLossS",Solitaire.drawThree.lLosingStreak);

				// As with Draw 1, the mode is set and saved before Init.
				Solitaire.mode = (int)modeType.draw3;
				PlayerPrefs.SetInt("mode",Solitaire.mode);
				this.gameObject.SetActive(false);
				Solitaire.Init();
				SoundPlay.PlayButton();
				Solitaire.touchDisable = false;
			}
			GUI.Label(new Rect( 0, scoreBox.height * 0.6f, scoreBox.width, scoreBox.height * 0.15f), string.Empty, greyskin.button);
			if(GUI.Button(new Rect(labeOffSetBUttonX, scoreBox.height * 0.6f, scoreBox.width, scoreBox.height * 0.15f), "Statistics",greyskin.button))
			{
				// Switches to the statistics page without closing the popup; OnGUI draws type 5
				// from the next pass.
				Solitaire.popupType = 5;
			}
			GUI.Label(new Rect( 0, scoreBox.height * 0.75f, scoreBox.width, scoreBox.height * 0.25f), string.Empty, greyskin.button);
			// The last row is taller (25% of the box) and fills the box to the bottom: 0.75 + 0.25
			// = 1.
			if(GUI.Button(new Rect(labeOffSetBUttonX, scoreBox.height * 0.75f, scoreBox.width, scoreBox.height * 0.25f), "Cancel",greyskin.button))
			{
				this.gameObject.SetActive(false);
				SoundPlay.PlayButton();
				Solitaire.touchDisable = false;
			}
		GUI.EndGroup();
	}

	/// <summary>
	/// Full-screen table with two blocks of ten rows, 3% of the screen height apart. Each row draws
	/// a name label on the left and a value label shifted left by half of labeOffSetBUttonX, both
	/// using alignskin styles.
	/// </summary>
	void StatsScreen()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blackImage);
		
		GUI.Label(new Rect(labeOffSetBUttonX,labeOffSetBUttonX,Screen.width,Screen.height*0.04f),"Statistics",style);

		GUI.Label(new Rect(0,Screen.height*0.08f,Screen.width,Screen.height*0.1f),"Draw One",alignskin.customStyles[2]);
		
		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.12f,Screen.width,Screen.height*0.1f),"High score",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.12f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawOne.highScore ,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.15f,Screen.width,Screen.height*0.1f),"Games played",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.15f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawOne.gamesPlayed,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.18f,Screen.width,Screen.height*0.1f),"Games won",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.18f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawOne.GamesWon,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.21f,Screen.width,Screen.height*0.1f),"Win percentage",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.21f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawOne.winPercentage + "%",alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.24f,Screen.width,Screen.height*0.1f),"Shortest winning time",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.24f,Screen.width,Screen.height*0.1f),GetFormattedTime(Solitaire.drawOne.sWinningTime),alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.27f,Screen.width,Screen.height*0.1f),"Average winning time",alignskin.customStyles[0]);
		// Guards the division: with no wins the average shows as "0:00" instead of dividing by
		// zero.
		if(Solitaire.drawOne.GamesWon == 0)
			DOaVT =0;
		else
			DOaVT = Solitaire.drawOne.aWinningTime/Solitaire.drawOne.GamesWon;
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.27f,Screen.width,Screen.height*0.1f),GetFormattedTime(DOaVT),alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.3f,Screen.width,Screen.height*0.1f),"Fewest winning moves",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.3f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawOne.fWinningMoves,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.33f,Screen.width,Screen.height*0.1f),"Average winning moves",alignskin.customStyles[0]);
		// The move average is divided in integers, so it is truncated before display.
		if(Solitaire.drawOne.GamesWon == 0)
			DOaVM =0;
		else
			DOaVM = Solitaire.drawOne.aWinningMMoves/Solitaire.drawOne.GamesWon;
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.33f,Screen.width,Screen.height*0.1f),string.Empty + DOaVM,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.36f,Screen.width,Screen.height*0.1f),"Longest winning streak",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.36f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawOne.lWinningStreak,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.39f,Screen.width,Screen.height*0.1f),"Longest losing streak",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.39f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawOne.lLosingStreak,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.42f,Screen.width,Screen.height*0.1f),"Current streak",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.42f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawOne.currentStreak,alignskin.customStyles[1]);

		// The draw-three block starts at 46% of the height and repeats the draw-one rows 0.37 of
		// the height lower.
		GUI.Label(new Rect(0,Screen.height*0.46f,Screen.width,Screen.height*0.1f),"Draw Three",alignskin.customStyles[2]);
		
		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.49f,Screen.width,Screen.height*0.1f),"High score",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.49f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawThree.highScore ,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.52f,Screen.width,Screen.height*0.1f),"Games played",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.52f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawThree.gamesPlayed,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.55f,Screen.width,Screen.height*0.1f),"Games won",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.55f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawThree.GamesWon,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.58f,Screen.width,Screen.height*0.1f),"Win percentage",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.58f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawThree.winPercentage + "%",alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.61f,Screen.width,Screen.height*0.1f),"Shortest winning time",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.61f,Screen.width,Screen.height*0.1f),GetFormattedTime(Solitaire.drawThree.sWinningTime),alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.64f,Screen.width,Screen.height*0.1f),"Average winning time",alignskin.customStyles[0]);
		// Same zero-wins guard as the draw-one average time.
		if(Solitaire.drawThree.GamesWon == 0)
			DTaVT =0;
		else
			DTaVT = Solitaire.drawThree.aWinningTime/Solitaire.drawThree.GamesWon;
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.64f,Screen.width,Screen.height*0.1f),GetFormattedTime(DTaVT),alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.67f,Screen.width,Screen.height*0.1f),"Fewest winning moves",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.67f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawThree.fWinningMoves,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.7f,Screen.width,Screen.height*0.1f),"Average winning moves",alignskin.customStyles[0]);
		// Integer division again, matching DOaVM.
		if(Solitaire.drawThree.GamesWon == 0)
			DTaVM =0;
		else
			DTaVM = Solitaire.drawThree.aWinningMMoves/Solitaire.drawThree.GamesWon;
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.7f,Screen.width,Screen.height*0.1f),string.Empty + DTaVM,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.73f,Screen.width,Screen.height*0.1f),"Longest winning streak",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.73f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawThree.lWinningStreak,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.76f,Screen.width,Screen.height*0.1f),"Longest losing streak",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.76f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawThree.lLosingStreak,alignskin.customStyles[1]);

		GUI.Label(new Rect(labeOffSetBUttonX,Screen.height*0.79f,Screen.width,Screen.height*0.1f),"Current streak",alignskin.customStyles[0]);
		GUI.Label(new Rect(-labeOffSetBUttonX/2,Screen.height*0.79f,Screen.width,Screen.height*0.1f),string.Empty + Solitaire.drawThree.currentStreak,alignskin.customStyles[1]);

		// OK plays the click sound and returns to the in-game menu (type 4) instead of closing the
		// popup.
		if(GUI.Button(new Rect(0,Screen.height*0.85f,Screen.width,Screen.height*0.15f),"OK",alignskin.customStyles[2]))
		{
			SoundPlay.PlayButton();
			Solitaire.popupType=4;
		}
	}
}
