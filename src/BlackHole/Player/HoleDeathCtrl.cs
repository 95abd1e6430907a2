/*
 * Handles a hole's death by hiding its sprite, trigger collider and name UI, then at once asks the
 * controller to revive, which starts the delayed revive flow.
 */
using UnityEngine;

namespace BlackHole.Player
{
    public class HoleDeathCtrl : MonoBehaviour,IHoleDeathCtrl,IComponent
    {
        protected GameObject holeSprite;
        protected Collider holeCollider;
        protected GameObject HoleUI;
        protected BlackHoleCtrl m_BlackHoleCtrl;
        
        private void Awake()
        {
            // Paths are relative to the BlackHole object this component is added to.
            holeSprite = transform.Find("BlackHoleSprite").gameObject;
            holeCollider = GetComponent<SphereCollider>();
            HoleUI = transform.Find("ScaleSyncHolder/HoleUI").gameObject;
        }

        protected virtual void SetDisplayActive(bool isActive)
	    {
		    holeSprite.SetActive(isActive);
		    holeCollider.enabled = isActive;
            HoleUI.SetActive(isActive);
	    }
        
        public virtual void HoleDeath()
        {
            SetDisplayActive(false);
            // With the collider disabled first, the hole can neither eat nor be eaten during the
            // wait.
            m_BlackHoleCtrl.Revive();
        }

        public void InitComponent(object obj)
        {
            m_BlackHoleCtrl = (BlackHoleCtrl) obj;
        }
    }
}
