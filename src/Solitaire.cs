/*
 * The glue that holds the game and GUI together.
 * Each solitaire pile is subclassed from cardpile.cs which contains all kinds of drawing
 * and manipulation actions, like testing whether a card can be moved to a given pile
 * but which uses methods that are usually specific to each type of pile.
 */
using UnityEngine;
using System.Collections.Generic;

public class Solitaire : MonoBehaviour {
    // Calling the instance Solitaire since we know there is only one of them.
    // Everybody can access it.
    private static Solitaire instance;

    public static Stats drawOne;
    public static Stats drawThree;

    // All the piles are available for everybody because we need them everywhere.
    // The spatial arrangement in various pile layouts probably wouldn't work,
    // so expect changes in the Init()
    public static DeckPile deckPile;
    public static DiscardPile discardPile;
    public static TablePile[] tableau = null;
    public static SuitPile[] suitPile = null;
    public static CardPile[] allPiles = null;
    public CardPile selectedPile;
    public static Undo moveUndo;

    public static int no_card_piles = 13;
    public static int no_suit_piles = 4;
    public static int no_table_piles = 7;

    // assign positions so that they correspond to the screen size 
    // doesn't really help with version changes in the window...
    public static int topMargin = 40;
    public static int leftMargin = 5;
    public static int distTable = 5;	// distance between cards on the table
    public static int distSuit = 5;	// distance between cards on the suit pile
    public static bool touchDisable = false;
    public static int mode = 0;
    public static int numberShow = 3;

    // Various GUI Items
    public GameObject popUp, settingScreen, MainScreen;
    private Rect hintRect, undoRect, settingsRect, newgameRect;
    private Rect movesRect, scoreRect, timerRect, hintLabelRect, hintLabelRectText, scoreBox;

    private int labeOffSetBUttonX;

    // Autodrop and other sound related stuff
    private float taptimer = 0;
    private int tapcount = 0;
    private Card tappedCard;
    private Card selectedCard;

    // textures
    public Texture2D blackTransparent, facebookButton;

    // skins
    public GUISkin skin, buttonskin, greySkin, facebookButtonSkin;

    // var to check if an undo request has come in

    public static bool undoNow = false;
    public static bool checkHint = false;
    public static int comingFrom = 0;	//0 not from pause menu, 1 pausemneu
    public static int popupType = 1;

    // Backgorund and card number store
    public static int backGround = 0;
    public static int cardType = 0;

    public static int oneTimeInt = 1;

    public static int moves = 0;
    private static int score = 0;
    public static float timer = 0, timer10 = 10;

    public static bool isFbInitCalled = false;
    public static bool showAd = false;

    // set to true after game become true case we want to disable touch
    public static bool isGameEnded = false;

    // hint System variables
    public static List<int> hints = new List<int>(0);
    public static int currentHint = -1, hintCounter = 0, checkingHint = 0;
    public static bool deckPileCard = false;

    public static int currentOrientation = 0; // Portrait

    public static void Init()
    {
        SoundPlay.PlayNewGame();

        moves = 0;
        score = 0;
        timer = 0;
        timer10 = 10;

        // update stats
        if (!MainMenu.gameStart)
        {
	        // Starting a new game counts as a game played. When a saved game is resumed (gameStart
	        // true), it was counted already, so stats are left alone. Win percentage uses integer
	        // division, so 2 wins in 3 games gives 66.
	        if(mode == (int)modeType.draw1)
	        {
		        drawOne.gamesPlayed++;
		        PlayerPrefs.SetInt("DOgamesplayed", drawOne.gamesPlayed);
		        drawOne.winPercentage = (100*drawOne.GamesWon)/drawOne.gamesPlayed;
		        PlayerPrefs.SetFloat("DOwinP", drawOne.winPercentage);
		       
	        }else if(mode == (int)modeType.draw3)
	        {
		        drawThree.gamesPlayed++;
		        PlayerPrefs.SetInt("DTgamesplayed", drawThree.gamesPlayed);
		        drawThree.winPercentage = (100*drawThree.GamesWon)/drawThree.gamesPlayed;
		        PlayerPrefs.SetFloat("DTwinP", drawThree.winPercentage);
	        }
        }

        // initialise undo variable
         moveUndo = new Undo();

        // An undo request reuses the current piles. Otherwise every pile is rebuilt, which is a
        // fresh deal unless a saved game is loaded into it below.
        if(!undoNow){
            // create an array for all the piles
            allPiles = new CardPile[no_card_piles];
            suitPile = new SuitPile[no_suit_piles];
            tableau  = new TablePile[no_table_piles];

            // calculate x value of deck pile
            int deckX = leftMargin+(no_table_piles-1)*(Card.width + distTable);
            allPiles[0] = deckPile = new DeckPile(deckX, topMargin);
            // Discard sits one card slot left of the deck, on the same row, so the two share the
            // rightmost pair of tableau columns.
            allPiles[1] = discardPile = new DiscardPile(deckX - (Card.width + distSuit), topMargin);
            // create suit piles in a loop, place them sequentially and give them some coordinates
            int i;
            for (i=0;i<no_suit_piles;i++)
                allPiles[2 + i] = suitPile[i] = new SuitPile(  leftMargin + (Card.width + distSuit)*i,  topMargin);
            // create table piles in a loop, place them sequentially and give them some coordinates
            // BTW, the table piles need to know index too
            for (i=0;i<no_table_piles;i++)
                allPiles[6 + i] = tableau[i] = new TablePile(leftMargin + (Card.width + distTable)*i, Card.height + distTable + topMargin, (i+1));
        
            // Loading has to wait until all thirteen piles exist, because it refills each one by
            // name.
            if (MainMenu.gameStart) 
            {
                LoadPrevousSaved();
                MainMenu.gameStart = false;
            }

        } else
            undoNow = false;

        // oneTimeInt goes back to 1 so the first ad threshold is 50 again. Positions are always
        // rebuilt in portrait first, and Update switches to landscape on the next frame if needed.
        oneTimeInt = 1;
        currentOrientation = 0;
        isGameEnded = false;
    }

