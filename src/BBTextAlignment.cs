/// <summary>
/// How a laid-out line places its words.
/// </summary>
public enum BBTextAlignment {
	LEFT,
	CENTER,
	JUSTIFY
}
