/*
 * Acts as the hub of one hole: subclasses register the movement, death, revive, data, consume,
 * level-up, skin and UI parts, and other components call the public methods here, which forward to
 * those parts. Each forwarding method checks that its part was registered and, if not, logs a
 * message and returns (GetHoleLevelData returns null) instead of throwing. BlackHoleState is
 * shared with the death and revive flow, and other components read it to skip dead holes and spare
 * invincible ones.
 */
using ZallaVexFramework.Log;
using UnityEngine;

namespace BlackHole.Player
{
	public class BlackHoleCtrl : MonoBehaviour
	{
		public BlackHoleType BlackHoleType
		{
			get;
			set;
		}

		public BlackHoleState BlackHoleState
		{
			get;
			set;
		}

		/// <summary>
		/// Set only through RegisterHoleMoveCtrl; the AI mover drives it directly through the
		/// HoleMoveCtrl property rather than through Move.
		/// </summary>
		protected IHoleMoveCtrl m_holeMoveCtrl;
		public IHoleMoveCtrl HoleMoveCtrl
		{
			get
			{
				return m_holeMoveCtrl;
			}
		}
		public void RegisterHoleMoveCtrl(IHoleMoveCtrl holeMoveCtrl)
		{
			m_holeMoveCtrl = holeMoveCtrl;
		}

		protected IHoleDeathCtrl m_holeDeathCtrl;
		public void RegisterHoleDeathCtrl(IHoleDeathCtrl holeDeathCtrl)
		{
			m_holeDeathCtrl = holeDeathCtrl;
		}

		protected IHoleReviveCtrl m_holeReviveCtrl;
		public void RegisterHoleReviveCtrl(IHoleReviveCtrl holeReviveCtrl)
		{
			m_holeReviveCtrl = holeReviveCtrl;
		}

		protected HoleData m_holeData;
		public HoleData HoleData
		{
			get
			{
				return m_holeData;
			}
		}
		public void RegisterHoleData(HoleData holeData)
		{
			m_holeData = holeData;
		}

		protected HoleConsumeCtrl m_holeConsumeCtrl;
		public void RegisterHoleConsumeCtrl(HoleConsumeCtrl holeConsumeCtrl)
		{
			m_holeConsumeCtrl = holeConsumeCtrl;
		}

		protected HoleLevelUpCtrl m_holeLevelUpCtrl;
		public void RegisterHoleLevelUpCtrl(HoleLevelUpCtrl holeLevelUpCtrl)
		{
			m_holeLevelUpCtrl = holeLevelUpCtrl;
		}

		protected HoleSkinCtrl m_holeSkinCtrl;
		public void RegisterHoleSkinCtrl(HoleSkinCtrl holeSkinCtrl)
		{
			m_holeSkinCtrl = holeSkinCtrl;
		}

		protected PlayerUICtrl m_playerUICtrl;
		public void RegisterPlayerUICtrl(PlayerUICtrl playerUICtrl)
		{
			m_playerUICtrl = playerUICtrl;
		}

		public virtual void Move(Vector2 dir)
		{
			if (m_holeMoveCtrl == null)
			{
				this.Log("Did not register IHoleMoveCtrl!");
				return;
			}
			m_holeMoveCtrl.OnHoleMove(dir);
		}

		public virtual void Death()
		{
			if (m_holeDeathCtrl == null)
			{
				this.Log("Did not register IHoleDeathCtrl!");
				return;
			}
			// The death part hides the hole and starts the revive wait, so the state is set to
			// Dead afterwards; the revive coroutine only changes it after its reviveTime delay, so
			// Dead holds until then.
			m_holeDeathCtrl.HoleDeath();
			BlackHoleState = BlackHoleState.Dead;
		}

		public virtual void Revive()
		{
			if (m_holeReviveCtrl == null)
			{
				this.Log("Did not register IHoleReviveCtrl!");
				return;
			}
			m_holeReviveCtrl.Revive();
		}

		public virtual void SetHoleName(string holeName)
		{
			if (m_holeData == null)
			{
				this.Log("Did not register IHoleData!");
				return;
			}
			m_holeData.SetHoleName(holeName);

			// The UI part has no registration check of its own, so RegisterPlayerUICtrl must have
			// been called before a name is set.
			m_playerUICtrl.SetHoleName(holeName);
		}

		public virtual void SetAttackerName(string attackerName)
		{
			if (m_holeData == null)
			{
				this.Log("Did not register IHoleData!");
				return;
			}
			m_holeData.SetAttackerName(attackerName);
		}

		public virtual void AddScore(int targetScore)
		{
			if (m_holeData == null)
			{
				this.Log("Did not register IHoleData!");
				return;
			}
			m_holeData.AddScore(targetScore);
		}

		public virtual void AddKillCount(int killCount)
		{
			if (m_holeData == null)
			{
				this.Log("Did not register IHoleData!");
				return;
			}
			m_holeData.AddKillCount(killCount);
		}

		public void CheckLevelUp()
		{
			if (m_holeData == null)
			{
				this.Log("Did not register IHoleData!");
				return;
			}
			m_holeData.CheckLevelUp();
		}

		public PlayerHole GetHoleLevelData()
		{
			if (m_holeData == null)
			{
				this.Log("Did not register IHoleData!");
				return null;
			}
			return m_holeData.CurrentHoleData;
		}
	}
}
