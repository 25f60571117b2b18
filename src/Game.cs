// The statics that these menus hand to the game and loading scenes, which are not part of this code.

public class Game
{
	public enum OperMode { Throw, SightStar }

	public static OperMode operMode;
}

public class StageGame
{
	// The stage to play, counted from 0.
	public static int LevelIndex;
}

public class Loading
{
	// Which scene the loading scene goes on to.
	public static int type;
}
