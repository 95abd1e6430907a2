/*
 * Sends any collider that enters this trigger back to "CarPool": its driving script and then its
 * NavMeshAgent are removed a frame apart, and CarSpawnCtrl is asked to respawn it by its object
 * name.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;
using BlackHole.Global;
using QFramework;

namespace BlackHole.Car
{
    public class CarDespawnCtrl : MonoBehaviour
    {
        void OnTriggerEnter(Collider other)
        {
            StartCoroutine(ResetObj(other));
        }

        private IEnumerator ResetObj(Collider other)
        {
            // CarSelfCtrl goes first so that its Update stops using the agent that is removed
            // next.
            Destroy(other.gameObject.GetComponent<CarSelfCtrl>());
            yield return new WaitForEndOfFrame();
            Destroy(other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>());
            yield return new WaitForEndOfFrame();
            PoolManager.Pools["CarPool"].Despawn(other.transform);
            MonoSingleton<CarSpawnCtrl>.Instance.WaitForRespawn(other.name);
        }
    }
}
