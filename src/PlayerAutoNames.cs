/// <summary>
/// Name table row; DataManager keeps only the dictionary keys as RandomName.
/// </summary>
public class PlayerAutoNames
{
	public string PlayerName;
}
