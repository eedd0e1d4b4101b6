/// <summary>
/// Distinguishes projective weapons from missile weapons; also marked serializable like
/// WeaponStatus.
/// </summary>
[System.Serializable]
public enum WeaponType
{
	projective,
	missile,
}
