/*
 * Checks the rules one at a time by calling Solitaire and the piles directly after Play: which
 * pile takes which card, the points each move scores, how AddScore clamps and steps the look, how
 * Undo restores each kind of move, and how a win updates the stored figures.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void CanTake_TableauTakesOneLowerOtherColourOrAKing_FoundationTakesTheNextOfItsSuit()
    {
        Play();
        Board("| | AH | | | | 6S | #6S");
        TablePile onSix = Solitaire.tableau[0], empty = Solitaire.tableau[2];
        Assert.True(onSix.CanTake(new Card(Card.heart, 4)));
        Assert.False(onSix.CanTake(new Card(Card.club, 4)));
        Assert.False(onSix.CanTake(new Card(Card.heart, 3)));
        Assert.False(Solitaire.tableau[1].CanTake(new Card(Card.heart, 4)));
        Assert.True(empty.CanTake(new Card(Card.spade, Card.king)));
        Assert.False(empty.CanTake(new Card(Card.spade, 11)));
        Assert.True(Solitaire.suitPile[0].CanTake(new Card(Card.heart, 1)));
        Assert.False(Solitaire.suitPile[0].CanTake(new Card(Card.diamond, 1)));
        Assert.False(Solitaire.suitPile[0].CanTake(new Card(Card.heart, 2)));
        Assert.True(Solitaire.suitPile[1].CanTake(new Card(Card.club, Card.ace)));
        Assert.False(Solitaire.suitPile[1].CanTake(new Card(Card.club, 1)));
    }

    [Fact]
    public void CardMoved_ScoresEachKindOfMove()
    {
        Play();
        Solitaire.AddScore(30);
        CardPile deck = Solitaire.deckPile, discard = Solitaire.discardPile, suit = Solitaire.suitPile[0];
        CardPile table = Solitaire.tableau[0], other = Solitaire.tableau[1];
        // From 30: discard to foundation +10 = 40, discard to tableau +5 = 45, foundation to
        // tableau -15 = 30, tableau to foundation +10 = 40, column to column +5 = 45, a pile to
        // itself and deck to discard 0, leaving 45.
        int[] scores = new[] { (discard, suit), (discard, table), (suit, table), (table, suit), (table, other), (table, table), (deck, discard) }
            .Select(move => { Solitaire.CardMoved(move.Item1, move.Item2); return Score(); }).ToArray();
        Assert.Equal(new[] { 40, 45, 30, 40, 45, 45, 45 }, scores);
    }

    [Fact]
    public void AddScore_StepsTheLookOncePerFiftyPassed_NeverGoesBelowZero_IgnoresTheHintSearch()
    {
        // From 0, adding 120 leaves background 1 and one more point card type 2; -200 clamps at 0.
        // With both at 4, adding 51 passes 50 and wraps both to 0; 10 points added while checkHint
        // is on are ignored, leaving 51.
        Play();
        Solitaire.AddScore(120);
        Assert.Equal(1, Solitaire.backGround);
        Solitaire.AddScore(1);
        Assert.Equal(2, Solitaire.cardType);
        Solitaire.AddScore(-200);
        Assert.Equal(0, Score());
        Solitaire.backGround = Solitaire.cardType = 4;
        Solitaire.AddScore(51);
        Assert.Equal(0, Solitaire.backGround);
        Assert.Equal(0, Solitaire.cardType);
        Solitaire.checkHint = true;
        Solitaire.AddScore(10);
        Solitaire.checkHint = false;
        Assert.Equal(51, Score());
    }

    // The action taps pile n, or drags the top card (or card i, as n:i) of pile n onto pile m.
    [Theory]
    [InlineData(0, "#9C #8D", "0")]
    [InlineData(1, "#9C #8D #7S #6S", "0")]
    [InlineData(0, " | 2C 3D 4S", "0")]
    [InlineData(0, "#9C | AH", "1 2")]
    [InlineData(1, "#9C | 7D 8D 5H | | | | | 6S", "1 6")]
    [InlineData(0, "| | | | | | #KS 5H 4S | 6C", "6:1 7")]
    public void Undo_TakesBackEachKindOfMoveWithTheCardsFaces(int mode, string board, string action)
    {
        Play();
        Solitaire.mode = mode;
        Board(board);
        string before = Board();
        // "6:1 7" becomes [[6,1],[7]]: drag card 1 of allPiles[6], the first column, onto
        // allPiles[7]; a single index is a tap. Indexes 0 and 1 are deck and discard, 2 to 5 the
        // foundations, 6 to 12 the columns.
        int[][] piles = action.Split(' ').Select(p => p.Split(':').Select(int.Parse).ToArray()).ToArray();
        CardPile from = Solitaire.allPiles[piles[0][0]];
        string start = At(from, piles[0].Length > 1 ? piles[0][1] : -1);
        Run(piles.Length == 1 ? "tap " + start : $"drag {start} {At(Solitaire.allPiles[piles[1][0]])}");
        // The board must change first, so undo has something to take back, faces included.
        Assert.NotEqual(before, Board());
        Run(Undo);
        Assert.Equal(before, Board());
    }

    [Fact]
    public void Hint_WithNoMoveOnTheBoardBlinksTheDeck()
    {
        Play();
        Board("#9C #8D | | | | | | 5H");
        string dealt = Board();
        string[] screens = PressHint();
        Assert.Contains(screens, s => s.Contains("Draw another card") && s.Contains("**@"));
        Assert.Equal(dealt, Board());
    }

    [Fact]
    public void Win_AddsToTheModesFiguresAndStreaks()
    {
        // Traced: games won 1 to 2 of 3 played gives 66; DTsWinT drops from 50 to about the
        // timer's 20; DTaWinT 50 + 20 = 70; DTfWinM stays 30, below 40; DTaWinM 30 + 40 = 70; the
        // streak 1 to 2 lifts DTlWinS to 2; DTCLStreak resets; 500 stays the high score.
        PlayerPrefs.SetInt("mode", 1);
        PlayerPrefs.SetInt("DTgamesplayed", 2);
        PlayerPrefs.SetInt("DTgameswon", 1);
        PlayerPrefs.SetFloat("DTsWinT", 50);
        PlayerPrefs.SetFloat("DTaWinT", 50);
        PlayerPrefs.SetInt("DTfWinM", 30);
        PlayerPrefs.SetInt("DTaWinM", 30);
        PlayerPrefs.SetInt("DTCStreak", 1);
        PlayerPrefs.SetInt("DTlWinS", 1);
        PlayerPrefs.SetInt("DTCLStreak", 2);
        PlayerPrefs.SetInt("DThighscore", 500);
        Play();
        AlmostWon();
        Solitaire.moves = 40;
        Solitaire.timer = 20;
        Run($"drag {At(Solitaire.tableau[0])} {At(Solitaire.suitPile[0])}");
        Assert.Equal(2, PlayerPrefs.GetInt("DTgameswon"));
        Assert.Equal(66, PlayerPrefs.GetFloat("DTwinP"));
        Assert.InRange(PlayerPrefs.GetFloat("DTsWinT"), 20, 21);
        Assert.InRange(PlayerPrefs.GetFloat("DTaWinT"), 70, 71);
        Assert.Equal(30, PlayerPrefs.GetInt("DTfWinM"));
        Assert.Equal(70, PlayerPrefs.GetInt("DTaWinM"));
        Assert.Equal(2, PlayerPrefs.GetInt("DTCStreak"));
        Assert.Equal(2, PlayerPrefs.GetInt("DTlWinS"));
        Assert.Equal(0, PlayerPrefs.GetInt("DTCLStreak"));
        Assert.Equal(500, PlayerPrefs.GetInt("DThighscore"));
    }

    [Fact]
    public void DragPile_ARunSkipsTheFoundations_ANoGoesBackInOrder_TheFanGetsItsCardBack()
    {
        Play();
        // Double-tapping card 1 of the first column moves 2H with AS as a run onto 3C, not to the
        // AH foundation, and turns up 9C; 2H's run dropped on 4D returns in order with no move
        // counted; in mode 1 a refused discard drop redraws the fan of three.
        Board("| 2C 8C 5C | AH | | | | #9C 2H AS | 3C | 4D");
        Run("tap " + At(Solitaire.tableau[0], 1));
        Run("tap " + At(Solitaire.tableau[0], 1));
        Assert.Equal("9C", Show(Solitaire.tableau[0]));
        Assert.Equal("3C 2H AS", Show(Solitaire.tableau[1]));
        Assert.Equal("AH", Show(Solitaire.suitPile[0]));
        Run("wait 1");
        string screen = Run($"drag {At(Solitaire.tableau[1], 1)} {At(Solitaire.tableau[2])}");
        Assert.Equal("3C 2H AS", Show(Solitaire.tableau[1]));
        Assert.Equal("4D", Show(Solitaire.tableau[2]));
        Assert.Contains("Moves: 1", screen);
        Solitaire.mode = 1;
        Run("wait 1");
        screen = Run($"drag {At(Solitaire.discardPile)} 360 50");
        int x = Solitaire.discardPile.x, dist = DiscardPile.xdist;
        Assert.Contains($"2C@{x - 2 * dist},100 | 8C@{x - dist},100 | 5C@{x},100", screen);
    }
}
