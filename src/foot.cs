/// <summary>
/// The states of a FootBall_Gardien.
/// </summary>
public enum foot {
	off, Runne, Centre, Corner, Goalkick, Penalty, Special, Touche, tacle, down
}
