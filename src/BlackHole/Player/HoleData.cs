using BlackHole.Managers;

namespace BlackHole.Player
{
	/// <summary>
	/// 加分事件: 本次得分, 本级得分, 总分
	/// </summary>
	public delegate void AddScoreHandler(int targetScore, int currentScore_ThisLevel, int currentScore_Total);

	/// <summary>
	/// 升级事件: 刚到达等级的数据, 下一级数据(已满级为null)
	/// </summary>
	public delegate void LevelUpHandler(PlayerHole currentLevelData, PlayerHole nextLevelData);

	/// <summary>
	/// Level, score, kills, name and skin of one hole. RequiredScore of level L is the score
	/// gathered at level L that takes the hole to L+1; the rest carries over.
	/// </summary>
	public class HoleData
	{
		public string PlayerName { get; protected set; }

		public string AttackerName { get; protected set; }

		public int CurrentHoleLevel { get; protected set; }

		public PlayerHole CurrentHoleData { get; protected set; }

		public int CurrentScore_ThisLevel { get; protected set; }

		public int CurrentScore_Total { get; protected set; }

		public int CurrentKillCount_Total { get; protected set; }

		public Skins_BlackHole CurrentSkinData { get; set; }

		public event AddScoreHandler AddScoreEvent;

		public event LevelUpHandler LevelUpEvent;

		/// <summary>
		/// Back to level 1 with no score, kills or attacker, wearing the current skin; the name is
		/// kept.
		/// </summary>
		public virtual void InitializeData()
		{
			CurrentHoleLevel = 1;
			CurrentHoleData = GetLevelData(CurrentHoleLevel);
			CurrentScore_ThisLevel = 0;
			CurrentScore_Total = 0;
			CurrentKillCount_Total = 0;
			AttackerName = null;
			CurrentSkinData = DataManager.Instance.SkinData[DataManager.Instance.CurrentSkinID];
		}

		public void SetHoleName(string holeName)
		{
			PlayerName = holeName;
		}

		public void SetAttackerName(string attackerName)
		{
			AttackerName = attackerName;
		}

		public void AddScore(int targetScore)
		{
			CurrentScore_ThisLevel += targetScore;
			CurrentScore_Total += targetScore;
			if (AddScoreEvent != null)
			{
				AddScoreEvent(targetScore, CurrentScore_ThisLevel, CurrentScore_Total);
			}
		}

		public void AddKillCount(int killCount)
		{
			CurrentKillCount_Total += killCount;
		}

		/// <summary>
		/// May climb several levels at once; each level reached raises LevelUpEvent. Stops at
		/// MaxHoleLevel, where the score keeps adding up.
		/// </summary>
		public void CheckLevelUp()
		{
			int maxLevel = DataManager.Instance.MaxHoleLevel;
			while (CurrentHoleLevel < maxLevel && CurrentScore_ThisLevel >= CurrentHoleData.RequiredScore)
			{
				CurrentScore_ThisLevel -= CurrentHoleData.RequiredScore;
				CurrentHoleLevel++;
				CurrentHoleData = GetLevelData(CurrentHoleLevel);
				RaiseLevelUp();
			}
		}

		/// <summary>
		/// 复活: 回到1级, 本级得分清零, 总分和击杀保留; 触发升级事件让黑洞缩回1级大小
		/// </summary>
		public void ResetLevelData()
		{
			CurrentHoleLevel = 1;
			CurrentHoleData = GetLevelData(CurrentHoleLevel);
			CurrentScore_ThisLevel = 0;
			RaiseLevelUp();
		}

		private void RaiseLevelUp()
		{
			PlayerHole nextLevelData = CurrentHoleLevel < DataManager.Instance.MaxHoleLevel
				? GetLevelData(CurrentHoleLevel + 1)
				: null;
			if (LevelUpEvent != null)
			{
				LevelUpEvent(CurrentHoleData, nextLevelData);
			}
		}

		private static PlayerHole GetLevelData(int level)
		{
			return DataManager.Instance.PlayerData[level.ToString()];
		}
	}
}
