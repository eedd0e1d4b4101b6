// Stand-in for the bought screen blood effect: it keeps the amounts the game sets; there is no
// renderer to draw them.
public class BleedBehavior : UnityEngine.MonoBehaviour
{
	public static float BloodAmount;
	public static float minBloodAmount;
}
