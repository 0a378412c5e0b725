/*
 * Records moves as six parallel lists with one entry per move: source and target pile, two face
 * values, the card count, and a flag for re-flipping the source column. undo takes the newest
 * entry, pops that many cards from the target pile, puts them back on the source pile with the
 * recorded face, then drops the entry from all lists. SaveData and LoadData store each list as a
 * JSON integer array under its own key. Callers must append to all six lists together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Undo
{
	public Undo()
	{
		this.from = new LinkedList<pileType>();
		this.to = new LinkedList<pileType>();
		this.isFlipInFrom = new LinkedList<int>();
		this.isFlipInTo = new LinkedList<int>();
		this.numberOfCards = new LinkedList<int>();
		this.lastCardFace = new LinkedList<int>();
	}

	/// <summary>
	/// Reads the newest entry, so the list must not be empty.
	/// </summary>
	private pileType typeFrom()
	{
		return this.from.Last.Value;
	}

	private pileType typeto()
	{
		return this.to.Last.Value;
	}

	public void undo()
	{
		// Only from is checked; the other five lists are assumed to hold the same number of
		// entries.
		if (this.from.Count == 0)
		{
			return;
		}
		pileType fromType = this.typeFrom();
		// from and to are removed here, but the other four stay until the end because both
		// switches still read their last values.
		this.from.RemoveLast();
		pileType toType = this.typeto();
		this.to.RemoveLast();

        Debug.Log("t value " + (int)toType);
        Debug.Log("f value " + (int)fromType);

		// cards holds the popped cards in pop order, so First is the target pile's former top.
		LinkedList<Card> cards = new LinkedList<Card>();

		switch (toType)
		{
		case pileType.deckPileType:
			{
				// A negative or zero count removes nothing, and a count of 3 pops three cards from
				// the deck.
				int count = this.numberOfCards.Last.Value;
				if (count >= 0)
				{
					for (; count > 0; count--)
					{
                        cards.AddLast(Solitaire.deckPile.Pop());
					}
				}
				break;
			}
		case pileType.discardPileType:
		{
			int count = this.numberOfCards.Last.Value;
			// Both branches pop the same cards; a count of 0 or less pops none.
			if (count == 1)
				cards.AddLast(Solitaire.discardPile.Pop());
			else
			{
                for (; count > 0; count--)
                {
                    cards.AddLast(Solitaire.discardPile.Pop());
                }
			}
			break;
		}
			case pileType.suitPileType1:
			case pileType.suitPileType2:
			case pileType.suitPileType3:
			case pileType.suitPileType4:
                // The enum offset gives the pile index, e.g. suitPileType3 (4) minus suitPileType1
                // (2) is index 2; a foundation always gives back exactly one card.
                cards.AddLast(Solitaire.suitPile[toType - pileType.suitPileType1].Pop());
			break;
			case pileType.tablePileType1:
			case pileType.tablePileType2:
			case pileType.tablePileType3:
			case pileType.tablePileType4:
			case pileType.tablePileType5:
			case pileType.tablePileType6:
			case pileType.tablePileType7:
			{
				// tablePileType5 (10) minus tablePileType1 (6) gives column index 4.
				int count = this.numberOfCards.Last.Value;
				if (count == 1)
                    cards.AddLast(Solitaire.tableau[toType - pileType.tablePileType1].Pop());
				else
				{
					for (; count > 0; count--)
					{
                        cards.AddLast(Solitaire.tableau[toType - pileType.tablePileType1].Pop());
					}
				}
				break;
			}
		}
		switch (fromType)
		{
		case pileType.deckPileType:
			{
				int count = this.numberOfCards.Last.Value;
				// Each returned card gets the recorded isFlipInFrom value through setFace.
				if (count == 1)
				{
					cards.Last.Value.setFace(this.isFlipInFrom.Last.Value);
					Solitaire.deckPile.AddCard(cards.Last.Value);
				}
				else
				{
					// Cards go back from First: if A, B, C were popped with A on top, they return
					// as A, B, C, leaving C on top and reversing their order.
					for (; count > 0; count--)
					{
						cards.First.Value.setFace(this.isFlipInFrom.Last.Value);

						Solitaire.deckPile.AddCard(cards.First.Value);
						cards.RemoveFirst();
					}
				}
				break;
			}
		case pileType.discardPileType:
		{
			int count = this.numberOfCards.Last.Value;
			if (count >= 0)
			{
				// In draw-three mode, putting cards back on the discard pile also raises numberShow by one.
				if(Solitaire.mode == (int)modeType.draw3)
					Solitaire.numberShow++;
				// Cards return from First in pop order, the same way as for the deck.
				for (; count > 0; count--)
				{
					cards.First.Value.setFace(this.isFlipInFrom.Last.Value);

                    Solitaire.discardPile.AddCard(cards.First.Value);
					cards.RemoveFirst();
				}
			}
			break;
		}
			case pileType.suitPileType1:
			case pileType.suitPileType2:
			case pileType.suitPileType3:
			case pileType.suitPileType4:
                // Only the last popped card goes back to a foundation, which is the one card when
                // a single card was moved.
                cards.Last.Value.setFace(this.isFlipInFrom.Last.Value);
                Solitaire.suitPile[fromType - pileType.suitPileType1].AddCard(cards.Last.Value);
			break;
			case pileType.tablePileType1:
			case pileType.tablePileType2:
			case pileType.tablePileType3:
			case pileType.tablePileType4:
			case pileType.tablePileType5:
			case pileType.tablePileType6:
			case pileType.tablePileType7:
			{
				int count = this.numberOfCards.Last.Value;
				if (count == 1)
				{
					cards.Last.Value.setFace(this.isFlipInFrom.Last.Value);

					// When lastCardFace is 1, the source column's current top is flipped before
					// the moved card is replaced; the Count check keeps Top off an empty column.
					if(this.lastCardFace.Last.Value == 1 && Solitaire.tableau[fromType - pileType.tablePileType1].Count() > 0)
					{
						Solitaire.tableau[fromType - pileType.tablePileType1].Top().Flip();
						Debug.Log("flipped");
					}
					Solitaire.tableau[fromType - pileType.tablePileType1].AddCard(cards.Last.Value);
				}
				else
				{
					if(this.lastCardFace.Last.Value == 1 && Solitaire.tableau[fromType - pileType.tablePileType1].Count() > 0)
					{
						Solitaire.tableau[fromType - pileType.tablePileType1].Top().Flip();
						Debug.Log("flippedNOW");
					}
					// Cards go back from Last, so the run keeps its order: popped A, B, C with A
					// on top return as C, B, A, leaving A on top again.
					for (; count > 0; count--)
					{
						cards.First.Value.setFace(this.isFlipInFrom.Last.Value);

						Solitaire.tableau[fromType - pileType.tablePileType1].AddCard(cards.Last.Value);
						cards.RemoveLast();
					}
				}
				break;
			}
		}
		// These four lists are dropped only after both switches have read their last values.
		this.isFlipInFrom.RemoveLast();
		this.isFlipInTo.RemoveLast();
		this.numberOfCards.RemoveLast();
		this.lastCardFace.RemoveLast();
	}

	public void SaveData()
	{
		// Each list is saved under its own key, and pile types are written as their integer
		// values.
		AppPrefs.SetString ("UNDOfrom", MiniJsonExtensions.toJson (this.GetJsonList (this.from)));
		AppPrefs.SetString ("UNDOto", MiniJsonExtensions.toJson (this.GetJsonList (this.to)));
		AppPrefs.SetString ("UNDOifif", MiniJsonExtensions.toJson (this.GetJsonList (this.isFlipInFrom)));
		AppPrefs.SetString ("UNDOifit", MiniJsonExtensions.toJson (this.GetJsonList (this.isFlipInTo)));
		AppPrefs.SetString ("UNDOnoc", MiniJsonExtensions.toJson (this.GetJsonList (this.numberOfCards)));
		AppPrefs.SetString ("UNDOlcf", MiniJsonExtensions.toJson (this.GetJsonList (this.lastCardFace)));
	}

	public void LoadData()
	{
		// Loading replaces all six lists; values pass through ToString and int.Parse, so each must
		// read as a whole number.
		this.from = this.GetPileTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOfrom")));
		this.to = this.GetPileTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOto")));
		this.isFlipInFrom = this.GetIntTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOifif")));
		this.isFlipInTo = this.GetIntTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOifit")));
		this.numberOfCards = this.GetIntTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOnoc")));
		this.lastCardFace = this.GetIntTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOlcf")));
	}

	public List<object> GetJsonList(LinkedList<int> list)
	{
		List<object> jsonList = new List<object>();
		for (LinkedListNode<int> linkedListNode = list.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
		{
			jsonList.Add(linkedListNode.Value);
		}
		return jsonList;
	}

	public List<object> GetJsonList(LinkedList<pileType> list)
	{
		List<object> jsonList = new List<object>();
		for (LinkedListNode<pileType> linkedListNode = list.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
		{
			jsonList.Add((int)linkedListNode.Value);
		}
		return jsonList;
	}

	public LinkedList<pileType> GetPileTypeList(List<object> jsonList)
	{
		LinkedList<pileType> linkedList = new LinkedList<pileType>();
		for (int i = 0; i < jsonList.Count; i++)
		{
			linkedList.AddLast((pileType)int.Parse(jsonList[i].ToString()));
		}
		return linkedList;
	}

	public LinkedList<int> GetIntTypeList(List<object> jsonList)
	{
		LinkedList<int> linkedList = new LinkedList<int>();
		for (int i = 0; i < jsonList.Count; i++)
		{
			linkedList.AddLast(int.Parse(jsonList[i].ToString()));
		}
		return linkedList;
	}

	/// <summary>
	/// from and to hold the pile types of each move, while the four int lists hold matching
	/// per-move values.
	/// </summary>
	public LinkedList<pileType> from;

	public LinkedList<pileType> to;

	public LinkedList<int> isFlipInFrom;

	public LinkedList<int> isFlipInTo;

	public LinkedList<int> numberOfCards;

	/// <summary>
	/// 1 tells undo to flip the source column's top card; SuitPile and TablePile record 0.
	/// </summary>
	public LinkedList<int> lastCardFace;
}
