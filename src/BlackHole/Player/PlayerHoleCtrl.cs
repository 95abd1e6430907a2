/*
 * Builds the local player's hole the same way as the AI one, but with player variants for revive,
 * level-up and movement, and marks it Player_Local and Alive. It also subscribes to the data's
 * score and level-up events to update on-screen text, and overrides AddKillCount so the kill count
 * on the game page follows each kill.
 */
using BlackHole.Managers;
using BlackHole.Tools;
using ZallaVexFramework;
using ZallaVexFramework.Singleton;
using UnityEngine;

namespace BlackHole.Player
{
	public class PlayerHoleCtrl : BlackHoleCtrl
	{
		private PlayerMoveCtrl m_playerMoveCtrl;

		private void Awake()
		{
			RegisterHoleData(new HoleData());
			
			RegisterHoleMoveCtrl(gameObject.AddComponent<HoleMoveCtrl>());
			RegisterHoleDeathCtrl(transform.Find("BlackHole").gameObject.AddComponent<HoleDeathCtrl>());
			RegisterHoleReviveCtrl(transform.Find("BlackHole").gameObject.AddComponent<PlayerReviveCtrl>());
			RegisterHoleConsumeCtrl(transform.Find("BlackHole").gameObject.AddComponent<HoleConsumeCtrl>());
			RegisterHoleLevelUpCtrl(transform.Find("BlackHole").gameObject.AddComponent<PlayerLevelUpCtrl>());
			RegisterHoleSkinCtrl(transform.Find("BlackHole/BlackHoleSprite").gameObject.AddComponent<HoleSkinCtrl>());
			RegisterPlayerUICtrl(transform.Find("BlackHole/ScaleSyncHolder/HoleUI").gameObject.AddComponent<PlayerUICtrl>());

			m_playerMoveCtrl = gameObject.AddComponent<PlayerMoveCtrl>();

			OnSpawned();
		}

		private void OnSpawned()
		{
			m_holeData.InitializeData();

			m_holeMoveCtrl.InitComponent(this);
			m_holeDeathCtrl.InitComponent(this);
			m_holeReviveCtrl.InitComponent(this);
			m_holeConsumeCtrl.InitComponent(this);
			m_holeLevelUpCtrl.InitComponent(this);
			m_holeSkinCtrl.InitComponent(this);
			m_playerUICtrl.InitComponent(this);

			m_playerMoveCtrl.InitComponent(this);

			RegisterEvents();

			BlackHoleType = BlackHoleType.Player_Local;
			// Player_Local is what HoleConsumeCtrl checks before playing the eating sound.
			BlackHoleState = BlackHoleState.Alive;
		}

		private void RegisterEvents()
		{
			m_holeData.AddScoreEvent += UpdateUIScore;
			m_holeData.LevelUpEvent += OnLevelUp;
		}

		private void UnregisterEvents()
		{
			m_holeData.AddScoreEvent -= UpdateUIScore;
            m_holeData.LevelUpEvent -= OnLevelUp;
		}

		private void OnLevelUp(PlayerHole currentLevelData, PlayerHole nextLevelData)
		{
			DisplayUITitle();
		}

		private void UpdateUIScore(int targetScore, int currentScore_ThisLevel,int currentScore_Total)
		{
			CMonoSingleton<ShowText>.Instance
				.Show("+" + targetScore, new Vector3(0, 200, 0), new Vector3(0, 600, 0), 0.5f, Color.white);

			// The total is read back from the data rather than taken from the event arguments.
			CSingleton<GamePageController>.Instance.SetPlayerTotalScore(m_holeData.CurrentScore_Total);
		}

		private void UpdateUIKillCount()
		{
		}

		private void DisplayUITitle()
		{
			int maxLevel = DataManager.Instance.MaxHoleLevel;
			// With a maximum level of 10, for example: levels 2 to 7 show the growth text, 8 the
			// super title, 9 the deep one, 10 the no-end one, and level 1 shows nothing.
			if (m_holeData.CurrentHoleLevel < maxLevel-2 && m_holeData.CurrentHoleLevel >1)
			{
				CMonoSingleton<ShowText>.Instance.Show("黑洞成长啦", new Vector3(0, 630f, 0), new Vector3(0, 630, 0),
					2f, ColorFormat.HexToRGB("ff9309"));
			}
			else if (m_holeData.CurrentHoleLevel == maxLevel-2)
			{
				CMonoSingleton<ShowText>.Instance.ShowSuper(2f);
			}
			else if(m_holeData.CurrentHoleLevel == maxLevel-1)
			{
				CMonoSingleton<ShowText>.Instance.ShowDeep(2f);
			}
			else if(m_holeData.CurrentHoleLevel == maxLevel)
			{
				CMonoSingleton<ShowText>.Instance.ShowNoEnd(2f);
			}
		}

		public override void AddKillCount(int killCount)
		{
			// Base stores the count first, so the value sent to the page already includes this
			// kill.
			base.AddKillCount(killCount);
			CSingleton<GamePageController>.Instance.SetPlayerKillCount(m_holeData.CurrentKillCount_Total);
		}

		private void OnDespawned()
		{
			// Detaches the same two handlers that RegisterEvents added.
			UnregisterEvents();
		}
	}
}
