/// <summary>
/// Dynamic car table row, loaded by DataManager.InitCarData into CarData.
/// </summary>
public class DynamicCar
{
	public string ID;
	public int InitialTime;
	public int RefreshTime;
	public string SpawnPoint;
	public double Speed;
}
