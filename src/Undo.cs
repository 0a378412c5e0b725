using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Six lists kept in step, one entry per move; every push must add to all six or undo reads
/// mismatched entries.
/// </summary>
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
		if (this.from.Count == 0)
		{
			return;
		}
		// Cards are popped from the target first, then pushed back onto the source, so a
		// multi-card run is reversed twice and comes back in order.
		pileType num = this.typeFrom();
		this.from.RemoveLast();
		pileType num2 = this.typeto();
		this.to.RemoveLast();

        Debug.Log("t value " + (int)num2);
        Debug.Log("f value " + (int)num);

		LinkedList<Card> linkedList = new LinkedList<Card>();

		switch (num2)
		{
		case pileType.deckPileType:
			{
				int num3 = this.numberOfCards.Last.Value;
				// A count of zero takes nothing from the deck.
				if (num3 >= 0)
				{
					for (; num3 > 0; num3--)
					{
                        linkedList.AddLast(Solitaire.deckPile.Pop());
					}
				}
				break;
			}
		case pileType.discardPileType:
		{
			int num3 = this.numberOfCards.Last.Value;
			if (num3 == 1)
				linkedList.AddLast(Solitaire.discardPile.Pop());
			else
			{
                for (; num3 > 0; num3--)
                {
                    linkedList.AddLast(Solitaire.discardPile.Pop());
                }
			}
			break;
		}
			case pileType.suitPileType1:
			case pileType.suitPileType2:
			case pileType.suitPileType3:
			case pileType.suitPileType4:
                linkedList.AddLast(Solitaire.suitPile[num2 - pileType.suitPileType1].Pop());
			break;
			case pileType.tablePileType1:
			case pileType.tablePileType2:
			case pileType.tablePileType3:
			case pileType.tablePileType4:
			case pileType.tablePileType5:
			case pileType.tablePileType6:
			case pileType.tablePileType7:
			{
				int num3 = this.numberOfCards.Last.Value;
				if (num3 == 1)
                    linkedList.AddLast(Solitaire.tableau[num2 - pileType.tablePileType1].Pop());
				else
				{
					for (; num3 > 0; num3--)
					{
                        linkedList.AddLast(Solitaire.tableau[num2 - pileType.tablePileType1].Pop());
					}
				}
				break;
			}
		}
		switch (num)
		{
		case pileType.deckPileType:
			{
				int num3 = this.numberOfCards.Last.Value;
				if (num3 == 1)
				{
					// Card face is restored from isFlipInFrom before the card returns to its
					// source pile.
					linkedList.Last.Value.setFace(this.isFlipInFrom.Last.Value);
					Solitaire.deckPile.AddCard(linkedList.Last.Value);
				}
				else
				{
					for (; num3 > 0; num3--)
					{
						linkedList.First.Value.setFace(this.isFlipInFrom.Last.Value);

						Solitaire.deckPile.AddCard(linkedList.First.Value);
						linkedList.RemoveFirst();
					}
				}
				break;
			}
		case pileType.discardPileType:
		{
			int num3 = this.numberOfCards.Last.Value;
			if (num3 >= 0)
			{
				// In draw-three mode, putting cards back on the discard pile also raises numberShow by one.
				if(Solitaire.mode == (int)modeType.draw3)
					Solitaire.numberShow++;
				for (; num3 > 0; num3--)
				{
					linkedList.First.Value.setFace(this.isFlipInFrom.Last.Value);

                    Solitaire.discardPile.AddCard(linkedList.First.Value);
					linkedList.RemoveFirst();
				}
			}
			break;
		}
			case pileType.suitPileType1:
			case pileType.suitPileType2:
			case pileType.suitPileType3:
			case pileType.suitPileType4:
                linkedList.Last.Value.setFace(this.isFlipInFrom.Last.Value);
                Solitaire.suitPile[num - pileType.suitPileType1].AddCard(linkedList.Last.Value);
			break;
			case pileType.tablePileType1:
			case pileType.tablePileType2:
			case pileType.tablePileType3:
			case pileType.tablePileType4:
			case pileType.tablePileType5:
			case pileType.tablePileType6:
			case pileType.tablePileType7:
			{
				int num3 = this.numberOfCards.Last.Value;
				if (num3 == 1)
				{
					linkedList.Last.Value.setFace(this.isFlipInFrom.Last.Value);

					// lastCardFace 1 means the move uncovered and turned a card, so the source's
					// top is turned back before the moved cards return.
					if(this.lastCardFace.Last.Value == 1 && Solitaire.tableau[num - pileType.tablePileType1].Count() > 0)
					{
						Solitaire.tableau[num - pileType.tablePileType1].Top().Flip();
						Debug.Log("flipped");
					}
					Solitaire.tableau[num - pileType.tablePileType1].AddCard(linkedList.Last.Value);
				}
				else
				{
					if(this.lastCardFace.Last.Value == 1 && Solitaire.tableau[num - pileType.tablePileType1].Count() > 0)
					{
						Solitaire.tableau[num - pileType.tablePileType1].Top().Flip();
						Debug.Log("flippedNOW");
					}
					for (; num3 > 0; num3--)
					{
						linkedList.First.Value.setFace(this.isFlipInFrom.Last.Value);

						Solitaire.tableau[num - pileType.tablePileType1].AddCard(linkedList.Last.Value);
						linkedList.RemoveLast();
					}
				}
				break;
			}
		}
		// The per-move entries are removed only now because both switches read their Last values.
		this.isFlipInFrom.RemoveLast();
		this.isFlipInTo.RemoveLast();
		this.numberOfCards.RemoveLast();
		this.lastCardFace.RemoveLast();
	}

	public void SaveData()
	{
		// Each list is saved as a JSON array of ints under its own key; LoadData reads the same
		// keys, so keys must stay in sync.
		AppPrefs.SetString ("UNDOfrom", MiniJsonExtensions.toJson (this.GetJsonList (this.from)));
		AppPrefs.SetString ("UNDOto", MiniJsonExtensions.toJson (this.GetJsonList (this.to)));
		AppPrefs.SetString ("UNDOifif", MiniJsonExtensions.toJson (this.GetJsonList (this.isFlipInFrom)));
		AppPrefs.SetString ("UNDOifit", MiniJsonExtensions.toJson (this.GetJsonList (this.isFlipInTo)));
		AppPrefs.SetString ("UNDOnoc", MiniJsonExtensions.toJson (this.GetJsonList (this.numberOfCards)));
		AppPrefs.SetString ("UNDOlcf", MiniJsonExtensions.toJson (this.GetJsonList (this.lastCardFace)));
	}

	public void LoadData()
	{
		this.from = this.GetPileTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOfrom")));
		this.to = this.GetPileTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOto")));
		this.isFlipInFrom = this.GetIntTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOifif")));
		this.isFlipInTo = this.GetIntTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOifit")));
		this.numberOfCards = this.GetIntTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOnoc")));
		this.lastCardFace = this.GetIntTypeList (MiniJsonExtensions.arrayListFromJson(AppPrefs.GetString("UNDOlcf")));
	}

	public List<object> GetJsonList(LinkedList<int> list)
	{
		List<object> list2 = new List<object>();
		for (LinkedListNode<int> linkedListNode = list.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
		{
			list2.Add(linkedListNode.Value);
		}
		return list2;
	}

	public List<object> GetJsonList(LinkedList<pileType> list)
	{
		List<object> list2 = new List<object>();
		for (LinkedListNode<pileType> linkedListNode = list.First; linkedListNode != null; linkedListNode = linkedListNode.Next)
		{
			list2.Add((int)linkedListNode.Value);
		}
		return list2;
	}

	public LinkedList<pileType> GetPileTypeList(List<object> jsonList)
	{
		LinkedList<pileType> linkedList = new LinkedList<pileType>();
		for (int i = 0; i < jsonList.Count; i++)
		{
			// Each element is parsed through ToString, so an entry that is not an integer throws
			// FormatException.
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

	public LinkedList<pileType> from;

	public LinkedList<pileType> to;

	public LinkedList<int> isFlipInFrom;

	public LinkedList<int> isFlipInTo;

	public LinkedList<int> numberOfCards;

	public LinkedList<int> lastCardFace;
}
