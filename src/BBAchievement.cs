using System.Collections;

/// <summary>
/// An achievement from the book's objects of type achievement or imageAchievement.
/// </summary>
public class BBAchievement
{
	public string gameID;
	/// <summary>
	/// "Title:Description".
	/// </summary>
	public string description;
	public string wallImage;
	
	public BBAchievement(Hashtable bookObject)
	{
		gameID=bookObject[BBConstants.BBGAMLKEY_GAMEID] as string;
		description=bookObject["description"] as string;
		wallImage=bookObject[BBConstants.BBGAMLKEY_FILE] as string;
	}
	
	/// <summary>
	/// The key a gained achievement is kept under.
	/// </summary>
	public static string idKeyWithAchievement(BBAchievement achievement)
	{
		return achievement.gameID;
	}
}
