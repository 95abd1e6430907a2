/*
 * Holds the game's shared data: config tables loaded from JSON at singleton setup, per-round
 * scores and player lists, and settings. Skin ownership and the current skin live on the server as
 * goods counts read through GameRank. SkinData's IsUnlocked is a local copy refreshed by
 * CheckSkinUnlockStatus and SetSkinUnlockStatus. Volumes live in PlayerPrefs and are pushed to
 * SoundManager whenever set. GameController fills the round player list in SpawnPlayer, and
 * ResetRoundData expects that to have happened.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BlackHole.Tools;
using BlackHole.Player;
using ZallaVexFramework.Log;
using QFramework;
using ZallaVexFramework.Singleton;
using lygame;
using BlackHole.Global;

namespace BlackHole.Managers
{
    /// <summary>
    /// Singleton with a private constructor, so only Singleton&lt;DataManager&gt;.Instance creates
    /// it.
    /// </summary>
    public class DataManager : Singleton<DataManager>
    {
        private DataManager() { }

        /// <summary>
        /// 单局游戏总分
        /// </summary>
        public int TotalScore_SingleRound { get; set; }

        /// <summary>
        /// 单局结束前额外经验
        /// </summary>
        public int Exp_SingleRound { get; set; }

        /// <summary>
        /// 场景物体计分
        /// </summary>
        public int SceneObjsScorCount { set; get; }
        /// <summary>
        /// 已经从对象池加载的场景物品
        /// </summary>
        public int LoadedSceneObjs { set; get; }

        /// <summary>
        /// 皮肤配置表数据,使用皮肤唯一ID作为主键Key
        /// </summary>
        public Dictionary<string, Skins_BlackHole> SkinData { get; private set; }

        /// <summary>
        /// 玩家配置表数据,使用等级作为主键Key
        /// </summary>
        public Dictionary<string, PlayerHole> PlayerData { get; private set; }

        /// <summary>
        /// 动态车配置
        /// </summary>
        public Dictionary<string, DynamicCar> CarData { get; private set; }
        /// <summary>
        /// 玩家最高等级
        /// </summary>
        public int MaxHoleLevel { get; private set; }

        /// <summary>
        /// 随机玩家名
        /// </summary>
        public List<string> RandomName { get; private set; }

        /// <summary>
        /// AI玩家单机游戏名次表
        /// </summary>
        public List<PlayerRankData> PlayerRankData { get; set; }

        /// <summary>
        /// 本局单机模式玩家最高排名
        /// </summary>
        public int HighestRank_SingleRound { get; set; }
        /// <summary>
        /// 单机游戏中玩家表
        /// </summary>
        public List<BlackHoleCtrl> SingleRoundPlayers { get; set; }

        /// <summary>
        /// 玩家黑洞数据
        /// </summary>
        public HoleData myPlayerData { get; set; }

        /// <summary>
        /// 当前使用皮肤ID ,读取服务器数据
        /// </summary>
        public string CurrentSkinID
        {
            // Each read fetches the server goods count stored under currentSkinRecordID, so a new
            // user reads the default "2001" registered by ServerDataInit. The field is only a
            // cache of the last value.
            get {
                currentSkinID = GameRank.GetSelfGoods(AppConst.currentSkinRecordID.ToInt(), 0).ToString();
                return currentSkinID; }
            set {
                // The ID is stored as an int and read back with ToString, so "2001" round-trips
                // but leading zeros would be lost.
                GameRank.SetSelfGoods(AppConst.currentSkinRecordID.ToInt(), value.ToInt());
                currentSkinID = value; }
        }
        private string currentSkinID;

        /// <summary>
        /// 背景音乐音量,读取本地存储数据
        /// </summary>
        public float GlobalMusicVolume
        {
            get {
                // Reads PlayerPrefs on every access; an unset key yields 0, which
                // InitializeSoundData avoids by writing 1 on first run.
                globalMusicVolume = PlayerPrefs.GetFloat("Setting_Music");
                return globalMusicVolume; }
            set {
                // Persists first, then pushes the new volume to SoundManager, so setting this also
                // changes playback.
                PlayerPrefs.SetFloat("Setting_Music", value);
                globalMusicVolume = value;
                MonoSingleton<SoundManager>.Instance.AdjustMusicVolume(globalMusicVolume);
            }
        }
        private float globalMusicVolume;

        /// <summary>
        /// 音效音量,读取本地存储数据
        /// </summary>
        public float GlobalSfxVolume
        {
            get {
                globalSfxVolume = PlayerPrefs.GetFloat("Setting_Sfx");
                return globalSfxVolume; }
            set {
                // Same pattern as GlobalMusicVolume, under the key Setting_Sfx.
                PlayerPrefs.SetFloat("Setting_Sfx", value);
                globalSfxVolume = value;
                MonoSingleton<SoundManager>.Instance.AdjustSfxVolume(globalSfxVolume);
            }
        }
        private float globalSfxVolume;

        /// <summary>
        /// 广告播放类型记录
        /// </summary>
        public enum AdsType
        {
            level_fail,
            level_win,
            pause
        }

        /// <summary>
        /// 框架初始化完成自动调用
        /// </summary>
        public override void OnSingletonInit()
        {
            base.OnSingletonInit();

            InitializeJsonData();
            InitializeSoundData();
            InitCarData();
            InitRandomName();
            
        }

        /// <summary>
        /// 初始化玩家随机名表
        /// </summary>
        private void InitRandomName()
        {
            // Only the keys of the name table are kept, so RandomName holds each table key once,
            // in the dictionary's order.
            RandomName = JsonTools.LoadAllJsonData<PlayerAutoNames>().Keys.ToList();
        }
        /// <summary>
        /// 初始化动态车表
        /// </summary>
        private void InitCarData()
        {
            CarData = JsonTools.LoadAllJsonData<DynamicCar>();
        }

        /// <summary>
        /// 检查游戏需要的数据
        /// </summary>
        private void CheckGameData()
        {
        }

        /// <summary>
        /// 初始化游戏需要的JSON数据(配置表读取)
        /// </summary>
        private void InitializeJsonData()
        {
            SkinData = JsonTools.LoadAllJsonData<Skins_BlackHole>();
            PlayerData = JsonTools.LoadAllJsonData<PlayerHole>();
            // MaxHoleLevel is the row count; for example, ten level rows give a maximum of 10.
            MaxHoleLevel = PlayerData.Count;
        }

        /// <summary>
        /// 初始化音频相关数据
        /// </summary>
        private void InitializeSoundData()
        {            
            //音乐音量大小
            if (PlayerPrefs.HasKey("Setting_Music"))
                MonoSingleton<SoundManager>.Instance.AdjustMusicVolume(GlobalMusicVolume);
            else
                GlobalMusicVolume = 1;
            //特效音量大小
            if (PlayerPrefs.HasKey("Setting_Sfx"))
                MonoSingleton<SoundManager>.Instance.AdjustSfxVolume(GlobalSfxVolume);
            else
                GlobalSfxVolume = 1;
        }

        /// <summary>
        /// 检测皮肤解锁状况
        /// </summary>
        public void CheckSkinUnlockStatus()
        {
            string[] skinArray = new string[SkinData.Keys.Count];
            SkinData.Keys.CopyTo(skinArray, 0);

            //检测服务器皮肤情况
            for (int i = 0; i < skinArray.Length; i++)
            {
                // IsUnlocked takes the server goods count for that skin ID, with 0 as the default;
                // the default skin gets 1 from ServerDataInit's default.
                SkinData[skinArray[i]].IsUnlocked = GameRank.GetSelfGoods(skinArray[i].ToInt(), 0);
            }
        }

        /// <summary>
        /// 设置皮肤解锁状况
        /// </summary>
        /// <param name="skinID">皮肤ID</param>
        /// <param name="isUnlocked">是否解锁,true为已解锁</param>
        public void SetSkinUnlockStatus(string skinID, bool isUnlocked)
        {
            // Writes the server count first, then the cached IsUnlocked; an ID missing from
            // SkinData throws KeyNotFoundException after the server write has already happened.
            if (isUnlocked)
            {
                GameRank.SetSelfGoods(skinID.ToInt(), 1);
                SkinData[skinID].IsUnlocked = 1;
            }
            else
            {
                GameRank.SetSelfGoods(skinID.ToInt(), 0);
                SkinData[skinID].IsUnlocked = 0;
            }
        }

        /// <summary>
        /// 重置总分
        /// </summary>
        public void ResetTotalScore()
        {
            // Only SceneObjsScorCount is cleared; TotalScore_SingleRound is zeroed by
            // GameController.OnRestartGame.
            SceneObjsScorCount = 0;
        }

        /// <summary>
        /// 重置单局游戏数据
        /// </summary>
        public void ResetRoundData()
        {
            ResetTotalScore();

            // Needs SpawnPlayer to have run, or SingleRoundPlayers is null here. Since SpawnPlayer
            // passes GameController's own list, this Clear empties that list as well.
            Singleton<DataManager>.Instance.SingleRoundPlayers.Clear();
            SingleRoundPlayers = null;
            // Both are reset to null, so the next round needs SpawnPlayer to assign the players
            // again before they are read.
            PlayerRankData = null;

            // Zeroes the kill count and total score held by GamePageController.
            CSingleton<GamePageController>.Instance.SetPlayerKillCount(0);
            CSingleton<GamePageController>.Instance.SetPlayerTotalScore(0);
        }
    }
}
