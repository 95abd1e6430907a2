/*
 * Player variant of the level-up growth that also scales the sibling ScaleSyncHolder_Camera toward
 * the level's camera distance scale during the same lerp.
 */
using System.Collections;
using UnityEngine;

namespace BlackHole.Player
{
	public class PlayerLevelUpCtrl : HoleLevelUpCtrl
	{
		private Transform scaleSyncHolder_Cam;

		protected override void Awake()
		{
			base.Awake();
			// Looked up from the parent, so the camera holder is a sibling of the BlackHole object
			// rather than a child.
			scaleSyncHolder_Cam = transform.parent.Find("ScaleSyncHolder_Camera");
		}

		protected override void SizeGrow(PlayerHole currentLevelData, PlayerHole nextLevelData)
		{
			StartCoroutine(ChildrenSizeGrowLerp((float)currentLevelData.Radius, (float)currentLevelData.CamDistanceScale));
		}

		private IEnumerator ChildrenSizeGrowLerp(float targetRadius, float targetCamScale)
		{
			var elaspedTime = 0f;
			var endScale = baseScale * (targetRadius * scaleRadiusRatio);
			// A camera scale of 1.2, for example, becomes (1.2, 1.2, 1.2).
			var endCamScale = new Vector3(targetCamScale, targetCamScale, targetCamScale);
			Debug.Log("[" + transform.parent.name + "] Growing size, endScale = " + endScale);
			Debug.Log("[" + transform.parent.name + "] Growing camera size, endScale = " + endCamScale);
			while (elaspedTime < growTime)
			{
				elaspedTime += Time.deltaTime;
				transform.localScale = Vector3.Lerp(transform.localScale, endScale, elaspedTime / growTime);
				scaleSyncHolder_Cam.localScale = Vector3.Lerp(scaleSyncHolder_Cam.localScale, endCamScale, elaspedTime / growTime);
				yield return null;
			}
			transform.localScale = endScale;
			scaleSyncHolder_Cam.localScale = endCamScale;
		}
	}
}
