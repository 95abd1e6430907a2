/// <summary>
/// One entry of the AI rank list held in DataManager.PlayerRankData.
/// </summary>
public class PlayerRankData
{
	public int rankID;
	public string playerName;
	public string levelScore;
	public string levelAdd;
}
