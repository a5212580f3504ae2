/// <summary>
/// The fifteen kinds of alien; Constants holds the speed, money and health of each.
/// </summary>
public enum AlienName {
	Alien1,
	Alien2,
	Alien3,
	Alien4,
	Alien5,
	Alien6,
	Alien7,
	Alien8,
	Alien9,
	Alien10,
	Alien11,
	Alien12,
	Alien13,
	Alien14,
	Alien15
}
