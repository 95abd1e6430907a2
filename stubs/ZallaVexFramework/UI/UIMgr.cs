// Stand-in for ZallaVexFramework's UIMgr, which opens, closes and destroys UI panels (the ZallaVexFramework library is not available here).
using System;
using UnityEngine;
using ZallaVexFramework.Singleton;
using Object = UnityEngine.Object;

namespace ZallaVexFramework.UI
{
    public static class UIMgr
    {
        /// <summary>
        /// Shows the open panel of type T and brings it to the front of its layer, or builds it
        /// from its prefab (inactive, so its Awake/OnEnable wait for the first Show), runs
        /// InitVariable, Binding and InitEventRegist with the given view model, and shows it.
        /// An open panel keeps its own view model.
        /// </summary>
        public static void OpenUI<T>(AutoLayerTag layerTag = AutoLayerTag.Top, ViewModelBase viewModel = null,
            Action action = null, bool isCache = true) where T : UGUIPanel
        {
            UIController controller = UIController.Instance;
            string typeName = typeof(T).Name;
            UGUIPanel open = controller.GetPanel(typeName);
            if (open != null)
            {
                open.Show(action);
                BringToFront(open.transform);
                return;
            }

            // A MonoBehaviour made outside AddComponent has no GameObject; it only tells the path.
            string path = ((T)Activator.CreateInstance(typeof(T), true)).Path;
            GameObject go = PrefabCopy.InstantiateInactive(Resources.Load<GameObject>(path), controller.GetLayer(layerTag));
            go.name = typeName;
            T panel = go.GetComponent<T>();
            if (panel == null)
            {
                panel = go.AddComponent<T>();
            }
            panel.Initialize(viewModel, isCache);
            controller.AddPanel(typeName, panel);
            panel.Show(action);
        }

        /// <summary>
        /// Hides the open panel of type T; one opened with isCache == false is destroyed instead
        /// of kept.
        /// </summary>
        public static void CloseUI<T>() where T : UGUIPanel
        {
            UGUIPanel panel = UIController.Instance.GetPanel(typeof(T).Name);
            if (panel == null)
            {
                return;
            }
            panel.Hide(null);
            if (!panel.IsCache)
            {
                Remove(panel, typeof(T).Name);
            }
        }

        /// <summary>
        /// Hides, unregisters and destroys the open panel of type T.
        /// </summary>
        public static void DestoryUI<T>() where T : UGUIPanel
        {
            UGUIPanel panel = UIController.Instance.GetPanel(typeof(T).Name);
            if (panel == null)
            {
                return;
            }
            panel.Hide(null);
            Remove(panel, typeof(T).Name);
        }

        private static void Remove(UGUIPanel panel, string typeName)
        {
            panel.Release();
            UIController.Instance.RemovePanel(typeName);
            Object.Destroy(panel.gameObject);
        }

        /// <summary>
        /// Makes the panel the last child of its layer, so it draws above the others.
        /// </summary>
        private static void BringToFront(Transform panel)
        {
            Transform layer = panel.parent;
            panel.SetParent(null, false);
            panel.SetParent(layer, false);
        }
    }
}
