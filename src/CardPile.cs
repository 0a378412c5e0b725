using System.Collections.Generic;
using UnityEngine;

public class CardPile {
	public int x, y;
	protected LinkedList<Card> cardList;
    public bool animationDone = false;
    public CardPile(int xl, int yl) {
        x = xl; y = yl;
		cardList = new LinkedList<Card>();
    }

    // return the x of [0, 0].
    public int xValue() {
        return x;
    }

     // return the y of [0, 0].
    public int yValue() {
        return y;
    }

    public bool Empty() {
        return cardList.Count == 0;
    }

    // Return the last card in collection c
    public Card Top () {
		// Top, Bottom and Pop throw on an empty pile, so callers check Empty first.
		return cardList.Last.Value;
	}

    // Return the first card in collection c
    public Card Bottom () {
		return cardList.First.Value;
	}

    // Return the last card in collection c after removing it
    public Card Pop () {
		Card top = cardList.Last.Value;
		cardList.RemoveLast();
		return top;
	}

    // Return true if the coordinates [tx, ty] is within the card lying at the top
    // of the card collection "this"; otherwise return false.
    public virtual bool Includes (int tx, int ty) {
		// The bounds are inclusive: a 50x70 card accepts a span of 51x71 points.
		return x <= tx && tx <= x + Card.width && y <= ty && ty <= y + Card.height;
	}

	public virtual bool Select(int tx, int ty) {
		return false;
	}
	
	public virtual void Drag(int x, int y)
    {
	}

    // Called when a touch starts on this pile. Depending
    // on the type of the pile, another operation is made.
    public virtual CardPile TouchBegan(int tx, int ty)
    {
        return this;
    }

    // Called when a touch moves over this pile.
    // Depending on the type of the pile, another operation is made.
    public virtual void TouchMoved(int tx, int ty) {
    }

    // Place down a card which only implmemented in the class SuitPile
    // and TableauPile.
    public virtual void TouchEnded(int tx, int ty)
    {
    }

    //Add card "aCard" on the top of the card collection this.
    public virtual void AddCard(Card aCard) {
        cardList.AddLast (aCard);
	}

    // Remove the card at the given position from the collection.
    // It returns the pointer to the card which is taken off.
    public Card RemoveCard(int index) {
        if (index < 0 || index >= cardList.Count)
            return null;
        
        // The enumerator starts before the first element, so index calls plus one more leave
        // Current on the card at that index.
        LinkedList<Card>.Enumerator i = cardList.GetEnumerator();
        for (; index > 0; index--)
            i.MoveNext();

        i.MoveNext();
        Card temp = i.Current;
        // Card does not override Equals(object), so this removes this exact instance.
        cardList.Remove(temp);
        return temp;
	}

	
	
	

    // By default, CanTake() returns false
    public virtual bool CanTake (Card aCard) {
		return false;
	}

	// Return amount of collection c
	public int Count () {
		return cardList.Count;
	}

    // move a serie of a card from this pile to the target pile
    protected void MoveCardsToPile(CardPile cp, int from) {
        LinkedListNode<Card> node = cardList.First;
        for (; from > 0; from--)
            node = node.Next;
        LinkedListNode<Card> temp = node;
        while (node != null) {
            Card tempCard = node.Value;
            // Advance before removing, because the removed node's Next is cleared.
            node = node.Next;
            cardList.Remove(temp);
            cp.AddCard(tempCard);
            if (Solitaire.GetPileType(cp) == (int)pileType.discardPileType)
            {
                if (Solitaire.mode == (int)modeType.draw3)
                {
                    // In draw-three mode, each card landing on the discard pile adds one to the
                    // fanned display count.
                    Solitaire.numberShow++;
                }
            }
            temp = node;
        }
    }
    
    // Re-default virtual function
    // This function draw a pile of card at point [x, y]
    public virtual void Draw()
    {
        if (!Empty())
            Top().Draw(x, y);
        else
            GUI.DrawTexture(new Rect(x, y, Card.width, Card.height), ImageDrawer.GetRed());
    }

    public List<object> ToJsonList()
    {
        // Cards are written bottom to top, which is the order FillFromJsonList rebuilds them in.
        LinkedListNode<Card> node = cardList.First;
        List<object> array = new List<object>(8);
        while (node != null)
        {
            Card tempCard = node.Value;
            node = node.Next;
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("r", tempCard.Rank());
            dict.Add("s", tempCard.Suit());
            dict.Add("f", tempCard.FaceUp() ? 1 : 0);
            array.Add(dict);
        }
        return array;
    }

    /// <summary>
    /// Replaces the whole pile. The values go through ToString before parsing, so numbers stored as
    /// ints, longs or strings all load. An element that is not a dictionary, or lacks "r", "s" or
    /// "f", throws.
    /// </summary>
    public void FillFromJsonList(List<object> jsonList)
    {
        cardList = new LinkedList<Card>();
        Dictionary<string, object> dict;
        Card c;
        for (var i = 0; i < jsonList.Count; i++)
        {
            dict = (Dictionary<string, object>)jsonList[i];
            c = new Card(int.Parse(dict["s"].ToString()), int.Parse(dict["r"].ToString()));
            c.setFace(int.Parse(dict["f"].ToString()));

            cardList.AddLast(c);
        }
    }
};
