// Stand-in for ZallaVexFramework's MVVM controllers and view models (the ZallaVexFramework library is not available here).
using System.Collections.Generic;
using ZallaVexFramework.Singleton;

namespace ZallaVexFramework.UI
{
    public interface IController
    {
    }

    /// <summary>
    /// A panel's data; it knows the controller that owns it.
    /// </summary>
    public abstract class ViewModelBase
    {
        private readonly IController m_controller;

        protected ViewModelBase(IController controller)
        {
            m_controller = controller;
        }

        public T CurController<T>() where T : class, IController
        {
            return m_controller as T;
        }
    }

    /// <summary>
    /// A singleton controller owning view models by index; InitViewModel runs once when the
    /// singleton is created.
    /// </summary>
    public abstract class MVVMController<T> : CSingleton<T>, IController where T : MVVMController<T>
    {
        private readonly Dictionary<int, ViewModelBase> m_viewModels = new Dictionary<int, ViewModelBase>();

        public override void OnSingletonInit()
        {
            base.OnSingletonInit();
            InitViewModel();
        }

        public abstract void InitViewModel();

        protected void Add(int index, ViewModelBase viewModel)
        {
            m_viewModels[index] = viewModel;
        }

        /// <summary>
        /// The view model added at that index, or null.
        /// </summary>
        public ViewModelBase this[int index]
        {
            get
            {
                ViewModelBase viewModel;
                m_viewModels.TryGetValue(index, out viewModel);
                return viewModel;
            }
        }
    }
}
