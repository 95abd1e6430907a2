/*
 * Drives a pooled car straight ahead. Start adds a NavMeshAgent with obstacle avoidance off and
 * takes its speed from DataManager's CarData, keyed by the object name that CarSpawnCtrl sets to
 * the car id.
 */
using UnityEngine;
using UnityEngine.AI;
using BlackHole.Global;
using PathologicalGames;
using QFramework;
using BlackHole.Managers;

namespace BlackHole.Car
{
    public class CarSelfCtrl : MonoBehaviour
    {
        NavMeshAgent agent;


        private void Start()
        {
            agent = gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
            agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            agent.speed = (float)Singleton<DataManager>.Instance.CarData[name].Speed;
        }

        private void Update()
        {
            if (agent != null)
            {
                // Moves along the car's current facing at speed units per second, not toward a
                // destination.
                agent.Move(transform.forward * Time.deltaTime * agent.speed);
            }
        }
    }
}
