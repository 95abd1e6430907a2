using BlackHole.Managers;
using UnityEngine;

namespace BlackHole.Player
{
	/// <summary>
	/// Shows the hole's skin sprite on BlackHoleSprite.
	/// </summary>
	public class HoleSkinCtrl : MonoBehaviour,IComponent
	{
		private BlackHoleCtrl m_BlackHoleCtrl;

		/// <summary>
		/// Runs after the data is initialized, so AI holes already carry their random skin.
		/// </summary>
		public void InitComponent(object obj)
		{
			m_BlackHoleCtrl = (BlackHoleCtrl)obj;
			SpriteRenderer holeRenderer = GetComponent<SpriteRenderer>();
			holeRenderer.sprite = ResManager.LoadRes<Sprite>(ResType.PlayerSprite,
				m_BlackHoleCtrl.HoleData.CurrentSkinData.FileName_BlackHole);
		}
	}
}
