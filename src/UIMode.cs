/// <summary>
/// What the in-game GUI is showing: Game while the level is played, End once it is over.
/// </summary>
public enum UIMode {
	Game,
	End
}
