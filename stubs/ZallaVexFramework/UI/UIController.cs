// Stand-in for ZallaVexFramework's UIController, the root of the UI layers (the ZallaVexFramework library is not available here).
using System.Collections.Generic;
using UnityEngine;
using ZallaVexFramework.Singleton;

namespace ZallaVexFramework.UI
{
    public enum AutoLayerTag
    {
        Bottom,
        Middle,
        Top
    }

    /// <summary>
    /// The "UIController" root kept across scene loads, with the child layers Bottom, Middle and
    /// Top, and the open panels by type name.
    /// </summary>
    public class UIController : CMonoSingleton<UIController>
    {
        private readonly Dictionary<string, UGUIPanel> m_allUI = new Dictionary<string, UGUIPanel>();
        private readonly Dictionary<AutoLayerTag, Transform> m_layers = new Dictionary<AutoLayerTag, Transform>();

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            foreach (AutoLayerTag tag in new[] { AutoLayerTag.Bottom, AutoLayerTag.Middle, AutoLayerTag.Top })
            {
                Transform layer = new GameObject(tag.ToString()).transform;
                layer.SetParent(transform, false);
                m_layers[tag] = layer;
            }
        }

        public bool IsInAllUIDic(string typeName)
        {
            return GetPanel(typeName) != null;
        }

        internal Transform GetLayer(AutoLayerTag tag)
        {
            return m_layers[tag];
        }

        /// <summary>
        /// The live panel registered under that name, or null (a destroyed one is dropped).
        /// </summary>
        internal UGUIPanel GetPanel(string typeName)
        {
            UGUIPanel panel;
            if (!m_allUI.TryGetValue(typeName, out panel))
            {
                return null;
            }
            if (panel == null)
            {
                m_allUI.Remove(typeName);
                return null;
            }
            return panel;
        }

        internal void AddPanel(string typeName, UGUIPanel panel)
        {
            m_allUI[typeName] = panel;
        }

        internal void RemovePanel(string typeName)
        {
            m_allUI.Remove(typeName);
        }
    }
}
