/*
 * Keeps the hole's size in step with its level: at initialization it sizes the collider and sprite
 * from the current level radius and records the starting scale, then on each LevelUpEvent it grows
 * the transform over growTime seconds toward a scale proportional to the new radius.
 */
using System.Collections;
using BlackHole.Managers;
using ZallaVexFramework;
using QFramework;
using UnityEngine;
using UnityEngine.Events;

namespace BlackHole.Player
{
	public class HoleLevelUpCtrl : MonoBehaviour,IComponent
	{
        protected float scaleRadiusRatio;
        protected Vector3 baseScale;
        protected Transform scaleSyncHolder;
		protected SpriteRenderer holeRenderer;
        protected SphereCollider holeCollider;

        protected BlackHoleCtrl m_BlackHoleCtrl;

		protected float growTime = 0.5f;

        protected virtual void Awake()
        {
			holeRenderer = transform.Find("BlackHoleSprite").GetComponent<SpriteRenderer>();
            holeCollider = GetComponent<SphereCollider>();
            scaleSyncHolder = transform.Find("ScaleSyncHolder");
        }

        protected virtual void InitializeScale()
	    {
            holeCollider.radius = (float)m_BlackHoleCtrl.HoleData.CurrentHoleData.Radius;
            // The collider radius stays at the starting value; later growth scales the whole
            // transform, which enlarges the sphere collider along with the sprite.
            holeRenderer.transform.LocalScale(holeCollider.radius / 1.5f);
            scaleSyncHolder.transform.LocalScale(holeRenderer.transform.localScale);
            baseScale = transform.localScale;
            // The ratio is one over the starting radius, so an end scale of
            // baseScale * radius * ratio maps the radius linearly onto scale. A starting radius of
            // 0 would divide by zero.
            scaleRadiusRatio = 1f / (float)m_BlackHoleCtrl.HoleData.CurrentHoleData.Radius;
            // Radius times its reciprocal is 1, so this leaves the scale at baseScale.
            transform.localScale = baseScale * ((float)m_BlackHoleCtrl.HoleData.CurrentHoleData.Radius * scaleRadiusRatio);
        }

	    protected virtual void SizeGrow(PlayerHole currentLevelData, PlayerHole nextLevelData)
	    {
	        StartCoroutine(SizeGrowLerp((float)currentLevelData.Radius));
	    }

        private IEnumerator SizeGrowLerp(float targetRadius)
	    {
	        var elaspedTime = 0f;
	        // For example, a starting radius of 2 gives a ratio of 0.5, and a new radius of 3
	        // gives endScale = baseScale * 1.5.
	        var endScale = baseScale * (targetRadius* scaleRadiusRatio);
            Debug.Log("[" + transform.parent.name +"] Growing size, endScale = " + endScale);
            while (elaspedTime < growTime)
	        {
	            elaspedTime += Time.deltaTime;
	            // Lerping from the current scale with a rising fraction eases in faster than a
	            // straight line; the assignment after the loop lands exactly on endScale.
	            transform.localScale = Vector3.Lerp(transform.localScale, endScale, elaspedTime / growTime);
	            yield return null;
	        }
	        transform.localScale = endScale;
        }

		public void InitComponent(object obj)
		{
			m_BlackHoleCtrl = (BlackHoleCtrl)obj;
			// Must follow setting m_BlackHoleCtrl and the data initialization, since the radius is
			// read from the current level data.
			InitializeScale();
			m_BlackHoleCtrl.HoleData.LevelUpEvent += SizeGrow;
        }
	}
}
