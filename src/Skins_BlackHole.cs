/// <summary>
/// Skin table row. IsUnlocked is overwritten from server goods counts, and an
/// UnlockCond_SingleHighestRank_Classic of -1 disables the rank unlock.
/// </summary>
public class Skins_BlackHole{

	public string ID;
	public string UIName;
	public string UnlockCond_Text;
	public string FileName_UI;
	public string FileName_BlackHole;
	public string SkinColor;
	public double OffsetDistanceZ;
	public int IsUnlocked;
	public int UnlockCond_StoreComment;
	
	public int UnlockCond_SingleHighestRank_Classic;
	public int UnlockCond_SingleScore_SinglePlayer;
	public int UnlockCond_GlobalScore;


	
}
