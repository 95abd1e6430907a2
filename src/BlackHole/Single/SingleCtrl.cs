using System.Collections;
using ZallaVexFramework.UI;
using ZallaVexFramework.Singleton;
using QFramework;
using BlackHole.Managers;

namespace BlackHole.Single
{
    /// <summary>
    /// Runs a single round: 3-second countdown, 180-second timer with the eaten share of the scene
    /// on the slider, then the personal result view with that share.
    /// </summary>
    public class SingleCtrl : UnityEngine.MonoBehaviour
    {
        private int startCount = 3;
        /// <summary>
        /// Set back to 180 each time OnEnable starts a round, as in ClassicCtrl.
        /// </summary>
        private int endCount = 180;
        private float eatenShare;
        GamePageViewModel gamePageViewModel;

        private void OnEnable()
        {
            if(Singleton<GameController>.Instance.CurGameState == GameController.GameState.Start || Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                Singleton<GameController>.Instance.OnPlayGame();
                Singleton<GameController>.Instance.SpawnPlayer(SceneType.Single);
                UnityEngine.DynamicGI.UpdateEnvironment();
                endCount = 180;
                OpenGamePage();
                StartCountDown();
            }
        }

        /// <summary>
        /// Pushes the share to the slider only when it changes.
        /// </summary>
        private void Update()
        {
            if (gamePageViewModel != null && Singleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                float share = CalculateEatenShare();
                if (share != eatenShare)
                {
                    eatenShare = share;
                    gamePageViewModel.ChangeOneSelfSliderValue(eatenShare);
                }
            }
        }

        private void StartCountDown()
        {
            StartCoroutine(CountDownStart(startCount));
            // Played on the music source, so StartGame's music replaces it.
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.BgMusic,SoundManager.Clips.Sfx3sCountDown.ToString(),false);
        }

        /// <summary>
        /// Shows 3, 2, 1 one second apart, then starts the round.
        /// </summary>
        private IEnumerator CountDownStart(int countTime)
        {
            while(countTime > 0)
            {
                CSingleton<GamePageController>.Instance.ChangeCutDownValue(countTime);
                countTime --;
                yield return new UnityEngine.WaitForSeconds(1);
            }
            StartGame();
        }

        private void StartGame()
        {
            gamePageViewModel.SetGameState(GamePageViewModel.GameState.OneselfPlayState);
            MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.BgMusic,SoundManager.Clips.MusicSingleMode.ToString(),true);
            StartCoroutine(CountDownGaming());
        }

        /// <summary>
        /// The view model outlives the round, so the slider is set to this round's share at once.
        /// </summary>
        private void OpenGamePage()
        {
            if (CMonoSingleton<UIController>.Instance.IsInAllUIDic("GamePageView"))
            {
                UIMgr.OpenUI<GamePageView>();
            }
            else
            {
                UIMgr.OpenUI<GamePageView>(AutoLayerTag.Top, CSingleton<GamePageController>.Instance[(int)GamePageController.VM.GamePageViewModel]);
            }
            gamePageViewModel = (GamePageViewModel)CSingleton<GamePageController>.Instance[(int)GamePageController.VM.GamePageViewModel];
            gamePageViewModel.SetGameState(GamePageViewModel.GameState.StartState);
            eatenShare = CalculateEatenShare();
            gamePageViewModel.ChangeOneSelfSliderValue(eatenShare);
        }

        /// <summary>
        /// Writes the remaining time as mm:ss, e.g. 125 gives "02:05"; GameOver writes "00:00".
        /// </summary>
        private IEnumerator CountDownGaming()
        {
            while(endCount > 0)
            {
                int min = endCount / 60;
                int sec = endCount - min * 60;
                string secStr = string.Format("{0}{1}", sec / 10, sec % 10);
                string minStr = string.Format("{0}{1}", min / 10, min % 10);
                string timeValue = string.Format("{0}:{1}",minStr, secStr);
                gamePageViewModel.SetOneSelfGameCutDownValue(timeValue);
                endCount --;
                yield return new UnityEngine.WaitForSeconds(1);
            }
            GameOver();
        }

        private void GameOver()
        {
            Singleton<GameController>.Instance.OnGameEnd();
            gamePageViewModel.SetOneSelfGameCutDownValue("00:00");
            eatenShare = CalculateEatenShare();
            gamePageViewModel.ChangeOneSelfSliderValue(eatenShare);
            ShowPersonal();
            CSingleton<PersonalController>.Instance.ChangeSlider(eatenShare);
            // Reset only after the share has been read.
            Singleton<DataManager>.Instance.ResetRoundData();
        }

        private void ShowPersonal()
        {
            if (CMonoSingleton<UIController>.Instance.IsInAllUIDic("PersonalView"))
            {
                UIMgr.OpenUI<PersonalView>();
            }
            else
            {
                UIMgr.OpenUI<PersonalView>(AutoLayerTag.Top, CSingleton<PersonalController>.Instance[(int)PersonalController.VM.PersonalViewModel]);
            }
        }

        /// <summary>
        /// Eaten scene objects over the objects the scene loaded.
        /// </summary>
        private float CalculateEatenShare()
        {
            return Singleton<DataManager>.Instance.SceneObjsScorCount / (float)Singleton<DataManager>.Instance.LoadedSceneObjs;
        }
    }
}
