using UnityEngine;

namespace BlackHole.Player
{
	/// <summary>
	/// Each frame moves the local player's hole by the joystick, unless the hole is dead.
	/// </summary>
	public class PlayerMoveCtrl : MonoBehaviour,IComponent
	{
		private BlackHoleCtrl m_BlackHoleCtrl;

		void Update()
		{
			if (m_BlackHoleCtrl.BlackHoleState == BlackHoleState.Dead)
			{
				return;
			}
			float h = Input.GetAxis("Horizontal");
			float v = Input.GetAxis("Vertical");
			m_BlackHoleCtrl.Move(new Vector2(h, v));
		}

		public void InitComponent(object obj)
		{
			m_BlackHoleCtrl = (BlackHoleCtrl)obj;
		}
	}
}
