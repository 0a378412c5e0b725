/*
 * Applies the saved orientation preference and shows a full-screen background that follows the
 * screen's current shape. After two seconds it loads the scene at build index 1, and Escape quits
 * at any time.
 */
using System.Collections;
using UnityEngine;

public class Splash : MonoBehaviour
{
	private void Start()
	{
		// A missing key reads as 0, which gives auto-rotation; any value other than 0, 1 or 2
		// leaves the orientation unchanged.
		int orientation = PlayerPrefs.GetInt ("orientation");
		if (orientation == 0) {
			Screen.orientation = ScreenOrientation.AutoRotation;
		} else if (orientation == 1) {
			Screen.orientation = ScreenOrientation.Portrait;
		} else if (orientation == 2) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		// Moves currentOrientation from -1 to 0, so the first OnGUI draws the portrait texture.
		this.PortraitPos ();
		base.StartCoroutine (Timer ());
	}

	private IEnumerator Timer()
	{
        yield return new WaitForSeconds(2f);
		this.loadAnotherLevel();
        yield return 0;
	}

	private void loadAnotherLevel()
	{
        Application.LoadLevel(1);
	}

	private void PortraitPos()
	{
		if (this.currentOrientation == 0)
		{
			return;
		}
		this.currentOrientation = 0;
	}

	private void LandScapePos()
	{
		if (this.currentOrientation == 1)
		{
			return;
		}
		this.currentOrientation = 1;
	}

	private void Update()
	{
		// Width greater than height counts as landscape, so a square screen counts as portrait.
		if(Screen.width > Screen.height)
			this.LandScapePos ();
		else 
			this.PortraitPos ();
		if(Input.GetKey(KeyCode.Escape))
		{
			Debug.Log("----");
			Application.Quit();		
		}
	}

	private void OnGUI()
	{
		// Any currentOrientation other than 0 selects the landscape texture.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), (this.currentOrientation != 0) ? this.backgroundLandscape : this.background);
	}

	public Texture background;

	public Texture backgroundLandscape;

	public GameObject MainMenu;

	/// <summary>
	/// -1 means not yet set; 0 is portrait and 1 is landscape.
	/// </summary>
	private int currentOrientation = -1;
}
