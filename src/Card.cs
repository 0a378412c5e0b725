using System;
using UnityEngine;

public class Card {
    public static int width = 50;
    public static int height = 70;

    public static int red = 0;
    public static int black = 1;

    public static int heart = 0, spade = 1, diamond = 2, club = 3;
    public static int ace = 0, king = 12;

    private static String[] names = new String [] { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

    private bool faceup = false;
    private int rank;
    private int suit;
    public bool isSelected = false;
    public Card(int s, int r) {
        suit = s;
        rank = r;
        faceup = false;
    }

    public int Rank() {
        return rank;
    }

    public int Suit() {
        return suit;
    }

    public bool FaceUp() {
        return faceup;
    }
    public void Flip() {
        faceup = !faceup;
    }
    public void setFace(int value)
    {
        // Only 1 means face up; any other value turns the card face down. This matches the 1/0
        // stored under "f".
        if(value == 1)
        {
            faceup = true;
        }
        else
        {
            faceup = false;
        }
    }
    public bool IsAce() {
        return rank == ace;
    }

    public bool IsKing() {
        return rank == king;
    }

    public int Color() {
        // Hearts and diamonds are red; every other suit is black.
        if (suit == heart || suit == diamond)
            return red;
        return black;
    }

    public void Draw(int x, int y)
    {
        if(isSelected)
        {
            // The highlight is 10% larger and shifted back by 5% on each axis, so it is centred
            // behind the card. At width 50 it is 55 wide, starting at x-2.5.
            GUI.DrawTexture(new Rect(x - width * 0.05f, y - height * 0.05f, width * 1.1f, height * 1.1f), ImageDrawer.GetSelectedEffect());
        }
        if (FaceUp())
        {
            GUI.DrawTexture(new Rect(x, y, width, height), ImageDrawer.GetImage(Suit(), Rank()));
        }
        else
        {
            GUI.DrawTexture(new Rect(x, y, width, height), ImageDrawer.GetYellow(Solitaire.cardType));
        }
    }

    //
    // Return true if the two cards concerned have the same rank and suit
    // Otherwise, it returns false
    //
    // Precondition: The parameter "card" is not NULL.
    /// <summary>
    /// Equality for this overload is by rank and suit. It does not override Equals(object), so
    /// collection lookups such as LinkedList.Remove still compare by reference.
    /// </summary>
    public bool Equals(Card card) {
        if (card.Suit() == Suit() && card.Rank() == Rank())
            return true;

        return false;
    }
};
