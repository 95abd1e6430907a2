/// <summary>
/// Scene record pairing a SceneID with a Prefabs string array.
/// </summary>
public class Scene_Multi
{
	public string SceneID;
	public string[] Prefabs;
}
