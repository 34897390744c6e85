/// <summary>
/// The kinds of story link; TURN and ARROW name the same turn-to link (BBStoryLink reports ARROW,
/// BBLayoutLinkManager maps TURN to the arrow image).
/// </summary>
public enum BBLinkType {
	TURN,
	ARROW = TURN,
	BLOCK,
	ROLL,
	SKILL,
	STAT,
	COMBAT,
	TRADE
}
