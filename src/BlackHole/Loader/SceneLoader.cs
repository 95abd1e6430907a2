using System.Collections;
using BlackHole.Global;
using BlackHole.Managers;
using BlackHole.SceneObject;
using BlackHole.Tools;
using QFramework;
using UnityEngine;

namespace BlackHole.Loader
{
    /// <summary>
    /// After a scene (re)load, builds the scene's prefabs from its config row, one per frame,
    /// behind the loading view, counting the consumable objects it brings in.
    /// </summary>
    public class SceneLoader : MonoSingleton<SceneLoader>
    {
        public void StartLoad(SceneType type)
        {
            StartCoroutine(LoadScenePrefabs(type));
        }

        private IEnumerator LoadScenePrefabs(SceneType type)
        {
            Singleton<DataManager>.Instance.LoadedSceneObjs = 0;
            string[] prefabs = GetScenePrefabs(type);
            int count = prefabs == null ? 0 : prefabs.Length;

            for (int i = 0; i < count; i++)
            {
                GameObject go = Instantiate(ResManager.LoadRes<GameObject>(ResType.ScenePrefab, prefabs[i]));
                go.name = prefabs[i];
                Singleton<DataManager>.Instance.LoadedSceneObjs += go.GetComponentsInChildren<ObjBase>(true).Length;
                MonoSingleton<SceneChangeManager>.Instance.ChangeLoadProgress((i + 1f) / count);
                yield return null;
            }

            MonoSingleton<SceneChangeManager>.Instance.CloseLoadingView();
        }

        /// <summary>
        /// Single reads Scene_Single, Classic and Battle read Scene_Multi; the row is the one whose
        /// SceneID is the scene name. No row gives null.
        /// </summary>
        private string[] GetScenePrefabs(SceneType type)
        {
            switch (type)
            {
                case SceneType.Single:
                    foreach (Scene_Single row in JsonTools.LoadAllJsonData<Scene_Single>().Values)
                    {
                        if (row.SceneID == AppConst.singleSceneName)
                        {
                            return row.Prefabs;
                        }
                    }
                    break;
                case SceneType.Classic:
                    return GetMultiScenePrefabs(AppConst.classicSceneName);
                case SceneType.Battle:
                    return GetMultiScenePrefabs(AppConst.battleSceneName);
                default:
                    break;
            }
            return null;
        }

        private string[] GetMultiScenePrefabs(string sceneName)
        {
            foreach (Scene_Multi row in JsonTools.LoadAllJsonData<Scene_Multi>().Values)
            {
                if (row.SceneID == sceneName)
                {
                    return row.Prefabs;
                }
            }
            return null;
        }
    }
}
