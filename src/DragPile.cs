using UnityEngine;

// The cards that a touch has lifted off a pile. They follow the touch, and go to a pile that takes
// them or back to the pile they came from.
public class DragPile : CardPile {
    // The pile the cards came from.
    public CardPile parent;
    // Where the touch holds the pile, from its corner.
    private int holdX, holdY;

    public DragPile(int x, int y) : base(x, y) {
    }

    public override CardPile TouchBegan(int tx, int ty) {
        holdX = tx - x;
        holdY = ty - y;
        return this;
    }

    public override void TouchMoved(int tx, int ty) {
        x = tx - holdX;
        y = ty - holdY;
    }

    // The first other pile under the touch that takes the cards gets them; else they go back.
    public override void TouchEnded(int tx, int ty) {
        foreach (CardPile pile in Solitaire.allPiles) {
            if (pile != parent && pile.Includes(tx, ty) && Takes(pile)) {
                MoveTo(pile);
                return;
            }
        }
        GoBack();
    }

    // The first other pile that takes the cards gets them. allPiles holds the suit piles before
    // the tableau, so a foundation comes first.
    public override bool Select(int tx, int ty) {
        foreach (CardPile pile in Solitaire.allPiles) {
            if (pile != parent && Takes(pile)) {
                MoveTo(pile);
                return true;
            }
        }
        GoBack();
        return false;
    }

    // A suit pile takes one card only.
    private bool Takes(CardPile pile) {
        return pile.CanTake(Bottom()) && (Count() == 1 || !(pile is SuitPile));
    }

    // Moves the cards in their order, turns up the tableau card they uncover, records the move for
    // undo in all six lists, scores it and counts it.
    private void MoveTo(CardPile target) {
        int count = Count();
        MoveCardsToPile(target, 0);
        int turned = 0;
        if (parent is TablePile && !parent.Empty() && !parent.Top().FaceUp()) {
            parent.Top().Flip();
            turned = 1;
        }
        Solitaire.moveUndo.from.AddLast((pileType)Solitaire.GetPileTypeForUndo(parent));
        Solitaire.moveUndo.to.AddLast((pileType)Solitaire.GetPileTypeForUndo(target));
        Solitaire.moveUndo.isFlipInFrom.AddLast(1);
        Solitaire.moveUndo.isFlipInTo.AddLast(1);
        Solitaire.moveUndo.numberOfCards.AddLast(count);
        Solitaire.moveUndo.lastCardFace.AddLast(turned);
        Solitaire.CardMoved(parent, target);
        if (!Solitaire.checkHint) {
            Solitaire.moves++;
        }
    }

    // The cards return in their order; on the discard pile this also gives the Draw Three fan its
    // card back. Nothing is recorded or counted.
    private void GoBack() {
        MoveCardsToPile(parent, 0);
    }

    // Fanned down as a tableau pile draws them, so that a dragged run shows whole.
    public override void Draw() {
        int num = y;
        foreach (Card card in cardList) {
            card.Draw(x, num);
            num += TablePile.ydist;
        }
    }
};
