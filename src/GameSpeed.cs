/// <summary>
/// Steps of the speeder button. OneX is the default (normal speed); GameManager maps the steps to
/// time scales 1, 1.5, 2 and 2.8.
/// </summary>
public enum GameSpeed {
	OneX,
	TwoX,
	FourX,
	EightX
}
