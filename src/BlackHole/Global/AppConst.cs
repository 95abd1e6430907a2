/*
 * Central static settings: target frame rate and resolution, the virtual joystick name, skin and
 * leaderboard identifiers, Resources folder prefixes that ResManager puts in front of asset names,
 * and scene names. currentSkinRecordID is a server goods ID whose stored count is the current skin
 * ID. defaultSkinID both seeds that record and marks the one skin owned from the start.
 * jsonFilePath carries a {0} placeholder.
 */
namespace BlackHole.Global
{
	/// <summary>
	/// 游戏常量数据（仅方法内参照字符串访问时需要在类中定义，如保存在playerprefs中的数据）
	/// </summary>
	public static class AppConst
	{
		//更新目标帧率
		public static int appTargetFrame = 60;
        //目标分辨率
        public static int appTargetWidth = 1080;
		public static int appTargetHeight = 1920;
		//虚拟摇杆操作名
		public static string joyStickName = "playerJoystick";
		//默认皮肤ID
		public static string defaultSkinID = "2001";
		//玩家当前使用皮肤的记录ID
		public static string currentSkinRecordID = "3000";
		//游戏排行榜模式ID
		public static string mode_id = "hddts";
		//排行榜类型目前仅有all
		public static string rank_mode = "all";
		//配置表文件资源路径
		public static string jsonFilePath = "JsonConfig/{0}";
		//UI预制体资源路径
		public static string UIPrefabLoadPath = "Prefabs/UI/";
		//场景预制体资源路径
		public static string scenePrefabLoadPath = "Prefabs/SceneObj/";
		//Sound预制体资源路径
		public static string audioPrefabLoadPath = "Prefabs/Audio/";
		//图片资源路径
		public static string spriteLoadPath = "Sprites/";
		//玩家图片资源路径
		public static string playerSpriteLoadPath = "Sprites/Player/Skin/";
		//音效资源路径
		public static string audiosLoadPath = "Audios/";
		//材质球资源路径
		public static string materialLoadPath = "Materials/";
		//启动场景名
		public static string loaderSceneName = "GameLoader";
		//单机模式场景名
		public static string singleSceneName = "GameScene_Single";
		//经典模式场景名
		public static string classicSceneName = "GameScene_Classic";
		//对战模式场景名
		public static string battleSceneName = "GameScene_Battle";
	}
}
