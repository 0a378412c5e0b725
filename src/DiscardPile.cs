using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class DiscardPile : CardPile {

    public static int xdist = 15;
    public DiscardPile(int x, int y) : base(x, y) {
	}

	//Overridden the original function in order to reverse a card
	//before placing it down on the discard pile.
 	public override void AddCard(Card aCard) {

     	// Every card on the discard pile is face up, whatever state it arrived in.
     	if (!aCard.FaceUp())
			aCard.Flip();

     	base.AddCard(aCard);
 	}

    //Overridden the original function in order to pop a card in
    //discard pile before a suit pile if possible
    public override bool Select(int tx, int ty) {
         if (Empty())
	     	return false;
        
        Card topCard = Top();
	 	
       // Foundations are tried before tableaux, so a card that fits both goes to a suit pile.
       for (int i = 0; i < Solitaire.no_suit_piles; i++)
	 	{
	   		if ( Solitaire.suitPile[i].CanTake(topCard) )
	   		{
	     		// Pop card from discard pile then add it to suit pile
	     		Solitaire.suitPile[i].AddCard(Pop());
                Debug.Log("aaaaa" + (pileType.suitPileType1 + i));
                Solitaire.moveUndo.from.AddLast(pileType.discardPileType);
                // Suit pile i maps to pileType value 2+i, and tableau i to 6+i. Undo uses these
                // values to find the piles.
                Solitaire.moveUndo.to.AddLast(pileType.suitPileType1 + i);
                Solitaire.moveUndo.isFlipInFrom.AddLast(1);
                Solitaire.moveUndo.isFlipInTo.AddLast(1);            
                Solitaire.moveUndo.numberOfCards.AddLast(1);
                Solitaire.moveUndo.lastCardFace.AddLast(0);

                return true;
	   		}
	 	}

            
	 	//Check if topCard(the card on top of the discard pile)
	 	//can take to a tableau pile
	 	for (int i = 0; i < Solitaire.no_table_piles; i++)
	 	{
	   		if ( Solitaire.tableau[i].CanTake(Top()) )
	   		{
	     		// Pop the card
	     		Solitaire.tableau[i].AddCard(Pop());
                Debug.Log("aaaaabbbb" + (pileType.tablePileType1 + i));
                Solitaire.moveUndo.from.AddLast(pileType.discardPileType);
                Solitaire.moveUndo.to.AddLast(pileType.tablePileType1 + i);
                Solitaire.moveUndo.isFlipInFrom.AddLast(1);
                Solitaire.moveUndo.isFlipInTo.AddLast(1);
                Solitaire.moveUndo.numberOfCards.AddLast(1);
                Solitaire.moveUndo.lastCardFace.AddLast(0);
                return true;
	   		}
	 	}

       return false;
    }
   
    //Re-default function
    //Draw a pile of card at point[x, y] 
    public override void Draw()
    {
        if (Empty())
        {
            GUI.DrawTexture(new Rect(x, y, Card.width, Card.height), ImageDrawer.GetRed());
        }
        else
        {
            if (Solitaire.mode == (int)modeType.draw1)
            {
                Top().Draw(x, y);
            }
            else
            {
                int tempX = x;
                // The fan always starts at x-2*xdist. With three or more cards the top card is at
                // x; with fewer cards it sits further left. With xdist 15, the leftmost card is at
                // x-30.
                if (cardList.Count > 2)
                {
                    // numberShow limits how many of the last three cards are drawn, so the fan
                    // shrinks as cards are taken.
                    if (Solitaire.numberShow > 2)
                        cardList.Last.Previous.Previous.Value.Draw(tempX - 2*xdist, y);
                    if (Solitaire.numberShow > 1)
                        cardList.Last.Previous.Value.Draw(tempX - 1*xdist, y);
                    if (Solitaire.numberShow > 0)
                        cardList.Last.Value.Draw(tempX, y);
                }
                else if (cardList.Count > 1)
                {
                    if (Solitaire.numberShow > 1)
                        cardList.Last.Previous.Value.Draw(tempX - 2 * xdist, y);
                    if (Solitaire.numberShow > 0)
                        cardList.Last.Value.Draw(tempX - 1 * xdist, y);
                }
                else if (Solitaire.numberShow > 0)
                    cardList.Last.Value.Draw(tempX - 2* xdist, y);



            }
        }
    }

    //This function is called when the user presses the mouse's
    //button in order to to drag a card from the discard pile.
    //Overridden the orignial function.
    public override CardPile TouchBegan(int tx, int ty) {
 	 	if (Empty())
 	   		return null;
 
 	 // The card leaves the pile while dragged, so in draw-three mode the fan shows one fewer.
 	 Card topCard = Pop();// Pop the top of the discard pile
    if(Solitaire.mode == (int)modeType.draw3)
    {
        Solitaire.numberShow--;
    }
 	 
 	 DragPile newPile = new DragPile(x, y); // Create a drag pile holding the card
 	 newPile.AddCard( topCard );
 	 // parent lets the drag pile send the card back here when no target takes it.
 	 newPile.parent = this;
     // The drag pile becomes the touch target, so this pile's TouchMoved and TouchEnded stay
     // empty.
     return newPile.TouchBegan(tx, ty);
     }
     
     //Overridden the original function in order to do nothing,
     //because the drag pile handles the movement.
     public override void TouchMoved(int tx, int ty) {
     }
     
     //Overridden the original function in order to do nothing,
     //because the drag pile handles the release.
     public override void TouchEnded(int tx, int ty) {
         return;
     }

    //When the game's hint mode is on. On this mode, the game itself
    //will show the next possible move
    public IEnumerator CheckHint()
    {
        bool running = true;
        while (running)
        {
            //Try to popup top card of deck 
            Card topCardCheckHint = Empty() ? null : Top();

            //Select the popuped card
            if (topCardCheckHint != null)
            {
                topCardCheckHint.isSelected = true;
            }

            //Check loop and blink previous card if possible
            if (this.Select(0, 0))
            {
                Solitaire.checkingHint++;
                //Have no peek card is selected before, add the position in loop to hint list
                if (Solitaire.currentHint == -1)
                {
                    Solitaire.hints.Add(Solitaire.checkingHint);
                    Solitaire.hintCounter++;
                }
                else if (Solitaire.hints[Solitaire.currentHint] == Solitaire.checkingHint)
                {
                    //Blink the selected previous card
                    yield return new WaitForSeconds(0.5f);
                }
                Solitaire.undo();
            }
            running = false;
            //Deselect the card which is selected previously
            if (topCardCheckHint != null)
            {
                topCardCheckHint.isSelected = false;
            }
        }
        yield return 0;
    }

};
