using UnityEngine;
using UnityEngine.UI;

namespace BlackHole.Player
{
	/// <summary>
	/// Shows the hole's name on HoleUI.
	/// </summary>
	public class PlayerUICtrl : MonoBehaviour,IComponent
	{
		private BlackHoleCtrl m_BlackHoleCtrl;

		public void SetHoleName(string holeName)
		{
			GetComponent<Text>().text = holeName;
		}

		public void InitComponent(object obj)
		{
			m_BlackHoleCtrl = (BlackHoleCtrl)obj;
		}
	}
}
