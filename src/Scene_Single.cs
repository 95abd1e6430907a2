/// <summary>
/// Same shape as Scene_Multi: a SceneID plus a Prefabs string array.
/// </summary>
public class Scene_Single
{
	public string SceneID;
	public string[] Prefabs;
	
	
	
}
