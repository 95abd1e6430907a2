/*
 * Spawns each car listed in DataManager's CarData from "CarPool" under a child point of this
 * object, after that car's InitialTime. Each spawned car is renamed to its id, reset onto the
 * point and given CarSelfCtrl. When CarDespawnCtrl despawns a car, it calls WaitForRespawn with
 * the car's name, which spawns the same id again after RefreshTime. Because DataManager and
 * CarSelfCtrl look cars up by object name, renaming to the id is what ties a pooled instance back
 * to its data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using BlackHole.Global;
using PathologicalGames;
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.SceneObject;

namespace BlackHole.Car
{
    public class CarSpawnCtrl : MonoSingleton<CarSpawnCtrl>
    {
        /// <summary>
        /// Maps a spawn point's child name to its end point's child name. GetEndPoint is the only
        /// reader, and a start point missing from the map throws KeyNotFoundException there.
        /// </summary>
        Dictionary<string, string> startEndPoints = new Dictionary<string, string>();

        CarSpawnCtrl()
        {

        }

        private void Start()
        {
            AddPointToDic();
            foreach (var item in Singleton<DataManager>.Instance.CarData)
            {
                // transform.Find searches direct children only, so SpawnPoint must name an
                // immediate child of this object.
                Transform theTrans = GetParent(item.Value.SpawnPoint);
                StartCoroutine(CarSpawn(item.Key, item.Value.InitialTime, theTrans));
            }
        }

        private void AddPointToDic()
        {
            startEndPoints.Add("C1001", "C1006");
            startEndPoints.Add("C1003", "C1008");
            startEndPoints.Add("C1005", "C1002");
            startEndPoints.Add("C1007", "C1004");
        }

        Transform GetParent(string point)
        {
            return transform.Find(point);
        }

        Transform GetEndPoint(string startPoint)
        {
            string endPoint = startEndPoints[startPoint];
            return transform.Find(endPoint);
        }

        /// <summary>
        /// The wait loop runs stratTime + 1 times, because the test is &gt;= 0. For example,
        /// InitialTime 3 waits 4 seconds before the spawn.
        /// </summary>
        IEnumerator CarSpawn(string id, int stratTime, Transform pt)
        {
            while (stratTime >= 0)
            {
                stratTime--;
                yield return new WaitForSeconds(1);
            }

            Transform tempCar = PoolManager.Pools["CarPool"].Spawn(id, pt);
            yield return new WaitForEndOfFrame();
            // The name must equal the CarData key, because CarSelfCtrl and CarDespawnCtrl index
            // data by name.
            tempCar.name = id;
            // The pool spawns at the point's transform, and zeroing local position and rotation
            // puts the car exactly on the point, facing the same way.
            tempCar.localPosition = Vector3.zero;
            tempCar.localRotation = Quaternion.identity;

            tempCar.gameObject.AddComponent<CarSelfCtrl>();

            // CarDespawnCtrl removes only CarSelfCtrl and the agent, so the ObjBase added here is
            // not removed on despawn. CarRespawn does not add it.
            tempCar.gameObject.AddComponent<ObjBase>();
        }
        /// <summary>
        /// Called by CarDespawnCtrl with the despawned car's name. The respawn point comes from
        /// that car's SpawnPoint in CarData.
        /// </summary>
        public void WaitForRespawn(string id)
        {
            DynamicCar theCar = Singleton<DataManager>.Instance.CarData[id];

            StartCoroutine(CarRespawn(id, theCar.RefreshTime, GetParent(theCar.SpawnPoint)));
        }

        /// <summary>
        /// Uses the same counting as CarSpawn. A RefreshTime of 2 waits 3 seconds.
        /// </summary>
        private IEnumerator CarRespawn(string id, int gapTime, Transform parent)
        {
            while (gapTime >= 0)
            {
                gapTime--;
                yield return new WaitForSeconds(1);
            }

            Transform tempCar = PoolManager.Pools["CarPool"].Spawn(id, parent);
            yield return new WaitForEndOfFrame();
            tempCar.name = id;
            tempCar.localPosition = Vector3.zero;
            tempCar.localRotation = Quaternion.identity;
            tempCar.gameObject.AddComponent<CarSelfCtrl>();
        }
    }
}
