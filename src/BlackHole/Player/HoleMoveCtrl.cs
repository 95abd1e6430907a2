using UnityEngine;

namespace BlackHole.Player
{
	/// <summary>
	/// Moves the hole's root on the ground plane at its level's speed.
	/// </summary>
	public class HoleMoveCtrl : MonoBehaviour,IHoleMoveCtrl,IComponent
	{
		protected BlackHoleCtrl m_BlackHoleCtrl;

		/// <summary>
		/// dir.x goes to world x and dir.y to world z.
		/// </summary>
		public void OnHoleMove(Vector2 dir)
		{
			float speed = (float)m_BlackHoleCtrl.HoleData.CurrentHoleData.Speed;
			transform.position += new Vector3(dir.x, 0f, dir.y) * speed * Time.deltaTime;
		}

		public void InitComponent(object obj)
		{
			m_BlackHoleCtrl = (BlackHoleCtrl)obj;
		}
	}
}
