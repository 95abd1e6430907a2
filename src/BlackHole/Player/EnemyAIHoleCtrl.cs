/*
 * Builds an AI-controlled hole on Awake: it creates enemy data, adds each part to the root or to
 * the BlackHole, sprite and UI children, adds the AI mover, then initializes them all.
 * InitializeData runs before every InitComponent call because the level-up part reads the current
 * level radius during its own initialization.
 */
using UnityEngine;

namespace BlackHole.Player
{
	public class EnemyAIHoleCtrl : BlackHoleCtrl
	{
		private EnemyAIMoveCtrl m_EnemyAIMoveCtrl;

		private void Awake()
		{
			RegisterHoleData(new EnemyHoleData());

			RegisterHoleMoveCtrl(gameObject.AddComponent<HoleMoveCtrl>());
			RegisterHoleDeathCtrl(transform.Find("BlackHole").gameObject.AddComponent<HoleDeathCtrl>());
			RegisterHoleReviveCtrl(transform.Find("BlackHole").gameObject.AddComponent<HoleReviveCtrl>());
			RegisterHoleConsumeCtrl(transform.Find("BlackHole").gameObject.AddComponent<HoleConsumeCtrl>());
			RegisterHoleLevelUpCtrl(transform.Find("BlackHole").gameObject.AddComponent<HoleLevelUpCtrl>());
			RegisterHoleSkinCtrl(transform.Find("BlackHole/BlackHoleSprite").gameObject.AddComponent<HoleSkinCtrl>());
			RegisterPlayerUICtrl(transform.Find("BlackHole/ScaleSyncHolder/HoleUI").gameObject.AddComponent<PlayerUICtrl>());

			m_EnemyAIMoveCtrl = gameObject.AddComponent<EnemyAIMoveCtrl>();

			OnSpawned();
		}
		
		private void OnSpawned()
		{
			HoleData.InitializeData();

			m_holeMoveCtrl.InitComponent(this);
			m_holeDeathCtrl.InitComponent(this);
			m_holeReviveCtrl.InitComponent(this);
			m_holeConsumeCtrl.InitComponent(this);
			m_holeLevelUpCtrl.InitComponent(this);
			m_holeSkinCtrl.InitComponent(this);
			m_playerUICtrl.InitComponent(this);

			m_EnemyAIMoveCtrl.InitComponent(this);

			RegisterEvents();

			// Only the type is set here; the state keeps whatever value it already had until death
			// and revive change it.
			BlackHoleType = BlackHoleType.AI;
		}

		private void RegisterEvents()
		{

		}

		private void UnregisterEvents()
		{
			
		}
		
	}
}
