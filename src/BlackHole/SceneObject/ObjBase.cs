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
        /// The name the cached row was found under: cars are renamed after spawning, so a new
        /// name means a new lookup.
        /// </summary>
        private string objectDataName;

        /// <summary>
        /// Cached per object, since holes ask every frame; a missing row returns null and is not
        /// cached.
        /// </summary>
        public Props GetObjectData()
        {
            if (objectData == null || objectDataName != name)
            {
                Props data = JsonTools.LoadJsonData<Props>(name);
                if (data == null)
                {
                    return null;
                }
                objectData = data;
                objectDataName = name;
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
            var targetPos = hole.position;
            while (elaspedTime < attractTime)
            {
                elaspedTime += Time.deltaTime;
                // The hole may keep moving, so its position is read every frame.
                if (hole != null)
                {
                    targetPos = hole.position;
                }
                float t = Mathf.Clamp01(elaspedTime / attractTime);
                transform.position = Vector3.Lerp(startPos, targetPos, t);
                transform.localScale = Vector3.Lerp(startScale, Vector3.zero, t);
                yield return null;
            }
            gameObject.SetActive(false);
        }
    }
}
