/*
 * Boots the game from the loader scene. The first GameLoader to wake marks itself persistent and
 * survives scene loads. It sets frame rate, vSync and portrait orientation, then starts resources
 * and the SDK, whose server defaults rely on the skin table. Every loader's Start opens the cover
 * view and copies skin unlock flags from server goods counts. Only the persistent loader turns the
 * Android back key into the exit prompt.
 */
using UnityEngine;
using BlackHole.Loader;
using BlackHole.Tools;
using BlackHole.Managers;
using ZallaVexFramework.UI;
using QFramework;
using ZallaVexFramework.Singleton;
using lygame;

namespace BlackHole.Global
{
    public class GameLoader : MonoBehaviour
    {
        private DataManager dataMgr;
        private SoundManager soundMgr;
        // Only the first, persistent loader handles the back key.
        private bool persistent;

        void Awake()
        {
            // GameController.Init is static, so a loader in a reloaded scene skips setup and stays
            // non-persistent.
            if (!GameController.Init)
            {
                DontDestroyOnLoad(gameObject);
                persistent = true;
                Application.targetFrameRate = AppConst.appTargetFrame;
                // With vSync on, Unity ignores targetFrameRate, so vSync is turned off.
                QualitySettings.vSyncCount = 0;
                Screen.orientation = ScreenOrientation.Portrait;

                InitLoader();
            }
        }

        void Start()
        {
            InitGame();
        }

        void Update()
        {
            if (persistent && Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    Singleton<GameController>.Instance.OnGameExit();

                }
            }
        }

        /// <summary>
        /// 加载器初始化资源等
        /// </summary>
        private void InitLoader()
        {
            InitFramework();
            InitSDK();

            // Set last, so the game is marked initialised only after both setup steps have run.
            GameController.Init = true;
        }

        private void InitSDK()
        {
            SdkLoader.init();
            CSingleton<ServerDataInit>.Instance.InitServerData();
        }

        /// <summary>
        /// 游戏初始化资源等
        /// </summary>
        private void InitGame()
        {
            InitUI();
            soundMgr = MonoSingleton<SoundManager>.Instance;

            Singleton<DataManager>.Instance.CheckSkinUnlockStatus();
            

            
        }
        /// <summary>
        /// 初始化UI相关
        /// </summary>
        private void InitUI()
        {
            UIMgr.OpenUI<CoverView>(AutoLayerTag.Middle,
                CSingleton<MainViewController>.Instance[(int)MainViewController.VM.CoverViewModel]);
        }

        /// <summary>
        /// 初始化框架相关
        /// </summary>
        private void InitFramework()
        {
            ResMgr.Init();
        }

    }
}
