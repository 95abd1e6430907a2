/*
 * Adds an on-screen countdown naming the killer to the base revive flow.
 */
using System.Collections;
using ZallaVexFramework.Singleton;
using UnityEngine;

namespace BlackHole.Player
{
	public class PlayerReviveCtrl : HoleReviveCtrl
	{
		protected override IEnumerator ReviveCoroutine()
		{
			StartCoroutine(ReviveCountDown());
			// The countdown starts at once and runs alongside; the base enumerator is returned for
			// Revive to start, so both begin together. With reviveTime 3 the countdown shows 3, 2,
			// 1 a second apart.
			return base.ReviveCoroutine();
		}

		private IEnumerator ReviveCountDown()
		{
			CSingleton<GamePageController>.Instance.EnableReviveCountDown(m_BlackHoleCtrl.HoleData.AttackerName);
			for (int i = 0; i < (int)reviveTime; i++)
			{
				CSingleton<GamePageController>.Instance.SetReviveCountDownValue((int)(reviveTime - i));
				yield return new WaitForSeconds(1f);
			}
			CSingleton<GamePageController>.Instance.DisableReviveCountDown();
		}
	}
}
