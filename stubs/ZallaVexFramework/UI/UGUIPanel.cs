// Stand-in for ZallaVexFramework's UGUIPanel, the base of every UI panel (the ZallaVexFramework library is not available here).
using System;
using UnityEngine;

namespace ZallaVexFramework.UI
{
    /// <summary>
    /// A UI panel built by UIMgr from the prefab at Path; InitVariable, Binding and
    /// InitEventRegist run once, before the first Show.
    /// </summary>
    public abstract class UGUIPanel : MonoBehaviour
    {
        private readonly Binder m_binder = new Binder();
        private ViewModelBase m_viewModel;

        public abstract string Path { get; }

        protected Binder Binder
        {
            get { return m_binder; }
        }

        public bool ActiveSelf
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        /// <summary>
        /// False when the panel was opened with isCache == false: closing it destroys it.
        /// </summary>
        internal bool IsCache { get; private set; }

        public T CurViewModel<T>() where T : ViewModelBase
        {
            return m_viewModel as T;
        }

        protected abstract void InitVariable();

        protected abstract void Binding();

        protected abstract void InitEventRegist();

        protected abstract void UnInitEventRegist();

        public abstract void Show(Action action = null);

        public abstract void Hide(Action action = null);

        internal void Initialize(ViewModelBase viewModel, bool isCache)
        {
            m_viewModel = viewModel;
            IsCache = isCache;
            InitVariable();
            Binding();
            InitEventRegist();
        }

        internal void Release()
        {
            UnInitEventRegist();
            m_binder.UnbindAll();
        }
    }
}
