/// <summary>
/// Keeps one restart count in a static field, shared across scenes for the life of the process.
/// </summary>
public static class LevelRestartsCounter
{
	private static int numberOfRestarts = 0;

	public static void restartsToZero()
	{
		numberOfRestarts = 0;
	}

	public static void addRestart()
	{
		numberOfRestarts ++;
	}

	public static int getRestarts()
	{
		return numberOfRestarts;
	}
}
