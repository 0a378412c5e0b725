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
		int num = (int)this.typeFrom();
		this.from.RemoveLast();
		int num2 = (int)this.typeto();
		this.to.RemoveLast();

        Debug.Log("t value " + num2);
        Debug.Log("f value " + num);

		LinkedList<Card> linkedList = new LinkedList<Card>();

		switch (num2)
		{
		case 0:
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
		case 1:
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
			case 2:
			case 3:
			case 4:
			case 5:
                linkedList.AddLast(Solitaire.suitPile[num2 - 2].Pop());
			break;
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			{
				int num3 = this.numberOfCards.Last.Value;
				if (num3 == 1)
                    linkedList.AddLast(Solitaire.tableau[num2 - 6].Pop());
				else
				{
					for (; num3 > 0; num3--)
					{
                        linkedList.AddLast(Solitaire.tableau[num2 - 6].Pop());
					}
				}
				break;
			}
		}
		switch (num)
		{
		case 0:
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
		case 1:
		{
			int num3 = this.numberOfCards.Last.Value;
			if (num3 >= 0)
			{
				// In mode 1, putting cards back on the discard pile also raises numberShow by one.
				if(Solitaire.mode == 1)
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
			case 2:
			case 3:
			case 4:
			case 5:
                linkedList.Last.Value.setFace(this.isFlipInFrom.Last.Value);
                Solitaire.suitPile[num - 2].AddCard(linkedList.Last.Value);
			break;
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			{
				int num3 = this.numberOfCards.Last.Value;
				if (num3 == 1)
				{
					linkedList.Last.Value.setFace(this.isFlipInFrom.Last.Value);

					// lastCardFace 1 means the move uncovered and turned a card, so the source's
					// top is turned back before the moved cards return.
					if(this.lastCardFace.Last.Value == 1 && Solitaire.tableau[num - 6].Count() > 0)
					{
						Solitaire.tableau[num - 6].Top().Flip();
						Debug.Log("flipped");
					}
					Solitaire.tableau[num - 6].AddCard(linkedList.Last.Value);
				}
				else
				{
					if(this.lastCardFace.Last.Value == 1 && Solitaire.tableau[num - 6].Count() > 0)
					{
						Solitaire.tableau[num - 6].Top().Flip();
						Debug.Log("flippedNOW");
					}
					for (; num3 > 0; num3--)
					{
						linkedList.First.Value.setFace(this.isFlipInFrom.Last.Value);

						Solitaire.tableau[num - 6].AddCard(linkedList.Last.Value);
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
