public enum TurnDirection {
	Left,
	Right
}
