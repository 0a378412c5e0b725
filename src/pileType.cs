/// <summary>
/// Numbers every pile for undo records: deck 0, discard 1, foundations 2 to 5, tableau 6 to 12, so
/// a pile's index is its value minus the first value in its group.
/// </summary>
public enum pileType
{
	deckPileType = 0,
	discardPileType = 1,
	suitPileType1 = 2,
	suitPileType2 = 3,
	suitPileType3 = 4,
	suitPileType4 = 5,
	tablePileType1 = 6,
	tablePileType2 = 7,
	tablePileType3 = 8,
	tablePileType4 = 9,
	tablePileType5 = 10,
	tablePileType6 = 11,
	tablePileType7 = 12
}
