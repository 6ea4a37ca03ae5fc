/// <summary>
/// Two values, BOY and GIRL, selecting one of two characters.
/// </summary>
public enum CurrentCharacter {
	BOY,
	GIRL
}
