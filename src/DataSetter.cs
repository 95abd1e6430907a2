/*
 * Builds lookup dictionaries in Awake from the two public lists: playerHoleDict is keyed by Level
 * and propsDict by ID.
 */
using QFramework;
using System.Collections.Generic;

public class DataSetter : MonoSingleton<DataSetter>
{
    public List<PlayerHole> playerHoleList;
    public List<Props> propsList;

    public Dictionary<string, PlayerHole> playerHoleDict;
    public Dictionary<string, Props> propsDict;

    private void Awake()
    {
        playerHoleDict = new Dictionary<string, PlayerHole>();
        // Dictionary.Add throws ArgumentException on a duplicate key, so each Level and each ID
        // must be unique.
        for (int i = 0; i < playerHoleList.Count; i++)
        {
            playerHoleDict.Add(playerHoleList[i].Level, playerHoleList[i]);
        }

        propsDict = new Dictionary<string, Props>();
        for (int i = 0; i < propsList.Count; i++)
        {
            propsDict.Add(propsList[i].ID, propsList[i]);
        }
    }

    private void Start()
    {

    }

    private void Update()
    {
        
    }
}
