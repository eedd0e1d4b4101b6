/// <summary>
/// The player's saved data, shared by every scene.
/// </summary>
public class SaveData {

	public	static bool[]	DozerData = new bool[10];	// one flag per capsule
	public	static int	Attack = 1;
	public	static int	Defense = 0;
	public	static int	Hp = 100;
	public	static bool	bSe = true;	// sound effects on
}
