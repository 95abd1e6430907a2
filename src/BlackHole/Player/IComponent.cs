/*
 * Hole component contracts: InitComponent receives the owning hole as object; move, death and
 * revive components each add one action.
 */
using UnityEngine;

namespace BlackHole.Player
{
	/// <summary>
	/// 黑洞组件, 由BlackHoleCtrl传入自身完成初始化
	/// </summary>
	public interface IComponent
	{
		void InitComponent(object obj);
	}

	public interface IHoleMoveCtrl : IComponent
	{
		void OnHoleMove(Vector2 dir);
	}

	public interface IHoleDeathCtrl : IComponent
	{
		void HoleDeath();
	}

	public interface IHoleReviveCtrl : IComponent
	{
		void Revive();
	}
}
