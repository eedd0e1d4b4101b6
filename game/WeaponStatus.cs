/// <summary>
/// Enumerates weapon states (none, idle, firing, reloading); marked serializable so values can be
/// stored.
/// </summary>
[System.Serializable]
public enum WeaponStatus
{
	none,
	idle,
	fire,
	reload,
}
