/*
 * Brings a dead hole back: after reviveTime seconds it resets the level data and shows the hole
 * again, keeps it Invincible for invincibleTime seconds, then marks it Alive.
 */
using System.Collections;
using UnityEngine;

namespace BlackHole.Player
{
    public class HoleReviveCtrl : MonoBehaviour,IHoleReviveCtrl,IComponent
    {
        protected GameObject holeSprite;
        protected Collider holeCollider;
        protected GameObject HoleUI;
        protected BlackHoleCtrl m_BlackHoleCtrl;

        protected float reviveTime = 3f;
        protected float invincibleTime = 3f;

        private void Awake()
        {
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
        
        public virtual void Revive()
        {
            StartCoroutine(ReviveCoroutine());
        }
        
        protected virtual IEnumerator ReviveCoroutine()
        {
            yield return new WaitForSeconds(reviveTime);
            m_BlackHoleCtrl.HoleData.ResetLevelData();
            SetDisplayActive(true);
            m_BlackHoleCtrl.BlackHoleState = BlackHoleState.Invincible;
            Debug.Log("[" + m_BlackHoleCtrl.gameObject.name + "] Revived and Enable Invincible!");
            
            // HoleConsumeCtrl refuses to eat an Invincible hole, so this wait is the protection
            // window.
            yield return new WaitForSeconds(invincibleTime);
            m_BlackHoleCtrl.BlackHoleState = BlackHoleState.Alive;
            Debug.Log("["+m_BlackHoleCtrl.gameObject.name+"] Disable Invincible.");
        }

        public virtual void InitComponent(object obj)
        {
            m_BlackHoleCtrl = (BlackHoleCtrl) obj;
            // Cancels any revive still pending when the component is initialized again.
            StopAllCoroutines();
        }
    }
}
