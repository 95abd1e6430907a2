using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BlackHole.Player;
using UnityEngine.UI;

public class DebugUI : MonoBehaviour
{
    public Button upgradeButton;
    private PlayerHoleCtrl playerHoleCtrl;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Polls every 0.1 seconds until an object named "Player" exists, then takes the PlayerHoleCtrl
    /// from its first child; it waits forever if that object never appears.
    /// </summary>
    IEnumerator FindPlayerHoleScript()
    {
        GameObject player = null;
        while(player == null)
        {    
            player = GameObject.Find("Player");
            yield return new WaitForSeconds(0.1f);
        }   
        playerHoleCtrl = player.transform.GetChild(0).GetComponent<PlayerHoleCtrl>();
    }
}
