using System.Collections;
using BlackHole.Managers;
using BlackHole.Tools;
using QFramework;
using UnityEngine;

namespace BlackHole.SceneObject
{
    /// <summary>
    /// A consumable scene object; its Props row is keyed by the object's name.
    /// </summary>
    public class ObjBase : MonoBehaviour
    {
        private float attractTime = 0.3f;

        private Props objectData;

        /// <summary>
        /// Cached per object, since holes ask every frame (cars get this component once named by
        /// their car id).
        /// </summary>
        public Props GetObjectData()
        {
            if (objectData == null)
            {
                objectData = JsonTools.LoadJsonData<Props>(name);
            }
            return objectData;
        }

        /// <summary>
        /// Counted as eaten at once, then pulled into the hole while shrinking and hidden.
        /// </summary>
        public void AttractByHole(Transform hole)
        {
            Singleton<DataManager>.Instance.SceneObjsScorCount++;
            StartCoroutine(AttractLerp(hole));
        }

        private IEnumerator AttractLerp(Transform hole)
        {
            var elaspedTime = 0f;
            var startPos = transform.position;
            var startScale = transform.localScale;
            while (elaspedTime < attractTime)
            {
                elaspedTime += Time.deltaTime;
                // The hole may keep moving, so its position is read every frame.
                transform.position = Vector3.Lerp(startPos, hole.position, elaspedTime / attractTime);
                transform.localScale = Vector3.Lerp(startScale, Vector3.zero, elaspedTime / attractTime);
                yield return null;
            }
            gameObject.SetActive(false);
        }
    }
}
