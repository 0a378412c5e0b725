using UnityEngine;

/// <summary>
/// The game's pictures, filled in by the scene. It is ready in Awake, because Solitaire.Start
/// reads the card's size from GetImage(0, 0).
/// </summary>
public class ImageDrawer : MonoBehaviour
{
	private static ImageDrawer instance;
	// The 52 card faces, thirteen a suit in Card's suit order, ace to king.
	public Texture[] cardFaces;
	// The five card backs that Solitaire.cardType picks.
	public Texture[] cardBacks;
	// The five backgrounds that Solitaire.backGround picks.
	public Texture[] backgrounds;
	// The marks of an empty pile and of an empty foundation.
	public Texture emptyPile, emptySuitPile;
	// The hint's highlight behind a card.
	public Texture selectedEffect;

	void Awake()
	{
		instance = this;
	}

	public static Texture GetImage(int suit, int rank)
	{
		return instance.cardFaces[suit * (Card.king + 1) + rank];
	}

	public static Texture GetYellow(int cardType)
	{
		return instance.cardBacks[cardType];
	}

	public static Texture GetBackground(int backGround)
	{
		return instance.backgrounds[backGround];
	}

	public static Texture GetRed()
	{
		return instance.emptyPile;
	}

	public static Texture GetBlack()
	{
		return instance.emptySuitPile;
	}

	public static Texture GetSelectedEffect()
	{
		return instance.selectedEffect;
	}
}
