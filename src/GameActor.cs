/// <summary>
/// Who owns a Health: a placed weapon or an alien.
/// </summary>
public enum GameActor {
	Weapon,
	Alien
}
