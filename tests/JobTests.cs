/*
 * Plays the game end to end through GameTest's helpers: each test launches it with Program.Launch
 * or Play, drives it with text commands (tap x y, drag x y x y, wait seconds, back) through
 * Program.Run, and checks the screen text each command returns, the piles as Show and Board print
 * them, and the counters in PlayerPrefs. Tests also set Solitaire's static fields (board, mode,
 * score, moves, timer) directly to reach a case quickly. Screen items read as name@x,y. Steps
 * inside a test depend on their order, because each command continues the same running game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, played through the example's input.
public class JobTests : GameTest
{
    [Fact]
    public void Splash_AppliesTheSavedOrientationThenOpensTheMainMenu_BackQuits()
    {
        // Orientation 2 gives the landscape splash and a 1280-wide screen; the menu appears
        // between 1.8 and 2.1 seconds after launch, as the two waits show.
        PlayerPrefs.SetInt("orientation", 2);
        Program.Launch(0);
        Assert.Equal("splash-landscape@0,0", Run("wait 1.8"));
        Assert.Equal(1280, Screen.width);
        Assert.StartsWith("Play@", Run("wait 0.3"));
        // Launching again with orientation 1 shows the portrait splash at once, and back on the
        // splash stops the engine.
        PlayerPrefs.SetInt("orientation", 1);
        Program.Launch(0);
        Assert.Equal("splash@0,0", Run("wait 0"));
        Run("back");
        Assert.False(Engine.running);
    }

    [Fact]
    public void MainMenu_OpensTheGameAndSettings_BackReturnsAndQuits()
    {
        // (360,560) lies inside Play at (180,512) and (360,750) inside Settings at (180,704);
        // (360,1000) leaves Settings for the menu, back from the game or from Settings also
        // returns there, and back on the menu quits.
        Program.Launch(1);
        Assert.Equal("Play@180,512 | Settings@180,704", Run("wait 0.1"));
        Assert.Contains("Moves: 0", Run("tap 360 560"));
        Assert.StartsWith("Play@", Run("back"));
        Assert.StartsWith("Settings | Background", Run("tap 360 750"));
        Assert.StartsWith("Play@", Run("tap 360 1000"));
        Run("tap 360 750");
        Assert.StartsWith("Play@", Run("back"));
        Run("back");
        Assert.False(Engine.running);
    }

    [Fact]
    public void NewDeal_LaysSevenPilesWithTheirTopCardUpAndCountsAGame()
    {
        // Of 52 cards the seven piles take 1+2+...+7 = 28, leaving 24 face down in the deck; pile
        // i must read as i face-down cards and then one face-up card.
        Assert.Contains("Moves: 0 | Score: 0 | Time: 0:00", Play());
        Assert.Equal(24, Solitaire.deckPile.Count());
        Assert.All(Show(Solitaire.deckPile).Split(' '), card => Assert.StartsWith("#", card));
        for (int i = 0; i < 7; i++)
            Assert.Matches("^(#\\w+ ){" + i + "}\\w+$", Show(Solitaire.tableau[i]));
        // Stripping '#' and dropping the empty strings the split leaves gives every card once, so
        // 52 distinct cards means none was lost or dealt twice.
        Assert.Equal(52, Board().Split(' ', '|').Where(c => c != "").Select(c => c.TrimStart('#')).Distinct().Count());
        // The deal itself counts the game played under the DO keys, which the win tests tie to
        // mode 0 as DT is tied to mode 1.
        Assert.Equal(1, PlayerPrefs.GetInt("DOgamesplayed"));
    }

    [Fact]
    public void Draw_TurnsOneCardOrThreeFannedOntoTheDiscardPile()
    {
        Play();
        // Board fills only the deck here, so 5S, the last card listed, is its top and turns up
        // onto the empty discard pile.
        Board("#9C #8D #7S #6S #5S");
        Assert.Contains("Moves: 1", Run("tap " + At(Solitaire.deckPile)));
        Assert.Equal("5S", Show(Solitaire.discardPile));
        Solitaire.mode = 1;
        Run("wait 1");
        // In mode 1 the next three cards, 6S, 7S and 8D, turn up; the discard pile's last three
        // are fanned leftward from its x by DiscardPile.xdist each, so 8D, the top, sits at x
        // itself.
        string screen = Run("tap " + At(Solitaire.deckPile));
        Assert.Equal("#9C", Show(Solitaire.deckPile));
        Assert.Equal("5S 6S 7S 8D", Show(Solitaire.discardPile));
        int x = Solitaire.discardPile.x, dist = DiscardPile.xdist;
        Assert.Contains($"6S@{x - 2 * dist},", screen);
        Assert.Contains($"7S@{x - dist},", screen);
        Assert.Contains($"8D@{x},", screen);
        Assert.Contains("Moves: 2", screen);
    }

    [Fact]
    public void Recycle_TurnsTheDiscardPileBackIntoTheDeckForTenPoints()
    {
        Play();
        // An empty first field and three cards in the second give an empty deck, so tapping it
        // turns the discard pile back, reversed and face down; the score goes 30 - 10 = 20 and the
        // turn counts as a move.
        Board(" | 2C 3D 4S");
        Solitaire.AddScore(30);
        Assert.Contains("Moves: 1 | Score: 20", Run("tap " + At(Solitaire.deckPile)));
        Assert.Equal("#4S #3D #2C", Show(Solitaire.deckPile));
        Assert.Equal("", Show(Solitaire.discardPile));
    }

    [Fact]
    public void DragAndDrop_MovesOntoAPileThatTakesIt_ElseTheCardGoesBack()
    {
        Play();
        // 5H, red, goes on 6S, black and one higher; the KS it uncovers turns face up, and the
        // move scores 5.
        Board("| | | | | | #KS 5H | 6S");
        string screen = Run($"drag {At(Solitaire.tableau[0])} {At(Solitaire.tableau[1])}");
        Assert.Equal("KS", Show(Solitaire.tableau[0]));
        Assert.Equal("6S 5H", Show(Solitaire.tableau[1]));
        Assert.Contains("Moves: 1 | Score: 5", screen);
        Run("wait 1");
        // (360,50) is no pile that takes 5H, so the drop puts it back and neither moves nor score
        // change.
        Assert.Contains("Moves: 1 | Score: 5", Run($"drag {At(Solitaire.tableau[1])} 360 50"));
        Assert.Equal("6S 5H", Show(Solitaire.tableau[1]));
    }

    [Fact]
    public void DoubleTap_SendsTheCardToAFoundationBeforeATableauPile()
    {
        Play();
        // 2H could go on the foundation holding AH or on 3S in the next column; two taps in a row
        // send it to the foundation.
        Board("| | AH | | | | 2H | 3S");
        Run("tap " + At(Solitaire.tableau[0]));
        Run("tap " + At(Solitaire.tableau[0]));
        Assert.Equal("AH 2H", Show(Solitaire.suitPile[0]));
        Assert.Equal("3S", Show(Solitaire.tableau[1]));
    }

    [Fact]
    public void Tap_TurnsUpAFaceDownTopCard()
    {
        Play();
        Board("| | | | | | 5H | #9C");
        Run("tap " + At(Solitaire.tableau[1]));
        Assert.Equal("9C", Show(Solitaire.tableau[1]));
    }

    [Fact]
    public void Undo_TakesBackOneStepAPress()
    {
        Play();
        Board("#9C #8D | | | | | | #KS 5H | 6S");
        string dealt = Board();
        // The drag also turns KS face up, and the deck tap then draws 8D; undo must take back the
        // draw first, then the move together with KS's face, one step per press.
        Run($"drag {At(Solitaire.tableau[0])} {At(Solitaire.tableau[1])}");
        string moved = Board();
        Run("wait 1");
        Run("tap " + At(Solitaire.deckPile));
        Run(Undo);
        Assert.Equal(moved, Board());
        Run(Undo);
        Assert.Equal(dealt, Board());
    }

    [Fact]
    public void Hint_ShowsEachMoveInTurnAndLeavesTheBoard()
    {
        Play();
        // Two moves exist here: 5H from the discard pile onto 6S, and AS from the second column to
        // a foundation; each press of Hint shows the next one.
        Board("#9C | 5H | | | | | 6S | AS");
        string dealt = Board();
        string[] screens = PressHint();
        Assert.Contains(screens, s => s.Contains("1 of 2"));
        // checkHint is off again after the search, and the search leaves board, moves and score as
        // they were; a real move still works after it.
        Assert.False(Solitaire.checkHint);
        screens = PressHint();
        Assert.Contains(screens, s => s.Contains("2 of 2"));
        Assert.Equal(dealt, Board());
        Assert.Contains("Moves: 0 | Score: 0", screens.Last());
        Run($"drag {At(Solitaire.discardPile)} {At(Solitaire.tableau[0])}");
        Assert.Equal("6S 5H", Show(Solitaire.tableau[0]));
    }

    [Fact]
    public void ScoreAndTime_TheClockStartsAtTheFirstTouchAndCostsTwoPointsEveryTenSeconds()
    {
        // The clock stays at 0:00 until the first touch; ten seconds later it has taken two
        // points, 30 - 2 = 28.
        Play();
        Assert.Contains("Time: 0:00", Run("wait 2"));
        Run("tap " + At(Solitaire.deckPile));
        Solitaire.AddScore(30);
        Assert.Contains("Score: 28 | Time: 0:10", Run("wait 10"));
        // The score is held at 0 rather than going to -72.
        Solitaire.AddScore(-100);
        Assert.Equal(0, Score());
        // Going from 0 to 60 passes 50, which must switch to background 1 and card back 1 on the
        // next frame and print ShowBanner.
        Solitaire.AddScore(60);
        string screen = "";
        Assert.Contains("ShowBanner", Printed(() => screen = Run("wait 0")));
        Assert.Contains("background1@0,0", screen);
        Assert.Contains("#1@", screen);
    }

    [Fact]
    public void Win_UpdatesTheStatisticsAndShowsTheScore()
    {
        Play();
        // Dragging KH onto the foundation holding hearts up to the queen completes all four; with
        // one game played and won, the win rate is 100, DOsWinT is the fraction of a second the
        // game lasted, and the score of 40 becomes the high score.
        AlmostWon();
        Solitaire.AddScore(40);
        string screen = Run($"drag {At(Solitaire.tableau[0])} {At(Solitaire.suitPile[0])}");
        Assert.Contains("YOU WON | Score : 40 | Facebook@", screen);
        Assert.Contains("Share on Facebook | New Game@", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("DOgameswon"));
        Assert.Equal(100, PlayerPrefs.GetFloat("DOwinP"));
        Assert.InRange(PlayerPrefs.GetFloat("DOsWinT"), 0.01f, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("DOlWinS"));
        Assert.Equal(40, PlayerPrefs.GetInt("DOhighscore"));
    }

    [Fact]
    public void Win_InTheModeThatSettingsTurnedOnDuringTheGame_CountsItPlayedThere()
    {
        // Turning draw three on in Settings mid-game moves the whole game to the DT keys: it is
        // counted played and won there, not under DO.
        Play();
        AlmostWon();
        Run(SettingsButton);
        Run("tap 660 870");
        Run("tap 360 1000");
        Assert.Contains("YOU WON", Run($"drag {At(Solitaire.tableau[0])} {At(Solitaire.suitPile[0])}"));
        Assert.Equal(1, PlayerPrefs.GetInt("DTgameswon"));
        Assert.Equal(1, PlayerPrefs.GetInt("DTgamesplayed"));
        Assert.Equal(100, PlayerPrefs.GetFloat("DTwinP"));
    }

    [Fact]
    public void GameMenu_RestartsOrDealsInEitherModeAndCountsTheLoss()
    {
        Play();
        // Tapping (300,650) closes the menu, starts a game in mode 1 saved as mode, and leaves
        // DTCLStreak and DTfLossS at 1.
        string menu = Run(NewGame);
        Assert.Contains("Game | Restart@", menu);
        Assert.Contains("New Game - Draw 1@", menu);
        Assert.Contains("Statistics@", menu);
        Assert.Contains("Cancel@", menu);
        Assert.DoesNotContain("Restart@", Run("tap 300 650"));
        Assert.Equal(1, PlayerPrefs.GetInt("mode"));
        Assert.Equal(1, PlayerPrefs.GetInt("DTCLStreak"));
        Assert.Equal(1, PlayerPrefs.GetInt("DTfLossS"));
        // After a touch, (300,520) starts over with zero moves and DTgamesplayed reaches 2;
        // (300,800) and back each close the menu, and touch input must be enabled again
        // afterwards.
        Run("tap " + At(Solitaire.deckPile));
        Run(NewGame);
        Assert.Contains("Moves: 0", Run("tap 300 520"));
        Assert.Equal(2, PlayerPrefs.GetInt("DTgamesplayed"));
        Run(NewGame);
        Assert.DoesNotContain("Restart@", Run("tap 300 800"));
        Run(NewGame);
        Assert.DoesNotContain("Restart@", Run("back"));
        Assert.False(Solitaire.touchDisable);
    }

    [Fact]
    public void Statistics_ShowsBothModesAndReturnsToTheGameMenu()
    {
        // A fresh deal counts one game played in draw one and none in draw three; (360,1150) and
        // back both leave Statistics for the game menu.
        Play();
        Run(NewGame);
        string statistics = Run("tap 300 715");
        Assert.Contains("Draw One | High score | 0 | Games played | 1 | Games won | 0 |", statistics);
        Assert.Contains("Draw Three | High score | 0 | Games played | 0 |", statistics);
        Assert.Contains("Restart@", Run("tap 360 1150"));
        Run("tap 300 715");
        Assert.Contains("Restart@", Run("back"));
    }

    [Fact]
    public void Settings_OpensThePickersAndSavesSoundAndMode()
    {
        // (100,200), (100,335) and (100,470) open the background, card back and orientation
        // pickers, and back returns from each; on the fresh prefs file (660,600) sets IsSound to 1
        // and (660,870) turns on draw three, saved as mode 1.
        Play();
        Assert.StartsWith("Settings | Background", Run(SettingsButton));
        Assert.Contains("NewYork Theme", Run("tap 100 200"));
        Assert.StartsWith("Settings", Run("back"));
        Assert.Contains("NewYork Theme", Run("tap 100 335"));
        Assert.StartsWith("Settings", Run("back"));
        Assert.Contains("LandScape", Run("tap 100 470"));
        Assert.StartsWith("Settings", Run("back"));
        Run("tap 660 600");
        Run("tap 660 870");
        Assert.Equal(1, PlayerPrefs.GetInt("IsSound"));
        Assert.True(MainMenu.isSound);
        Assert.Equal(1, PlayerPrefs.GetInt("mode"));
        Assert.Equal(1, Solitaire.mode);
        Assert.Contains("Moves: 0", Run("tap 360 1000"));
    }

    [Fact]
    public void Settings_FromTheMainMenuAtLaunchKeepsTheSavedDrawThree()
    {
        // With mode 1 saved before launch, Settings opened from the main menu shows draw three
        // checked, and leaving it must keep the mode, so the first deck tap turns three cards.
        PlayerPrefs.SetInt("mode", 1);
        Program.Launch(1);
        Run("wait 0.1");
        Assert.Contains("Draw Three | Check to draw three cards everytime | [x]@", Run("tap 360 750"));
        Run("tap 360 1000");
        Run("tap 360 560");
        Run("tap " + At(Solitaire.deckPile));
        Assert.Equal(3, Solitaire.discardPile.Count());
        Assert.Equal(1, PlayerPrefs.GetInt("mode"));
    }

    [Fact]
    public void BackgroundPicker_DrawsTheChosenThemeBehindTheGame()
    {
        Play();
        Run(SettingsButton);
        // (560,500) checks the Rome option, (360,1100) returns to Settings, and the game then
        // draws background2.
        Run("tap 100 200");
        Assert.Contains("Rome Theme | [x]@540,459", Run("tap 560 500"));
        Assert.StartsWith("Settings", Run("tap 360 1100"));
        Assert.Contains("background2@0,0", Run("tap 360 1000"));
    }

    [Fact]
    public void CardBackPicker_DrawsTheChosenBackOnFaceDownCards()
    {
        Play();
        Run(SettingsButton);
        // Face-down cards then draw as card back #3 and none as #0.
        Run("tap 100 335");
        Assert.Contains("Beach Theme | [x]@540,672", Run("tap 560 700"));
        Run("tap 360 1100");
        string screen = Run("tap 360 1000");
        Assert.Contains($"#3@{Solitaire.deckPile.x},", screen);
        Assert.DoesNotContain("#0@", screen);
    }

    [Fact]
    public void OrientationPicker_TurnsTheScreenAndSavesTheChoiceForTheNextLaunch()
    {
        // (560,160) picks landscape: width 1280, orientation 2; in landscape the portrait option
        // sits at (1110,40), and picking it gives width 720 and orientation 1.
        Play();
        Run(SettingsButton);
        Run("tap 100 470");
        Run("tap 560 160");
        Assert.Equal(1280, Screen.width);
        Assert.Equal(2, PlayerPrefs.GetInt("orientation"));
        Assert.Contains("Portrait | [x]@540,33", Run("tap 1110 40"));
        Assert.Equal(720, Screen.width);
        Assert.Equal(1, PlayerPrefs.GetInt("orientation"));
        Run("tap 560 160");
        // Quitting saves the landscape choice; setting path again empties PlayerPrefs' values in
        // memory, so the next launch reads the file the quit wrote and shows the landscape splash.
        Application.Quit();
        Run("wait 0");
        PlayerPrefs.path = prefs;
        Program.Launch(0);
        Assert.Equal("splash-landscape@0,0", Run("wait 0"));
    }

    [Fact]
    public void Layouts_FollowTheScreensShape()
    {
        Play();
        // Resizing Screen and running a frame must lay the piles out again. Landscape: foundations
        // stacked in the left margin column, tableau along the top margin to their right, discard
        // at the right edge with the deck below it. Portrait: foundations on the deck's row, deck
        // right of discard, tableau below that row.
        Screen.width = 1280;
        Screen.height = 720;
        Run("wait 0");
        int left = Solitaire.leftMargin, top = Solitaire.topMargin;
        Assert.All(Solitaire.suitPile, pile => Assert.Equal(left, pile.x));
        Assert.True(Solitaire.suitPile[3].y > Solitaire.suitPile[0].y);
        Assert.All(Solitaire.tableau, pile => Assert.Equal(top, pile.y));
        Assert.True(Solitaire.tableau[0].x > left + Card.width);
        Assert.Equal(1280 - left - Card.width, Solitaire.discardPile.x);
        Assert.Equal(Solitaire.discardPile.x, Solitaire.deckPile.x);
        Assert.True(Solitaire.deckPile.y > Solitaire.discardPile.y);
        Screen.width = 720;
        Screen.height = 1280;
        Run("wait 0");
        Assert.All(Solitaire.suitPile, pile => Assert.Equal(Solitaire.deckPile.y, pile.y));
        Assert.True(Solitaire.deckPile.x > Solitaire.discardPile.x);
        Assert.All(Solitaire.tableau, pile => Assert.True(pile.y > Solitaire.deckPile.y + Card.height));
    }

    [Fact]
    public void Sounds_PlayWhileSoundIsOnAndNotWhileItIsOff()
    {
        // Sound is on at launch, so the button and the new deal print sounds; after (660,600)
        // turns it off, neither the return to the game nor a draw prints any.
        PlayerPrefs.SetInt("IsSound", 1);
        string played = Printed(() => Play());
        Assert.Contains("sound: button", played);
        Assert.Contains("sound: new game", played);
        Assert.Contains("sound: card", Printed(() => Run("tap " + At(Solitaire.deckPile))));
        Run(SettingsButton);
        Run("tap 660 600");
        Assert.DoesNotContain("sound:", Printed(() => { Run("tap 360 1000"); Run("tap " + At(Solitaire.deckPile)); }));
    }

    [Fact]
    public void SaveAndResume_TheNextLaunchResumesAnUnfinishedGameButNotAWonOne()
    {
        Play();
        // The quit must save the game in progress: Play after relaunch resumes the moved board
        // with its moves and score, counts no new game, and keeps the undo history.
        Board("#9C | | | | | | #KS 5H | 6S");
        string dealt = Board();
        Run($"drag {At(Solitaire.tableau[0])} {At(Solitaire.tableau[1])}");
        string moved = Board();
        Application.Quit();
        Run("wait 0");
        PlayerPrefs.path = prefs;
        Assert.Contains("Moves: 1 | Score: 5", Play());
        Assert.Equal(moved, Board());
        Assert.Equal(1, PlayerPrefs.GetInt("DOgamesplayed"));
        Run(Undo);
        Assert.Equal(dealt, Board());
        // After a win and a quit, Play deals a fresh game instead, with 24 cards in the deck.
        AlmostWon();
        Run($"drag {At(Solitaire.tableau[0])} {At(Solitaire.suitPile[0])}");
        Application.Quit();
        Run("wait 0");
        PlayerPrefs.path = prefs;
        Assert.Contains("Moves: 0", Play());
        Assert.Equal(24, Solitaire.deckPile.Count());
    }

    [Fact]
    public void ShareAndAds_ThePostHasTheScore_TheBannerHidesAfterFiveSeconds()
    {
        // ShowBanner prints when play starts and HideBanner between 4.5 and 5.1 seconds later; on
        // the win screen (300,700) posts the score as FB.Feed.
        Assert.Contains("ShowBanner", Printed(() => Play()));
        Assert.DoesNotContain("HideBanner", Printed(() => Run("wait 4.5")));
        Assert.Contains("HideBanner", Printed(() => Run("wait 0.6")));
        AlmostWon();
        Solitaire.AddScore(40);
        Run($"drag {At(Solitaire.tableau[0])} {At(Solitaire.suitPile[0])}");
        Assert.Contains("FB.Feed: Score: I just scored 40", Printed(() => Run("tap 300 700")));
    }
}