    void OnEnable()
    {
        GoogleMobileAdsDemoScript.ShowBanner();
        Invoke("HideBanner", 5);
    }

    void HideBanner()
    {
        GoogleMobileAdsDemoScript.HideBanner();
    }

    /// <summary>
    /// The whole game is written out whenever this object is disabled (settings, back button, app
    /// close). A finished game is stored with GameOver=1, so the next start doesn't resume it.
    /// </summary>
    void OnDisable()
    {
        HideBanner();
        // save the game
        // game state
        AppPrefs.SetInt("GameOver", isGameEnded ? 1 : 0);
        AppPrefs.SetInt("moves", moves);
        AppPrefs.SetInt("score", score);
        AppPrefs.SetFloat("time", timer);
        AppPrefs.SetFloat("timer10", timer10);

        // pile data
        AppPrefs.SetString("deck", MiniJsonExtensions.toJson(deckPile.ToJsonList()));
        AppPrefs.SetString("discard", MiniJsonExtensions.toJson(discardPile.ToJsonList()));
        for (int i=0;i<no_suit_piles;i++)
            AppPrefs.SetString("suit" + i, MiniJsonExtensions.toJson(suitPile[i].ToJsonList()));
        for (int i=0;i<no_table_piles;i++)
            AppPrefs.SetString("table" + i, MiniJsonExtensions.toJson(tableau[i].ToJsonList()));

        moveUndo.SaveData();
         
        // write data
        AppPrefs.Flush();
        Debug.Log("Data Saved");
    }

