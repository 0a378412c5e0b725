/*
 * Tableau column, dealt c cards from the deck with only the last one turned up; it accepts a king
 * when empty or an opposite-colour card one rank lower, and draws as a downward cascade. Select
 * handles a tap: it flips a face-down top, sends the top card to a foundation, or moves the
 * face-up run to another column. TouchBegan starts a drag from the tapped face-up card. CheckHint
 * probes each position by trying a drag and select and then undoing it, feeding the shared
 * Solitaire hint counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TablePile : CardPile
{
	/// <summary>
	/// The deck must hold at least c cards; the last card dealt is the only one turned face up.
	/// </summary>
	public TablePile(int x, int y, int c) : base(x, y)
	{
		for (int i = 0; i < c; i++)
		{
			this.AddCard(Solitaire.deckPile.Pop());
		}
		this.Top().Flip();
	}

	public override bool CanTake(Card aCard)
	{
		if (this.Empty())
		{
			return aCard.IsKing();
		}
		Card card = this.Top();
		// A face-up black 7 accepts only a red 6, and a face-down top accepts nothing.
		return card.FaceUp() && aCard.Color() != card.Color() && aCard.Rank() == card.Rank() - 1;
	}

	public override bool Includes(int tx, int ty)
	{
		// There is no lower bound on y, so any tap below the pile's top within its width counts,
		// which covers the growing cascade.
		return this.x <= tx && tx <= this.x + Card.width && this.y <= ty;
	}

	public override bool Select(int tx, int ty)
	{
		if (this.Empty())
		{
			return false;
		}
		Card card = this.Top();
		if (!card.FaceUp())
		{
			card.Flip();
			return false;
		}
		// Foundations are tried first, so a card that fits one is never moved between columns.
		for (int i = 0; i < Solitaire.no_suit_piles; i++)
		{
			if (Solitaire.suitPile[i].CanTake(card))
			{
                Solitaire.suitPile[i].AddCard(this.Pop());
				Debug.Log("Table To suit");
				Solitaire.moveUndo.from.AddLast((pileType)Solitaire.GetPileTypeForUndo(this));
				Solitaire.moveUndo.to.AddLast(pileType.suitPileType1 + i);
				Solitaire.moveUndo.isFlipInFrom.AddLast(1);
				Solitaire.moveUndo.isFlipInTo.AddLast(1);
				//here,last variable no of cards to be transfmered
				Solitaire.moveUndo.numberOfCards.AddLast(1);
				Solitaire.moveUndo.lastCardFace.AddLast(0);
				return true;
			}
		}
		// Popping the face-up run into a temporary pile reverses it, so cardPile.Top() is the
		// deepest face-up card.
		CardPile cardPile = new CardPile(0, 0);
		while (!this.Empty() && this.Top().FaceUp())
		{
			cardPile.AddCard(this.Pop());
		}
		// A king that sits at the base of a now-empty column is put back, and the tap counts as
		// handled.
		if (cardPile.Top().IsKing() && this.Empty())
		{
			while (!cardPile.Empty())
			{
				this.AddCard(cardPile.Pop());
			}
			return true;
		}
		// With only one face-up card, it is restored and then offered alone to the other columns.
		if (cardPile.Top() == card)
		{
			this.AddCard(cardPile.Pop());
			for (int j = 0; j < Solitaire.no_table_piles; j++)
			{
				if (Solitaire.tableau[j] != this && Solitaire.tableau[j].CanTake(card))
				{
                    Solitaire.tableau[j].AddCard(this.Pop());
					return true;
				}
			}
		}
		else
		{
			// Otherwise the run's deepest card decides the target, and popping cardPile rebuilds
			// the run there in its original order.
			card = cardPile.Top();
			for (int k = 0; k < Solitaire.no_table_piles; k++)
			{
				if (Solitaire.tableau[k] != this && Solitaire.tableau[k].CanTake(card))
				{
					while (!cardPile.Empty())
					{
                        Solitaire.tableau[k].AddCard(cardPile.Pop());
					}
					return true;
				}
			}
			// With no target, the run is rebuilt here in its original order and false is returned.
			while (!cardPile.Empty())
			{
				this.AddCard(cardPile.Pop());
			}
		}
		return false;
	}

	public override void Draw()
	{
		if (this.Empty())
		{
			GUI.DrawTexture(new Rect(this.x, this.y, Card.width, Card.height), ImageDrawer.GetRed());
			return;
		}
		// Each card sits ydist (15) pixels below the one under it, face-down cards included.
		int cardY = this.y;
		foreach (Card card in this.cardList)
		{
			card.Draw(this.x, cardY);
			cardY += TablePile.ydist;
		}
	}

	public override CardPile TouchBegan(int tx, int ty)
	{
		if (this.Empty())
		{
			return null;
		}
		Card card = this.Top();
		if (!card.FaceUp())
		{
			card.Flip();
			return null;
		}
		// Hit testing walks from the top card toward the base, so overlapping cards resolve to the
		// visible one; with 4 cards at y=100 the top card is at 145.
		int cardY = this.y + TablePile.ydist * (this.Count() - 1);
		LinkedListNode<Card> node = this.cardList.Last;
		int index = this.Count() - 1;
		while (node != null)
		{
			// Reaching a face-down card before a hit means the tap landed on a hidden card, so no
			// drag starts.
			if (!node.Value.FaceUp())
			{
				return null;
			}
			Rect rect = new Rect(this.x, cardY, Card.width, Card.height);
			if (rect.Contains(new Vector2(tx, ty)))
			{
				break;
			}
			cardY -= TablePile.ydist;
			node = node.Previous;
			index--;
		}
		if (node == null)
		{
			return null;
		}
		// The drag pile starts at the hit card's y so the run keeps its place on screen.
		DragPile dragPile = new DragPile(this.x, cardY);
        // Cards from this index to the top go to the drag pile.
        base.MoveCardsToPile(dragPile, index);
		dragPile.parent = this;
		return dragPile.TouchBegan(tx, ty);
	}

	public IEnumerator CheckHint()
	{
		bool _running = true;
		// Probes from the top card's y upward in ydist steps and stops once localy is below y;
		// with 3 cards it tries y+30, y+15, y and y-15.
		int localy = this.y + TablePile.ydist * (this.Count() - 1);
		CardPile dragPile = null;
		while (_running)
		{
			// A face-down top card is flipped by this call as a side effect.
			dragPile = this.TouchBegan(this.x, localy);
			if (dragPile != null)
			{

				Card topCard = null;

				if (!dragPile.Empty())
				{
					topCard = dragPile.Bottom();
					topCard.isSelected = true;
				}


				// A successful trial move counts as a hint and is then reversed through
				// Solitaire.undo.
				if (dragPile.Select(0, 0))
				{
					Solitaire.checkingHint++;
					// A currentHint of -1 means collecting, so each success's ordinal is stored;
					// otherwise the probe pauses 0.5 s on the success whose ordinal matches the
					// hint being shown.
					if (Solitaire.currentHint == -1)
					{
						Solitaire.hints.Add(Solitaire.checkingHint);
						Solitaire.hintCounter++;
					}
					else
					{
						if (Solitaire.hints[Solitaire.currentHint] == Solitaire.checkingHint)
						{
							yield return new WaitForSeconds(0.5f);
						}
					}

					Solitaire.undo();
				}
				if (topCard != null)
				{
					topCard.isSelected = false;
				}

			}
			if (localy < this.y)
			{
				_running = false;
			}
			localy -= TablePile.ydist;
		}
		yield return 0;
	}

	public static int ydist = 15;
}
