/// <summary>
/// The draw modes, as the ints that Solitaire.mode and the saved "mode" hold: 0 draws one card,
/// 1 draws three.
/// </summary>
public enum modeType
{
	draw1 = 0,
	draw3 = 1
}
