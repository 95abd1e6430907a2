// Stand-in for ZallaVexFramework's MVVM data binding (Property, ObserverList, Binder) (the ZallaVexFramework library is not available here).
using System;
using System.Collections.Generic;

namespace ZallaVexFramework.UI
{
    public delegate void ValueChangedHandler<T>(T oldValue, T newValue);

    public delegate void ItemAddedHandler<T>(T item);

    /// <summary>
    /// A bindable value: every assignment, even of the same value, notifies with (old, new).
    /// </summary>
    public class Property<T>
    {
        private T m_value;

        internal event ValueChangedHandler<T> ValueChanged;

        public T Value
        {
            get { return m_value; }
            set
            {
                T oldValue = m_value;
                m_value = value;
                if (ValueChanged != null)
                {
                    ValueChanged(oldValue, value);
                }
            }
        }
    }

    /// <summary>
    /// A bindable list: each Add notifies with the added item.
    /// </summary>
    public class ObserverList<T>
    {
        private readonly List<T> m_items = new List<T>();

        internal event ItemAddedHandler<T> ItemAdded;

        public void Add(T item)
        {
            m_items.Add(item);
            if (ItemAdded != null)
            {
                ItemAdded(item);
            }
        }

        public void Clear()
        {
            m_items.Clear();
        }
    }

    /// <summary>
    /// Binds a panel's handlers to view-model properties and lists; the bindings are dropped
    /// when the panel is destroyed by UIMgr.
    /// </summary>
    public class Binder
    {
        private readonly List<Action> m_unbinders = new List<Action>();

        /// <summary>
        /// Calls the handler once now with (default, current value), then on each assignment.
        /// </summary>
        public void Add<T>(Property<T> property, ValueChangedHandler<T> handler)
        {
            handler(default(T), property.Value);
            property.ValueChanged += handler;
            m_unbinders.Add(() => property.ValueChanged -= handler);
        }

        /// <summary>
        /// Calls the handler for each item added to the list from now on.
        /// </summary>
        public void AddList<T>(ObserverList<T> list, ItemAddedHandler<T> handler)
        {
            list.ItemAdded += handler;
            m_unbinders.Add(() => list.ItemAdded -= handler);
        }

        internal void UnbindAll()
        {
            foreach (Action unbind in m_unbinders)
            {
                unbind();
            }
            m_unbinders.Clear();
        }
    }
}
