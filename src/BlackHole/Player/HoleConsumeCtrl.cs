/*
 * Lets a hole eat what its trigger overlaps while the game is Playing and the hole is not Dead.
 * Tagged objects and other holes are checked against the hole's level and must lie fully inside
 * its collider bounds; eaten objects are pulled in and retagged, eaten holes are killed, and the
 * eater gains score and a level-up check. CheckConsumable caches the target's controller and fills
 * the data fields that OnTriggerStay then reads for the score, so it must run first.
 */
using System;
using BlackHole.Managers;
using ZallaVexFramework;
using QFramework;
using UnityEngine;

namespace BlackHole.Player
{
	public class HoleConsumeCtrl : MonoBehaviour,IComponent
	{
		protected Props currentSceneObjData;
		protected PlayerHole currentSceneEnemyData;

		protected Collider holeCollider;

	    protected BlackHole.SceneObject.ObjBase currentSceneObjCtrl;
	    protected BlackHoleCtrl currentSceneEnemyCtrl;

	    protected BlackHoleCtrl m_BlackHoleCtrl;

	    private void Awake()
		{
			holeCollider = GetComponent<Collider>();
		}
		
		protected virtual void OnTriggerStay(Collider other)
		{
		    if (m_BlackHoleCtrl == null)
		    {
		        // Without an owner yet, the controller is looked up from the parents and this
		        // frame's contact is skipped; later stays proceed.
		        m_BlackHoleCtrl = GetComponentInParent<BlackHoleCtrl>();
		        return;
            }

			if (GameController.Instance.CurGameState == GameController.GameState.Playing &&
			    m_BlackHoleCtrl.BlackHoleState != BlackHoleState.Dead)
			{
				if (other.tag == "Consumable") //吞食物体
				{
					if (CheckConsumable(other))
					{
						SuckObject(other.gameObject);
	                    m_BlackHoleCtrl.HoleData.AddScore(currentSceneObjData.Score);
						m_BlackHoleCtrl.HoleData.CheckLevelUp();
					}
				}
				else if (other.tag == "Enemy_AI" || other.tag == "Player") //吞食其他黑洞玩家
				{
					if (CheckConsumable(other))
					{
					    // The killer's name is set before Death so the victim's revive countdown
					    // can show it.
					    currentSceneEnemyCtrl.SetAttackerName(m_BlackHoleCtrl.HoleData.PlayerName);
                        currentSceneEnemyCtrl.Death();
						Debug.Log("[" + transform.parent.name + "](Level" + m_BlackHoleCtrl.HoleData.CurrentHoleLevel + ") killed [" + currentSceneEnemyCtrl.transform.name +
						          "](Level" + currentSceneEnemyData.Level + ")");
					    // Goes through the virtual controller method so PlayerHoleCtrl can also
					    // update the kill count on screen.
					    m_BlackHoleCtrl.AddKillCount(1);
						m_BlackHoleCtrl.HoleData.AddScore(currentSceneEnemyData.Score);
						m_BlackHoleCtrl.HoleData.CheckLevelUp();
					}
				}
			}
		}

		/// <summary>
		/// Checks if the targetCollider can be consumed by the hole.
		/// </summary>
		protected virtual bool CheckConsumable(Collider targetCollider)
		{
		    if (targetCollider.tag == "Player" || targetCollider.tag == "Enemy_AI")
		    {
		        // The BlackHoleCtrl lives on the parent of the hit collider; it is looked up again
		        // only when the target changes.
		        if (currentSceneEnemyCtrl == null ||
		            currentSceneEnemyCtrl.gameObject !=
		            targetCollider.transform.parent.gameObject)
		        {
		            currentSceneEnemyCtrl = targetCollider.transform.parent.GetComponent<BlackHoleCtrl>();
		        }
		        currentSceneEnemyData = currentSceneEnemyCtrl.GetHoleLevelData();

		        //无敌状态不会被吞噬
                if (currentSceneEnemyCtrl.BlackHoleState != BlackHoleState.Invincible &&
                    m_BlackHoleCtrl.HoleData.CurrentHoleLevel > int.Parse(currentSceneEnemyData.Level))
		        {
                    return CheckContainTarget(targetCollider);
		        }
		        return false;
            }

            if (currentSceneObjCtrl == null || currentSceneObjCtrl.gameObject != targetCollider.gameObject)
            {
                currentSceneObjCtrl = targetCollider.GetComponent<SceneObject.ObjBase>();
            }

		    currentSceneObjData = currentSceneObjCtrl.GetObjectData();

		    if (m_BlackHoleCtrl.HoleData.CurrentHoleLevel > currentSceneObjData.ConsumeLevel)
            {
                return CheckContainTarget(targetCollider);
            }

            return false;
		}

		private bool CheckContainTarget(Collider targetCollider)
		{
		    // Only the x and z extent is tested, with both corners placed at y = 0, so the hole's
		    // bounds must span y = 0; with hole bounds -2..2 on x and z, a target from 1 to 3
		    // fails because its corner (3, 0, 3) lies outside.
		    var targetMin = new Vector3(targetCollider.bounds.min.x, 0f, targetCollider.bounds.min.z);
		    var targetMax = new Vector3(targetCollider.bounds.max.x, 0f, targetCollider.bounds.max.z);
			if (holeCollider.bounds.Contains(targetMin) && holeCollider.bounds.Contains(targetMax))
			{
				return true;
			}
			else
			{
				return false;
			}
        }

		protected virtual void SuckObject(GameObject target)
		{
            currentSceneObjCtrl.AttractByHole(transform);
			// Retagging keeps the same object from being eaten again on later trigger stays.
			target.tag = "Unconsumable";
			if (m_BlackHoleCtrl.BlackHoleType == BlackHoleType.Player_Local)
			{
				MonoSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.SFX_Player,
					SoundManager.Clips.SfxConsume.ToString(), 0, UnityEngine.Random.Range(0.5f, 1.5f));
			}
		}

		public void InitComponent(object obj)
		{
			m_BlackHoleCtrl = (BlackHoleCtrl) obj;
		}
	}
}
