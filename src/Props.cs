/// <summary>
/// Prop row with ID, Name, ConsumeLevel and Score; DataSetter keys it by ID.
/// </summary>
public class Props
{
	public string ID;
	public string Name;
	public int ConsumeLevel;
	public int Score;
}
