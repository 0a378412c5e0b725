using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the example's levels and input, on a PlayerPrefs file of its own.
public abstract class GameTest : IDisposable
{
    static readonly string[] ranks = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
    // The game screen's buttons; these points are clear of the tableau columns above them.
    protected const string Hint = "tap 5 1240", Undo = "tap 108 1240", SettingsButton = "tap 597 1240", NewGame = "tap 684 1240";
    protected readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        PlayerPrefs.path = prefs;
        Solitaire.checkHint = Solitaire.touchDisable = Solitaire.showAd = false;
        Solitaire.hints.Clear();
        Solitaire.currentHint = -1;
        Solitaire.hintCounter = 0;
        Solitaire.backGround = Solitaire.cardType = 0;
    }

    // Leaves the app, so that its objects save into this test's file and no other.
    public void Dispose()
    {
        if (Engine.running)
        {
            Application.Quit();
            Run("wait 0");
        }
        File.Delete(prefs);
    }

    protected static string Run(string line)
    {
        return Program.Run(line);
    }

    // Launches at the main menu and taps Play.
    protected static string Play()
    {
        Program.Launch(1);
        Run("wait 0.1");
        return Run("tap 360 560");
    }

    // Lays the piles in allPiles order (deck, discard, four foundations, seven tableau piles),
    // separated by '|'; a card is its rank and suit (10H), after '#' when face down.
    protected static void Board(string piles)
    {
        string[] each = piles.Split('|');
        for (int i = 0; i < Solitaire.no_card_piles; i++)
        {
            string cards = i < each.Length ? each[i] : "";
            Solitaire.allPiles[i].FillFromJsonList(cards.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Card).ToList());
        }
    }

    static object Card(string card)
    {
        string c = card.TrimStart('#');
        return new Dictionary<string, object> { ["r"] = Array.IndexOf(ranks, c[..^1]), ["s"] = "HSDC".IndexOf(c[^1]), ["f"] = card[0] == '#' ? 0 : 1 };
    }

    // The first `count` cards of a suit, ace up.
    protected static string Suit(char suit, int count = 13)
    {
        return string.Join(" ", ranks.Take(count).Select(r => r + suit));
    }

    // All but the king of hearts on the foundations, and that king on the first tableau pile.
    protected static void AlmostWon()
    {
        Board($"| | {Suit('H', 12)} | {Suit('S')} | {Suit('D')} | {Suit('C')} | KH");
    }

    // The piles as Board lays them.
    protected static string Board()
    {
        return string.Join(" | ", Solitaire.allPiles.Select(Show));
    }

    protected static string Show(CardPile pile)
    {
        return string.Join(" ", pile.ToJsonList().Cast<Dictionary<string, object>>()
            .Select(d => ((int)d["f"] == 1 ? "" : "#") + ranks[(int)d["r"]] + "HSDC"[(int)d["s"]]));
    }

    // A point of the example's input inside card `index` of the pile, its top card by default.
    protected static string At(CardPile pile, int index = -1)
    {
        if (index < 0)
            index = Math.Max(pile.Count() - 1, 0);
        int y = pile.y + (pile is TablePile ? index * TablePile.ydist : 0);
        return (pile.x + 5) + " " + (y + 5);
    }

    // Presses Hint and returns the screens of the next four seconds, the whole search.
    protected static string[] PressHint()
    {
        Run(Hint);
        return Enumerable.Range(0, 30).Select(i => Run("wait 0.1")).ToArray();
    }

    protected static int Score()
    {
        return int.Parse(Regex.Match(Run("wait 0"), @"Score: (\d+)").Groups[1].Value);
    }

    // What the game prints while the action runs.
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
