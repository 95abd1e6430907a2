/// <summary>
/// Per-level hole settings, keyed by Level in DataSetter's playerHoleDict.
/// </summary>
public class PlayerHole
{
	public string Level;
	public int RequiredScore;
	public double Radius;
	public double Speed;
	public int Score;
	public double CamDistanceScale;
}
