/*
 * Switches scenes for the game. LoadLevel maps a SceneType to a scene name and loads it
 * asynchronously behind the loading view, then runs an optional callback. BackToMainView loads the
 * loader scene. ReloadLevel stops all sound, shows the loading view, reloads the mode's scene and
 * then asks SceneLoader to start loading for that mode. The loading view is opened here but closed
 * only through CloseLoadingView, which the caller must invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using QFramework;
using BlackHole.Loader;
using ZallaVexFramework.UI;
using ZallaVexFramework.Singleton;
using BlackHole.Global;

namespace BlackHole.Managers{

	public class SceneChangeManager : MonoSingleton<SceneChangeManager> {
        private AsyncOperation _async;
        private readonly float _loadingSpeed = 1;
		private float _targetProgress = 1;


		private void Start(){
			// Renames the singleton's object so it is easy to find in the hierarchy.
			this.gameObject.name = "[SceneChangeManager]";
		}


        //异步加载场景
        public void LoadLevelAsync(string sceneName,SceneLoadedCallBack callback = null)
        {
			// A null or empty name returns before the loading view opens, so no callback runs.
			if(string.IsNullOrEmpty(sceneName)){
				return;
			}
            ShowLoadingView();
			StartCoroutine(LoadScene(sceneName, callback));   
        }

        /// <summary>
        /// Any other SceneType value does nothing, and the callback is not called.
        /// </summary>
        public void LoadLevel(SceneType type,SceneLoadedCallBack callBack = null){
			switch(type)
			{
				case SceneType.Single:
					LoadSingleLevel(callBack);
					break;
				case SceneType.Classic:
					LoadClassicLevel(callBack);
					break;
				case SceneType.Battle:
					LoadBattleLevel(callBack);
					break;
				default:
					break;
			}
		}

        private void LoadSingleLevel(SceneLoadedCallBack callback = null)
        {
            LoadLevelAsync(AppConst.singleSceneName, callback);
        }

        private void LoadClassicLevel(SceneLoadedCallBack callback = null)
        {
            LoadLevelAsync(AppConst.classicSceneName, callback);
        }

        private void LoadBattleLevel(SceneLoadedCallBack callback = null)
        {
            LoadLevelAsync(AppConst.battleSceneName, callback);
        }

		public void BackToMainView(BackToMainCallBack callBack = null){
			StartCoroutine(BackToMain(callBack));
		}

		/// <summary>
		/// Reloads the current mode's scene. Unlike LoadLevel, it takes no callback and ends by
		/// handing off to SceneLoader.
		/// </summary>
		public void ReloadLevel(SceneType type){
			switch(type){
				case SceneType.Single:
					StartCoroutine(ReloadLevelEnumerator(AppConst.singleSceneName,type));
					break;
				case SceneType.Classic:
					StartCoroutine(ReloadLevelEnumerator(AppConst.classicSceneName,type));
					break;
				case SceneType.Battle:
					StartCoroutine(ReloadLevelEnumerator(AppConst.battleSceneName,type));
					break;
				default:
					break;
			}
		}

        private IEnumerator LoadScene(string sceneName,SceneLoadedCallBack callback)
        {
            _async = SceneManager.LoadSceneAsync(sceneName);
            // Checks once per frame until the async load reports done, then runs the callback.
            while (!_async.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

			if(callback != null){
				callback();
			}
        }


		private IEnumerator BackToMain(BackToMainCallBack callBack){
			SceneManager.LoadScene(AppConst.loaderSceneName);
			// Yielding a bool waits one frame, so the callback runs on the frame after the
			// synchronous load was issued.
			yield return string.Equals(AppConst.loaderSceneName,SceneManager.GetActiveScene().name);
			
			if(callBack == null){
				yield break;
			}
			callBack();
		}

		/// <summary>
		/// The frame after ShowLoadingView lets the view appear before the blocking LoadScene. The
		/// frame after loading lets the new scene be active before SceneLoader starts.
		/// </summary>
		private IEnumerator ReloadLevelEnumerator(string sceneName,SceneType type){

			MonoSingleton<SoundManager>.Instance.StopAllSfx();
			ShowLoadingView();
			yield return null;
			SceneManager.LoadScene(sceneName);
			yield return string.Equals(sceneName,SceneManager.GetActiveScene().name);

			MonoSingleton<SceneLoader>.Instance.StartLoad(type);
		}
        public void ShowLoadingView()
        {
			// Reuses the registered view if one exists. Otherwise it opens the view with the
			// LoadingController model.
			if(CMonoSingleton<UIController>.Instance.IsInAllUIDic("LoadingView")){
            	UIMgr.OpenUI<LoadingView>();
			}else{	
            	UIMgr.OpenUI<LoadingView>(AutoLayerTag.Top,CSingleton<LoadingController>.Instance[(int)LoadingController.VM.LoadingViewModel]);
			}
        }

        public void ChangeLoadProgress(float progress)
        {
            CSingleton<LoadingController>.Instance.ChangLoadingProgress(progress);
        }

        public void CloseLoadingView()
        {
            // Progress is reset to 0 first, so the next loading view starts empty.
            ChangeLoadProgress(0);
            UIMgr.CloseUI<LoadingView>();
        }
        
    }

}
