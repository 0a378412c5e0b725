using UnityEngine;

/// <summary>
/// The main screen: Play opens the game screen, Settings the settings screen, and back quits.
/// </summary>
public class MainMenu : MonoBehaviour
{
	// Sound plays only while this is on; Setting turns it and saves it as "IsSound".
	public static bool isSound;
	// True while a saved game that is not over waits for the game's first Init to resume it.
	public static bool gameStart;
	public GameObject gameScreen, settingScreen;
	public GUISkin skin;

	void Start()
	{
		isSound = PlayerPrefs.GetInt("IsSound") == 1;
		gameStart = AppPrefs.GetInt("GameOver", 1) == 0;
		Solitaire.mode = PlayerPrefs.GetInt("mode") == (int)modeType.draw3 ? (int)modeType.draw3 : (int)modeType.draw1;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.1f), "Play", skin.button))
		{
			gameObject.SetActive(false);
			gameScreen.SetActive(true);
			SoundPlay.PlayButton();
		}
		if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.55f, Screen.width * 0.5f, Screen.height * 0.1f), "Settings", skin.button))
		{
			// The settings screen returns here.
			Solitaire.comingFrom = 0;
			gameObject.SetActive(false);
			settingScreen.SetActive(true);
			SoundPlay.PlayButton();
		}
	}
}
