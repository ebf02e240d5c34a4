/// <summary>
/// Game over screen state: whether the level that ended was won.
/// </summary>
public class GameOverC {
	public static bool bWin = false;
}
