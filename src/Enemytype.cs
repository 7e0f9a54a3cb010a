/// <summary>
/// Three enemy kinds; Normal comes first, so it is the default value.
/// </summary>
public enum Enemytype {
	Normal,
	Teleport,
	Tank
}
