/*
 * Steers an AI hole toward something it can eat. Three seconds after Start a coroutine searches a
 * sphere around the hole, widening it each frame, until it finds an active object whose consume
 * level is below the hole's level; Update then moves the hole along the stored direction and, once
 * it arrives or starts moving away, sets Free so a new search begins. Nothing moves while the hole
 * is Dead.
 */
using System.Collections;
using System.Collections.Generic;
using BlackHole.SceneObject;
using UnityEngine;

namespace BlackHole.Player
{
	public class EnemyAIMoveCtrl : MonoBehaviour,IComponent
	{
		public enum State
		{
			None,
			Free,
			FindEat,
			MoveToEat,
		}

		private BlackHoleCtrl m_BlackHoleCtrl;
		private List<ObjBase> m_ObjBaseList = new List<ObjBase>();
		private float m_StartFindRange = 10f; //第一次寻找物品的范围
		private float m_AddExtend = 1f; //每一轮寻找增加的范围
		private float m_ToTargeDis; //目标与黑洞的距离
		private Vector2 m_ToDir = Vector2.zero;
		private Vector3 m_TargetPos = Vector3.zero;
		//该状态，找到需要吞噬的物品后，移动过去吞噬。
		private State m_CurState;
		private float m_waitTime = 3f;

		//记录自己的坐标
		private Vector3 LocalPos
		{
			get { return new Vector3(transform.position.x, 0, transform.position.z); }
		}

		void Start()
		{
			StartCoroutine(WaitForStart(m_waitTime));
		}

		void Update()
		{
			if (m_BlackHoleCtrl == null)
			{
				return;
			}

			if (m_BlackHoleCtrl.BlackHoleState != BlackHoleState.Dead)
			{
				if (m_CurState == State.MoveToEat)
				{
					m_BlackHoleCtrl.HoleMoveCtrl.OnHoleMove(m_ToDir);
					NeedToFind();
				}

				if (m_CurState == State.Free)
				{
					// StartCoroutine runs the search up to its first yield at once, and the search
					// sets FindEat first, so only one search starts per Free period.
					StartCoroutine(FindEatThings(m_StartFindRange));
				}
			}
		}

		/// <summary>
		/// 等待几秒钟后开始寻找物品
		/// </summary>
		private IEnumerator WaitForStart(float waitTime)
		{
			yield return new WaitForSeconds(waitTime);
			StartCoroutine(FindEatThings(m_StartFindRange));
		}

		/// <summary>
		/// 寻找周围的物品
		/// </summary>
		IEnumerator FindEatThings(float radius)
		{
			m_CurState = State.FindEat;
			while (m_CurState != State.MoveToEat)
			{
				//有碰撞时，球体半径会增加。可能有物品碰撞时不一定是同一次碰到的。为解决该问题，当检测到物品的时候把他添加到List里面。
				var hitColliders = Physics.OverlapSphere(LocalPos, radius);
				for (int i = 0; i < hitColliders.Length; i++)
				{
					if (hitColliders[i].GetComponent<ObjBase>())
					{
						m_ObjBaseList.Add(hitColliders[i].GetComponent<ObjBase>());	
					}
				}

				if (m_ObjBaseList.Count > 0) //没有目标留在原地发呆就挺好
				{
					for (int i = 0; i < m_ObjBaseList.Count; i++)
					{
						if (m_ObjBaseList[i].GetObjectData().ConsumeLevel < m_BlackHoleCtrl.HoleData.CurrentHoleLevel &&
						    m_ObjBaseList[i].gameObject.activeSelf)
						{
							//获取目标位置  
							m_TargetPos = new Vector3(m_ObjBaseList[i].transform.position.x, 0, m_ObjBaseList[i].transform.position.z);

							//获取目标与自己的距离
							m_ToTargeDis = Vector3.Distance(m_TargetPos, LocalPos);
							//目标太近不移动.
							if (m_ToTargeDis < 0.1)
							{
								continue;
							}
							//计算方向
							m_ToDir = new Vector2((m_TargetPos - LocalPos).normalized.x,(m_TargetPos - LocalPos).normalized.z);
							//如果找到目标，切换到下一个状态，不再寻找
							m_CurState = State.MoveToEat;
							break;
						}
					}
				}
				// With nothing found the radius grows each frame: 10, 11, 12 and so on.
				radius += m_AddExtend;
				//每次找东西之前要清空一下集合。获取的物品在第一次找的时候就选择了目标，再找就没必要了。
				m_ObjBaseList.Clear();
				yield return new WaitForEndOfFrame();
			}
		}

		//当吃掉物品或目标，就需要重新寻找新的目标物品
		private void NeedToFind()
		{
			// The target position is fixed when chosen, so under 0.5 means arrival and beyond the
			// starting distance means the hole has passed it or drifted away.
			if (Vector3.Distance(LocalPos, m_TargetPos) < 0.5 ||
			    Vector3.Distance(LocalPos, m_TargetPos) > m_ToTargeDis)
			{
				m_ToDir = Vector2.zero;
				m_TargetPos = Vector3.zero;
				m_ToTargeDis = 0;
				m_CurState = State.Free;
			}
		}

		public void InitComponent(object obj)
		{
			m_BlackHoleCtrl = (BlackHoleCtrl)obj;
		}
	}
}
