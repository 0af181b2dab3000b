/// <summary>
/// Game-wide values: the food left per level, indexed [episode-1, level-1] (Wheels4Control fills it
/// on Start), the whip mode and the lion's walk speed in units per second.
/// </summary>
public class Constants {

	public static int[,] totalFoodPerLevel;
	public static bool isWhip = false;
	public static float walkSpeed = 10f;
}
