/*
 * Foundation pile that builds a single suit upward from the ace. A tap sends its top card to the
 * first tableau column that accepts it and records one undo entry, and a touch lifts the top card
 * into a DragPile.
 */
using System;
using UnityEngine;

[Serializable]
public class SuitPile : CardPile
{
	public SuitPile(int x, int y) : base(x, y)
	{
	}

	public override bool CanTake(Card aCard)
	{
		if (this.Empty())
		{
			return aCard.IsAce();
		}
		Card card = this.Top();
		// Rank must be exactly one above the top: the 4 of a suit accepts only that suit's 5.
		return aCard.Suit() == card.Suit() && aCard.Rank() == 1 + card.Rank();
	}

	public override bool Select(int tx, int ty)
	{
		if (this.Empty())
		{
			return false;
		}
		Card card = this.Top();
		// Columns are tried in index order, and the first one that accepts the card wins.
		for (int i = 0; i < Solitaire.no_table_piles; i++)
		{
			if (Solitaire.tableau[i].CanTake(card))
			{
                Solitaire.tableau[i].AddCard(this.Pop());
				Debug.Log("suit to table i think");
                // Each move appends one value to every Undo list, keeping them the same length so
                // undo reads matching last entries.
                Solitaire.moveUndo.from.AddLast((pileType)Solitaire.GetPileTypeForUndo(this));
                Solitaire.moveUndo.to.AddLast(pileType.tablePileType1 + i);
                Solitaire.moveUndo.isFlipInFrom.AddLast(1);
                Solitaire.moveUndo.isFlipInTo.AddLast(1);
                //here,last variable no of cards to be transfmered
                Solitaire.moveUndo.numberOfCards.AddLast(1);
                Solitaire.moveUndo.lastCardFace.AddLast(0);

				return true;
			}
		}
		return false;
	}

	public override CardPile TouchBegan(int tx, int ty)
	{
		if (this.Empty())
		{
			return null;
		}
		Card aCard = this.Pop();
		// The popped card leaves this pile at once, and parent records where it came from.
		DragPile dragPile = new DragPile(this.x, this.y);
		dragPile.AddCard(aCard);
		dragPile.parent = this;
		return dragPile.TouchBegan(tx, ty);
	}

	public override void Draw()
	{
		if (!this.Empty())
		{
			this.Top().Draw(this.x, this.y);
		}
		else
		{
			// An empty foundation is drawn as a black card-sized slot.
			GUI.DrawTexture(new Rect(this.x, this.y, Card.width, Card.height), ImageDrawer.GetBlack());
		}
	}
}
