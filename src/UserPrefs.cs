/// <summary>
/// The player's choices and progress: the input mode (accelerometerFactor 2 touch, 1 tilt), the
/// episode and level being played, the lion shown in the store, which lions are unlocked, and the
/// coins.
/// </summary>
public class UserPrefs {

	public static int accelerometerFactor = 2;
	public static int currentEpisode = 1;
	public static int currentLevel = 1;
	public static int currentVehicle = 0;
	public static bool[] vehicleUnlockArray = new bool[3] {true, false, false};
	public static int totalCoins = 0;
}