    static void LoadPrevousSaved()
    {
        // The default of 1 means that with no saved data, a fresh deal is kept.
        if (AppPrefs.GetInt("GameOver", 1) == 1) return;

        moves = AppPrefs.GetInt("moves");
        score = AppPrefs.GetInt("score");
        timer = AppPrefs.GetFloat("time");
        timer10 = AppPrefs.GetFloat("timer10");

        deckPile.FillFromJsonList(MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("deck")));
        discardPile.FillFromJsonList(MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("discard")));
        for (int i=0;i<no_suit_piles;i++)
            suitPile[i].FillFromJsonList(MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("suit" + i)));
        for (int i=0;i<no_table_piles;i++)
            tableau[i].FillFromJsonList(MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("table" + i)));

        moveUndo.LoadData();
    }

    public static void ResetStat()
    {
        moves = 0;
        score = 0;
        timer = 0;
        timer10 = 0;

    }
    // helpers to get the type of pile from pile pointer
    public static int GetPileType( CardPile pile)
    {
        // Returns 0 for the deck, 1 for discard, 2 for any suit pile and 3 for any table pile, or
        // -1 when the pile isn't in allPiles. CardMoved scores by these codes.
        for (int i=0;i<no_card_piles;i++)
            if (allPiles[i] == pile)
                if (i<2) return i;
                else if (i<2 + no_suit_piles) return 2;
                else return 3;
        return -1;
    }

    /// <summary>
    /// Returns the raw slot in allPiles (0..12), so undo can name a specific pile instead of its
    /// kind.
    /// </summary>
    public static int GetPileTypeForUndo(CardPile pile)
    {
        for (int i = 0; i < no_card_piles; i++)
            if (allPiles[i] == pile)
                return i;
        return -1;
    }
    //Card Movement Calculations
    public static void CardMoved(CardPile frompile, CardPile topile)
    {
        // Scoring: discard to suit +10, discard to table +5, suit back to table -15, table to suit
        // +10, table to a different table +5. Deck moves and table to the same table score
        // nothing.
        int ft = GetPileType(frompile);
        int tt = GetPileType(topile);
        Debug.Log("From " + ft + " To " + tt);

        if (ft == 1)
        {
            if (tt == 2)
                AddScore(10);
            else if (tt == 3)
                AddScore(5);
        }
        else if (ft == 2)
        {
	        if(tt == 3) 
		        AddScore(-15);
        }
        else if (ft == 3)
        {
            if (tt == 2)
                AddScore(10);
            else if (tt == 3 && frompile != topile)
                AddScore(5);
        }

    }

    //game end check
    protected bool GameEnded()
    {
        if (!deckPile.Empty()) return false;
        if (!discardPile.Empty()) return false;
        for (int i=0;i<no_table_piles;i++)
            if (!tableau[i].Empty()) return false;
        return true;
    }

    // Use this for initialization
    public void Start()
    {
        // Any stored mode other than 1 is treated as draw-one (0).
        int savedMode = PlayerPrefs.GetInt("mode", 0);

        if(savedMode == (int)modeType.draw3)
        {
	        mode = (int)modeType.draw3;
        }else
        {
	        mode = (int)modeType.draw1;
        }

        // get stats from player prefs
        // draw one
                
        drawOne = new Stats();
        drawOne.highScore = PlayerPrefs.GetInt("DOhighscore", 0);
        drawOne.gamesPlayed = PlayerPrefs.GetInt("DOgamesplayed", 0);
        drawOne.GamesWon = PlayerPrefs.GetInt("DOgameswon", 0);
        drawOne.winPercentage = PlayerPrefs.GetFloat("DOwinP", 0.0f);
        drawOne.sWinningTime = PlayerPrefs.GetFloat("DOsWinT", 0.0f);
        drawOne.aWinningTime = PlayerPrefs.GetFloat("DOaWinT", 0.0f);
        drawOne.fWinningMoves = PlayerPrefs.GetInt("DOfWinM", 0);
        drawOne.aWinningMMoves = PlayerPrefs.GetInt("DOaWinM", 0);
        drawOne.lWinningStreak = PlayerPrefs.GetInt("DOlWinS", 0);
        drawOne.lLosingStreak = PlayerPrefs.GetInt("DOfLossS", 0);
        drawOne.currentStreak = PlayerPrefs.GetInt("DOCStreak", 0);
        drawOne.currentLStreak = PlayerPrefs.GetInt("DOCLStreak", 0);

        // draw three
        drawThree = new Stats();
        drawThree.highScore = PlayerPrefs.GetInt("DThighscore", 0);
        drawThree.gamesPlayed = PlayerPrefs.GetInt("DTgamesplayed", 0);
        drawThree.GamesWon = PlayerPrefs.GetInt("DTgameswon", 0);
        drawThree.winPercentage = PlayerPrefs.GetFloat("DTwinP", 0.0f);
        drawThree.sWinningTime = PlayerPrefs.GetFloat("DTsWinT", 0.0f);
        drawThree.aWinningTime = PlayerPrefs.GetFloat("DTaWinT", 0.0f);
        drawThree.fWinningMoves = PlayerPrefs.GetInt("DTfWinM", 0);
        drawThree.aWinningMMoves = PlayerPrefs.GetInt("DTaWinM", 0);
        drawThree.lWinningStreak = PlayerPrefs.GetInt("DTlWinS", 0);
        drawThree.lLosingStreak = PlayerPrefs.GetInt("DTfLossS", 0);
        drawThree.currentStreak = PlayerPrefs.GetInt("DTCStreak", 0);
        drawThree.currentLStreak = PlayerPrefs.GetInt("DTCLStreak", 0);

        instance = this; // mark this as the instance
        // position our widgets according to the screen size...
        // create 7 table piles (left, upper) a seven suit piles (right, upper)
        // and a deck pile (right, lower)
        // do they need some space between themselves?
        distSuit = distTable = 5 * Screen.width / 720;
        TablePile.ydist = 25 * Screen.width / 720;
        // This uses leftMargin and distTable as they stand before they are rescaled a few lines
        // below, so the values stored earlier take part in this first width.
        Card.width = (Screen.width - 2*leftMargin - 6*distTable) / 7;
        // stupid.. Card.height should be calculated from the card image
        // but there is no good interface between CardDrawer and Card classes
        Card.height = Card.width * ImageDrawer.GetImage(0, 0).height / ImageDrawer.GetImage(0, 0).width;
        topMargin = 100 * Screen.width / 720;
        leftMargin = 10 * Screen.width / 720;
        distTable = 5 * Screen.width / 720;
        distSuit = 5 * Screen.width / 720;
        labeOffSetBUttonX = 10 * Screen.width / 720;
        DiscardPile.xdist = 30 * Screen.width / 720;

        Init();
	    InitGUI();

        if (!isFbInitCalled)
        {
            // FB.Init is guarded by a static flag, so it runs once per process even if this
            // component starts again.
            FB.Init(null, null, null);
            isFbInitCalled = true;
        }
    }

    public static void AddScore(int s)
    {
        // Hint search probes moves through the normal paths, so score changes are ignored while it
        // runs or probing would change the real score.
        if (checkHint)
            return; // drop further requests while in tesing mode
        score += s;

        // Each time the score passes the next multiple of 50 (50, 100, 150, ...), an ad is
        // requested and the background and card style step forward. oneTimeInt remembers which
        // threshold was last crossed, so a score of 120 reached in one step fires only once, for
        // 50.
        if (score != 0 && score > oneTimeInt*50)
        {
            showAd = true;
            oneTimeInt++;
            backGround++;

            // 5 Backgrounds
            if (backGround == 5)
                backGround = 0;

            // 5 card Sizes
            cardType++;
            if (cardType == 5)
                cardType = 0;
        }

        // The score never drops below zero. The threshold goes back to 50, so climbing again
        // repeats the ad and style changes.
        if (score < 0)
        {
            oneTimeInt = 1;
	        score = 0;
        }
    }

    public void OnGUI() {
        GUI.depth = 3;

        if (touchDisable)
        {
            GUI.enabled = false;
        } else
        {
            GUI.enabled = true;
        }

        // draw the background
        GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), ImageDrawer.GetBackground(backGround));
        for (int i=0;i<no_card_piles;i++)
            allPiles[i].Draw();
        // draw the selected pile last (on top of everything else)
        if (selectedPile != null)
            selectedPile.Draw();

        if (isGameEnded)
            DrawScoreScreen();
        else
            DrawGUI();
    }

    System.Collections.IEnumerator backPressed()
    {
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
        MainScreen.SetActive(true);
    }

    void Update(){

	    if (touchDisable)
		    return;

        // The layout helpers return early when the orientation hasn't changed, so calling them
        // every frame only does work on rotation.
        if (Screen.width > Screen.height)
            LandScapePos();
        else
            PortraitPos();

        if (Input.GetKeyDown(KeyCode.Escape))
            StartCoroutine(backPressed());

        // AddScore is static and can't touch the banner itself, so it raises showAd and the banner
        // is shown here on the main loop.
        if (showAd)
        {
            showAd = false;
            OnEnable();
        }
	    if (isGameEnded)
		    return;

        // A win is detected once, when deck, discard and all table piles are empty. isGameEnded
        // stops this block from running again on later frames.
        if (GameEnded())
        {
            if (mode == (int)modeType.draw1)
            {
                // update game Won
                drawOne.GamesWon++;
                PlayerPrefs.SetInt("DOgameswon", drawOne.GamesWon);
                // A game is counted as played in the mode of its deal; when Settings turned the mode
                // during the game, it counts here too, so that no mode has more wins than games.
                if (drawOne.gamesPlayed < drawOne.GamesWon)
                    PlayerPrefs.SetInt("DOgamesplayed", ++drawOne.gamesPlayed);

                // update win Percentage
                drawOne.winPercentage = ((100 * drawOne.GamesWon) / drawOne.gamesPlayed);
                PlayerPrefs.SetFloat("DOwinP", drawOne.winPercentage);

                // short winning Time
                if(drawOne.sWinningTime == 0)
			        drawOne.sWinningTime = timer;
                if (timer < drawOne.sWinningTime)
                    drawOne.sWinningTime = timer;
                PlayerPrefs.SetFloat("DOsWinT", drawOne.sWinningTime);

                // Average Winning Time
                drawOne.aWinningTime += timer;
                PlayerPrefs.SetFloat("DOaWinT", drawOne.aWinningTime);

                // fastest Winning Moves
                if (drawOne.fWinningMoves == 0)
			        drawOne.fWinningMoves = moves;
                if(moves < drawOne.fWinningMoves)
                    drawOne.fWinningMoves = moves;
                PlayerPrefs.SetInt("DOfWinM", drawOne.fWinningMoves);

                // avreage winning mobes
                drawOne.aWinningMMoves += moves;
                PlayerPrefs.SetInt("DOaWinM", drawOne.aWinningMMoves);

                // longest winning streak
                drawOne.currentStreak = PlayerPrefs.GetInt("DOCStreak");
                drawOne.currentStreak += 1;                
                PlayerPrefs.SetInt("DOCStreak", drawOne.currentStreak);

                drawOne.lWinningStreak = PlayerPrefs.GetInt("DOlWinS");
                if(drawOne.currentStreak > drawOne.lWinningStreak)
                    drawOne.lWinningStreak = drawOne.currentStreak;
                PlayerPrefs.SetInt("DOlWinS", drawOne.lWinningStreak);

                // reset longest losing streak
                drawOne.currentLStreak = 0;
                PlayerPrefs.SetInt("DOCLStreak", drawOne.currentLStreak);
                if (score > drawOne.highScore)
                {
                    drawOne.highScore = score;
                    PlayerPrefs.SetInt("DOhighscore", drawOne.highScore);
                }
            }
            else if (mode == (int)modeType.draw3){
		        // update game Won
                drawThree.GamesWon++;
                PlayerPrefs.SetInt("DTgameswon", drawThree.GamesWon);
                // A game is counted as played in the mode of its deal; when Settings turned the mode
                // during the game, it counts here too, so that no mode has more wins than games.
                if (drawThree.gamesPlayed < drawThree.GamesWon)
                    PlayerPrefs.SetInt("DTgamesplayed", ++drawThree.gamesPlayed);

                // update win Percentage
                drawThree.winPercentage = ((100 * drawThree.GamesWon) / drawThree.gamesPlayed);
                PlayerPrefs.SetFloat("DTwinP", drawThree.winPercentage );

                // short winning Time
                if (drawThree.sWinningTime == 0)
                    drawThree.sWinningTime = timer;
                if (timer < drawThree.sWinningTime)
                    drawThree.sWinningTime = timer;
                PlayerPrefs.SetFloat("DTsWinT", drawThree.sWinningTime);

                // Average Winning Time
                drawThree.aWinningTime += timer;
                PlayerPrefs.SetFloat("DTaWinT", drawThree.aWinningTime);

                // fastest Winning Moves
                if (drawThree.fWinningMoves == 0)
                    drawThree.fWinningMoves = moves;
                if (moves < drawThree.fWinningMoves)
                    drawThree.fWinningMoves = moves;
                PlayerPrefs.SetInt("DTfWinM", drawThree.fWinningMoves);

                // avreage winning mobes
                drawThree.aWinningMMoves += moves;
                PlayerPrefs.SetInt("DTaWinM", drawThree.aWinningMMoves);

                // longest winning streak
                drawThree.currentStreak = PlayerPrefs.GetInt("DTCStreak");
                drawThree.currentStreak += 1;
                PlayerPrefs.SetInt("DTCStreak", drawThree.currentStreak );

                drawThree.lWinningStreak = PlayerPrefs.GetInt("DTlWinS");
                if (drawThree.currentStreak > drawThree.lWinningStreak)
                    drawThree.lWinningStreak = drawThree.currentStreak;
                PlayerPrefs.SetInt("DTlWinS", drawThree.lWinningStreak); 

                // reset longest losing streak
                drawThree.currentLStreak = 0;
                PlayerPrefs.SetInt("DTCLStreak", drawThree.currentLStreak);

                if (score > drawThree.highScore)
                {
                    drawThree.highScore = score;
                    PlayerPrefs.SetInt("DThighscore", drawThree.highScore);
                }
            }

            isGameEnded = true;
            GoogleMobileAdsDemoScript.ShowBanner();
        }

        // check for toches work equally with touch (mobile)
        // and mouse button (PC)
	    if(!checkHint){
		     if (Input.touchCount > 0) {
		        Touch touch = Input.touches[0];
		        if (touch.phase == TouchPhase.Began)
		            TouchBegan(touch.position);
		        else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
		            TouchMoved(touch.position);
		        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		            TouchEnded(touch.position);
		    } else if (Input.GetMouseButtonDown(0)) {
		        TouchBegan(Input.mousePosition);
		    } else if (Input.GetMouseButton(0)) {
		        TouchMoved(Input.mousePosition);
		    } else if (Input.GetMouseButtonUp(0)) {
		        TouchEnded(Input.mousePosition);
		    }
	    }

        if (taptimer > 0) taptimer -= Time.deltaTime; else tapcount = 0;
	    // The clock stays at 0 until the first card is picked up (TouchBegan sets 0.02), so time
	    // before the first move is not counted.
	    if (timer > 0) timer += Time.deltaTime;

        // After timing starts, every full 10 seconds costs 2 points. timer10 moves on by 10, so a
        // long frame costs at most one step per frame.
        if (timer > timer10)
        {
            AddScore(-2);
            timer10 += 10;
        }

    }

    void TouchBegan(Vector2 pos) {
        int x = (int)pos.x;
        // Input puts y=0 at the bottom of the screen, while GUI and pile coordinates put it at the
        // top.
        int y = (int)(Screen.height-pos.y);   // flip because in iOS z=0 is on top

        // find, which pile the touch actually hit using the includes() method
        for (int i=0;i<no_card_piles;i++)
            if (allPiles[i].Includes(x, y)) {
                selectedPile = allPiles[i].TouchBegan(x, y);
                // A tap opens a one-second window. Further taps in that window count toward a
                // double tap, and Update clears the count once it runs out.
                taptimer = 1;
                tapcount++;
                if(selectedPile != null && !selectedPile.Empty())
                {
                    SoundPlay.PlayCard();
                    selectedCard = selectedPile.Bottom();
                    if (timer == 0) timer = 0.02f;
                }
                // The first tap of a possible double tap remembers its card so TouchEnded can
                // check that the second tap hit the same card.
                if (tapcount == 1)
                    tappedCard = selectedCard;
            }
    }
    void TouchMoved(Vector2 pos) {
        int x = (int)pos.x;
        int y = (int)(Screen.height - pos.y);

        // if we are moving a pile (or card), we need to update its position...
        if (selectedPile != null)
            selectedPile.TouchMoved(x, y);
    }
    void TouchEnded(Vector2 pos) {
        int x = (int)pos.x;
        int y = (int)(Screen.height - pos.y);

	    if (selectedPile != null){
	        if (tapcount > 1)
            {
                if (selectedPile != null && !selectedPile.Empty())
			        selectedCard = selectedPile.Bottom();
                // A double tap on the same card calls Select(0,0) in place of the drop, the same
                // call MoveAnimation makes when it lands a card. The drag then ends without
                // TouchEnded.
                if (tappedCard != null && tappedCard.Equals(selectedCard))
                {

                    selectedPile.Select(0, 0);
                    selectedPile = null;
			        ResetHint();
                }
                tappedCard = null;
		        taptimer = 0;
            }
	        if (selectedPile != null)
	        {
                selectedPile.TouchEnded(x, y);
		        ResetHint();
	        }
            selectedPile = null;
        }
    }

    void InitGUI() {
	    // Buttons are 10% of the short screen side: width in portrait, height in landscape.
	    float butonSize = (currentOrientation == 0 ? Screen.width : Screen.height) * 0.1f;

        hintRect = new Rect(0, Screen.height - butonSize, butonSize, butonSize);
        undoRect = hintRect;
        undoRect.x += butonSize * 1.2f;

        newgameRect = new Rect(Screen.width - butonSize, Screen.height - butonSize, butonSize, butonSize);
        settingsRect = newgameRect;
        settingsRect.x -= butonSize * 1.2f;

        float shortSide = currentOrientation == 0 ? Screen.width : Screen.height;
        movesRect = new Rect(Screen.width * 0.05f, shortSide * 0.01f, Screen.width * 0.3f, shortSide * 0.1f);
        scoreRect = new Rect(Screen.width * 0.35f, shortSide * 0.01f, Screen.width * 0.3f, shortSide * 0.1f);
        timerRect = new Rect(Screen.width * 0.65f, shortSide * 0.01f, Screen.width * 0.3f, shortSide * 0.1f);
        hintLabelRect = new Rect(Screen.width * 0.25f, Screen.height - butonSize, Screen.width * 0.3f, shortSide * 0.1f);
        hintLabelRectText = new Rect(Screen.width * 0.35f, Screen.height - butonSize, Screen.width * 0.3f, shortSide * 0.1f);

        scoreBox = new Rect(Screen.width*0.5f-(shortSide * 0.3f), Screen.height * 0.5f-(shortSide * 0.3f), (shortSide * 0.6f), (shortSide * 0.6f));

        // Fonts scale from 28 px on the reference width, which is 720 in portrait and 1280 in
        // landscape.
        buttonskin.button.fontSize = (int) (28 * Screen.width / (currentOrientation == 0 ? 720.0f : 1280.0f));
        GUIStyle fbModStyle = facebookButtonSkin.label;

        int fontSize = (int)(28 * Screen.width / (currentOrientation == 0 ? 720.0f : 1280.0f));
        skin.customStyles[9].fontSize = fontSize;
        skin.customStyles[8].fontSize = fontSize;
        skin.customStyles[6].fontSize = fontSize;
        skin.customStyles[5].fontSize = fontSize;
        skin.customStyles[4].fontSize = fontSize;
        greySkin.customStyles[0].fontSize = fontSize;
        greySkin.button.fontSize = fontSize;
        fbModStyle.fontSize = fontSize;

    }

    void DrawGUI()
    {
        GUI.Label(movesRect, "Moves: " + moves, skin.customStyles[4]);
        GUI.Label(scoreRect, "Score: " + score, skin.customStyles[5]);
        GUI.Label(timerRect, "Time: " + GetFormattedTime(timer), skin.customStyles[6]);

        // When the hint search found no board move, a suggestion to draw from the deck is shown in
        // place of the "n of m" counter.
        if (checkHint && currentHint != -1 && hintCounter != 0)
        {
            if (!deckPileCard)
                GUI.Label(hintLabelRect, (currentHint + 1) + " of " + hintCounter, skin.customStyles[6]);
            else
                GUI.Label(hintLabelRectText, "Draw another card", skin.customStyles[9]);
        }

        if (GUI.Button(hintRect, string.Empty, skin.customStyles[0]))
        {
            hint();
            SoundPlay.PlayButton();
        }

        if (GUI.Button(undoRect, "", skin.customStyles[1]))
        {
            undo();
            SoundPlay.PlayButton();
        }

        if (GUI.Button(settingsRect, "", skin.customStyles[2]))
        {
            comingFrom = 1;
            gameObject.SetActive(false);
            settingScreen.SetActive(true);
            SoundPlay.PlayButton();
        }

        if (GUI.Button(newgameRect, "", skin.customStyles[3]))
        {
            popupType = 4; // for new Game
            popUp.SetActive(true);
            SoundPlay.PlayButton();
        }
    }
    void DrawScoreScreen()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTransparent);
        GUI.Box(scoreBox, string.Empty);
        GUI.BeginGroup(scoreBox);

        GUI.Label(new Rect(0, 0, scoreBox.width, scoreBox.height * 0.2f), "", greySkin.button);
        GUI.Label(new Rect(labeOffSetBUttonX, labeOffSetBUttonX*2, scoreBox.width, scoreBox.height * 0.2f), "YOU WON", greySkin.customStyles[0]);

        GUI.Label(new Rect(0, scoreBox.height * 0.2f, scoreBox.width, scoreBox.height * 0.2f), "", greySkin.button);
        GUI.Label(new Rect(labeOffSetBUttonX, scoreBox.height * 0.2f + labeOffSetBUttonX, scoreBox.width, scoreBox.height * 0.2f), "Score : " + score, greySkin.customStyles[0]);

        GUI.Label(new Rect(0, scoreBox.height * 0.4f, scoreBox.width, scoreBox.height * 0.2f), "", greySkin.button);
        GUI.Label(new Rect(0, scoreBox.height * 0.6f, scoreBox.width, scoreBox.height * 0.2f), "", greySkin.button);

        if (GUI.Button(new Rect(labeOffSetBUttonX, scoreBox.height * 0.6f, scoreBox.width, scoreBox.height * 0.2f), facebookButton, greySkin.button))
        {
            FB.Feed(
           "",
           "",
           "Classic Travel Solitaire",
           "Score",
           "I just scored " + score,
           "",
           "",
           "",
           "",
           "",
           null,
           null );

            SoundPlay.PlayButton();
        }
        GUI.Label(new Rect(-labeOffSetBUttonX/2, scoreBox.height * 0.65f, scoreBox.width, scoreBox.height * 0.2f), "Share on Facebook", facebookButtonSkin.label);

        GUI.Label(new Rect(0, scoreBox.height * 0.8f, scoreBox.width, scoreBox.height * 0.2f), "", greySkin.button);
        // Init resets the score and piles and clears isGameEnded, so the next frame draws the
        // board in place of this screen.
        if (GUI.Button(new Rect(labeOffSetBUttonX, scoreBox.height * 0.8f, scoreBox.width, scoreBox.height * 0.2f), "New Game", greySkin.button))
        {
            Init();
            SoundPlay.PlayNewGame();
            Invoke("HideBanner", 5);
        }
        GUI.EndGroup();
    }

    // formatted time string from timer
    string GetFormattedTime(float timer)
    {
        int intTime = (int) timer;

        // Minutes are not capped, so 3725 seconds shows as 62:05.
        return string.Format("{0}:{1:00}", intTime / 60, intTime % 60);
    }

    private void hint()
    {
        checkHint = true;
        StartCoroutine(CheckHint());
    }

    public void ResetHint()
    {
        hints = new List<int>(0);
        currentHint = -1;
        hintCounter = 0;
        deckPileCard = false;
    }
    public System.Collections.IEnumerator CheckHint()
    {
	    checkingHint = 0;
	    // The full search runs only when there is no current hint. Pressing again steps through
	    // the hints already found.
	    if(currentHint == -1){
		    yield return StartCoroutine(discardPile.CheckHint());
            for (int i = 0; i < no_table_piles; i++){
                yield return StartCoroutine(tableau[i].CheckHint());
		    }

		    if(hintCounter == 0){
			    deckPileCard = true;
                yield return StartCoroutine(deckPile.CheckHint());
		    }

	    }

        checkingHint = 0;

	    // current hint animate 
	    currentHint++;
		// Hints wrap around, so after the last one the first is shown again.
		if(currentHint >= hintCounter){
		    currentHint = 0;
	    }

        // This second pass over the piles takes place after currentHint has been set, so the hint
        // now chosen is the one the piles show.
        yield return StartCoroutine(discardPile.CheckHint());
        for (int i = 0; i < no_table_piles; i++)
        {
            yield return StartCoroutine(tableau[i].CheckHint());
        }
        yield return StartCoroutine(deckPile.CheckHint());
        Debug.Log("Current Hint: " + currentHint + " Hints: " + hintCounter);

        checkHint = false;
    }

    public static void undo(){
        moveUndo.undo();
    }
    
    public static void MoveWithAnimation(CardPile from, CardPile to)
    {
        if (instance)
            instance.StartCoroutine( instance.MoveAnimation(from, to) );
    }
    System.Collections.IEnumerator MoveAnimation(CardPile from, CardPile to)
    {
        bool _running = true;
        float startTime = Time.time;
        float duration = 1.0f;

        int startX = from.xValue();
        int startY = from.yValue();

        while (_running)
        {
            // Over one second the pile slides from its start to the top card slot of the target:
            // the target's y plus one table offset per card already there.
            float ease = (Time.time - startTime) / duration;
            from.x = (int)Mathf.Lerp(startX, to.xValue(), ease);
            from.y = (int)Mathf.Lerp(startY, to.yValue() + (to.Count()*TablePile.ydist), ease);

            // The loop ends at the first frame at or after one second, and the final Select then
            // places the cards.
            if (Time.time > (startTime + duration) || ease >= 1)
            {
                _running = false;
            }
            yield return 0;
        }

        from.Select(0,0);
    }
    
    public void LandScapePos()
    {
        // Each layout runs only when the orientation changes, so piles are not moved back every
        // frame.
        if (currentOrientation == 1) return;
        currentOrientation = 1;

        distSuit = distTable = 5 * Screen.height / 720;
        TablePile.ydist = 25 * Screen.height / 720;
        // In landscape the sizes are scaled by the screen height, so the seven table columns fit
        // the short side.
        Card.width = (Screen.height - 2 * leftMargin - 6 * distTable) / 7;

        // stupid.. Card.height should be calculated from the card image
        // but there is no good interface between CardDrawer and Card classes
        Card.height = Card.width * ImageDrawer.GetImage(0, 0).height / ImageDrawer.GetImage(0, 0).width;
        topMargin = 40 * Screen.height / 720;
        leftMargin = 10 * Screen.height / 720;
        distTable = 5 * Screen.height / 720;
        distSuit = 5 * Screen.height / 720;
        labeOffSetBUttonX = 10 * Screen.height / 720;
        DiscardPile.xdist = 30 * Screen.height / 720;

        // reset gui accordingly
        InitGUI();

        // Discard is centred vertically at the right edge, and the deck sits one card and a gap
        // below it.
        int deckX = Screen.width - leftMargin - Card.width;

        discardPile.x = deckX;
        discardPile.y = (Screen.height / 2) - (Card.height / 2);

        deckPile.x = deckX;
        deckPile.y = discardPile.y + Card.height + distSuit;

        // create suit piles in a loop, place them sequentially and give them some coordinates
        for (int i = 0; i < no_suit_piles; i++)
        {
            // Suit piles form a column down the left edge.
            suitPile[i].x = leftMargin;
            suitPile[i].y = topMargin + (Card.height + distSuit) * i;
        }

        // create table piles in a loop, place them sequentially and give them some coordinates
        // BTW, the table piles need to know index too
        for (int i = 0; i < no_table_piles; i++)
        {
            // Table piles start one card height to the right of the margin, which leaves room for
            // the suit column on the left.
            tableau[i].x = leftMargin + Card.height + (Card.width + distTable) * i;
            tableau[i].y = topMargin;
        }
    }
    public void PortraitPos()
    {
        if (currentOrientation == 0) return;
        currentOrientation = 0;
        
        distSuit = distTable = 5 * Screen.width / 720;
        TablePile.ydist = 25 * Screen.width / 720;
        Card.width = (Screen.width - 2 * leftMargin - 6 * distTable) / 7;

        // stupid.. Card.height should be calculated from the card image
        // but there is no good interface between CardDrawer and Card classes
        Card.height = Card.width * ImageDrawer.GetImage(0, 0).height / ImageDrawer.GetImage(0, 0).width;
        topMargin = 100 * Screen.width / 720;
        leftMargin = 10 * Screen.width / 720;
        distTable = 5 * Screen.width / 720;
        distSuit = 5 * Screen.width / 720;
        labeOffSetBUttonX = 10 * Screen.width / 720;
        DiscardPile.xdist = 30 * Screen.width / 720;

        // reset gui accordingly
        InitGUI();

        int deckX = leftMargin + (no_table_piles - 1) * (Card.width + distTable);

        deckPile.x = deckX;
        deckPile.y = topMargin;

        discardPile.x = deckX - (Card.width + distSuit);
        discardPile.y = topMargin;

        // create suit piles in a loop, place them sequentially and give them some coordinates
        for (int i = 0; i < no_suit_piles; i++)
        {
            suitPile[i].x = leftMargin + (Card.width + distSuit) * i;
            suitPile[i].y = topMargin;
        } 
        
        // create table piles in a loop, place them sequentially and give them some coordinates
        // BTW, the table piles need to know index too
        for (int i = 0; i < no_table_piles; i++)
        {
            tableau[i].x = leftMargin + (Card.width + distTable) * i;
            tableau[i].y = Card.height + distTable + topMargin;
        }
    }

}
