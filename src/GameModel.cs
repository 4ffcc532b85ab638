/// <summary>
/// How a polygon's sides are coloured: RandomColor takes the whole palette, the others a few
/// palette colours repeated round the sides.
/// </summary>
public enum GameModel {
	SameColor,
	DifferentColor,
	RandomColor
}
