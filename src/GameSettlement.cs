/// <summary>
/// Plain record pairing a Ranking string with an Integral count.
/// </summary>
public class GameSettlement
{
	public string Ranking;
	public int Integral; 
}
