using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class DeckPile : CardPile {
     //Change the original function in order to create a deck
     //with 52 cards randomly.
     public  DeckPile(int x, int y) : base(x, y)
     {
        CardPile temp = new CardPile(0, 0);
        int amount = 0;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j <= Card.king; j++)
            {
                temp.AddCard(new Card(i, j));
                amount++;
            }
        }
        for (; amount > 0; amount--)
        {
            // Range with int arguments excludes the maximum, so this picks one of the remaining
            // cards. There are 52 choices first, then 51, and so on, which gives a uniform
            // shuffle.
            int between = UnityEngine.Random.Range(0, amount);

            this.AddCard(temp.RemoveCard(between));
        }
    }
     
     //Overridden the original function in order to return the cards
     //of the discard pile when the deck is empty, or to draw cards
     //onto the discard pile otherwise
     public override bool Select(int tx, int ty) {
        
        if (Empty())
        {
            SoundPlay.PlayNewGame();
            int count = 0;
            // Popping the discard pile and pushing each card onto the deck reverses the order, so
            // the earliest-drawn card is back on top. Flip turns each card face down again, since
            // the discard pile keeps cards face up.
            while (!Solitaire.discardPile.Empty())
            {
                count++;
                this.AddCard(Solitaire.discardPile.Pop());
                Top().Flip();
            }
            Solitaire.moveUndo.from.AddLast(pileType.discardPileType);
            Solitaire.moveUndo.to.AddLast(pileType.deckPileType);
            Solitaire.moveUndo.isFlipInFrom.AddLast(1);
            Solitaire.moveUndo.isFlipInTo.AddLast(0);
            // A recycle is undone as one step covering every returned card. On an empty discard it
            // records a count of zero.
            Solitaire.moveUndo.numberOfCards.AddLast(count);
            Solitaire.moveUndo.lastCardFace.AddLast(0);
            
            // Recycling the deck costs 10 points even if nothing came back.
            Solitaire.AddScore(-10);
        }
        else
        {
            if (Solitaire.mode == (int)modeType.draw1)
            {
                Solitaire.discardPile.AddCard(Pop());

                Solitaire.moveUndo.from.AddLast(pileType.deckPileType);
                Solitaire.moveUndo.to.AddLast(pileType.discardPileType);
                Solitaire.moveUndo.isFlipInFrom.AddLast(0);
                Solitaire.moveUndo.isFlipInTo.AddLast(1);
                Solitaire.moveUndo.numberOfCards.AddLast(1);
                Solitaire.moveUndo.lastCardFace.AddLast(0);
            }
            else
            {
                int count = 0;
                Solitaire.discardPile.AddCard(Pop());
                // numberShow ends as the number of cards actually drawn. With two cards left in
                // the deck, it becomes 2.
                Solitaire.numberShow = 1;
                count++;
                if (!Empty())
                {
                    Solitaire.discardPile.AddCard(Pop());
                    Solitaire.numberShow = 2;
                    count++;
                }
                if (!Empty())
                {
                    Solitaire.discardPile.AddCard(Pop());
                    Solitaire.numberShow = 3;
                    count++;
                }

                Solitaire.moveUndo.from.AddLast(pileType.deckPileType);
                Solitaire.moveUndo.to.AddLast(pileType.discardPileType);
                Solitaire.moveUndo.isFlipInFrom.AddLast(0);
                Solitaire.moveUndo.isFlipInTo.AddLast(1);
                Solitaire.moveUndo.numberOfCards.AddLast(count);
                Solitaire.moveUndo.lastCardFace.AddLast(0);
            }

        }

        // Hint probes call this too, so they must not count as player moves.
        if(!Solitaire.checkHint)
        {
            Solitaire.moves++;
        }
        
        return true;
     }
     
     //This function is called when the user presses the mouse's
     //button on the deck. Overridden the orignial function.
     public override CardPile TouchBegan(int tx, int ty)
     {
          return this;
     }
     
     //Overridden the original function in order to do nothing,
     //because the deck is not draged to another pile.
     public override void TouchMoved(int tx, int ty) {
     }

     //When the player releases the mouse's button,
     //the deck is selected in order to draw cards or
     //to return the cards of the discard pile.
     public override void TouchEnded(int tx, int ty) {
         Select(tx, ty);
     }

    //When the game's hint mode is on. On this mode, the game itself
    //will show the next possible move
    public IEnumerator CheckHint()
    {
        bool running = true;
        // The loop body runs once, because running is cleared before the end of the first pass.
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
            if (!Empty())
            {
                // A non-empty deck is always a possible move, so it takes the next hint slot.
                Solitaire.checkingHint++;
                //Have no peek card is selected before, add the position in loop to hint list
                if (Solitaire.currentHint == -1)
                {
                    Solitaire.hints.Add(Solitaire.checkingHint);
                    Solitaire.hintCounter++;
                }
                else if(Solitaire.hints[Solitaire.currentHint] == Solitaire.checkingHint)
                {
                    //Blink the selected previous card
                    yield return new WaitForSeconds(0.3f);
                    // The blink is 0.3 s on, 0.1 s off, then 0.3 s on.
                    if (topCardCheckHint != null)
                    {
                        topCardCheckHint.isSelected = false;
                    }
                    yield return new WaitForSeconds(0.1f);
                    if (topCardCheckHint != null)
                    {
                        topCardCheckHint.isSelected = true;
                    }
                    yield return new WaitForSeconds(0.3f);
                }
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
