/*
 * One column of a combined filter: each instance selects a value of type T extracted from elements
 * of type U, and all instances sharing one HashSet of filters narrow each other. AvailableValues
 * lists the values still reachable under the other filters. Changing SelectedValue raises change
 * notices and calls the shared update action so the owner can recompute results. Clear returns the
 * selection to the unselected value, which makes Matches accept everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels
{
    public class FilterViewModel<T,U> : PropertyChangedBase, IFilter<U>, IClearable, ISelectable<T>
    {
        #region Fields

        protected readonly T m_UnselectedValue;
        private readonly IComparer<T> m_Comparer;
        protected readonly Func<U,T> m_ElementSelector;
        protected readonly Func<U,T,bool> m_CustomFilterFunc;
        protected readonly IEnumerable<U> m_UnfilteredElements;
        protected readonly HashSet<IFilter<U>> m_AllFilters;
        protected readonly Action m_UpdateAction;

        private T m_SelectedValue;
        private bool m_IsEnabled = true;
        private ICommand m_ClearFilterCommand;
        #endregion

        #region Properties

        public T SelectedValue
        {
            get => m_SelectedValue;
            set
            {
                // Only when SetAndNotify returns true are AvailableValues re-raised and
                // m_UpdateAction called, so assigning an equal value does neither.
                if (SetAndNotify(ref m_SelectedValue, value))
                {
                    OnPropertyChanged(nameof(AvailableValues));
                    m_UpdateAction();
                }
            }
        }

        public bool IsEnabled
        {
            get => m_IsEnabled;
            set => SetAndNotify(ref m_IsEnabled, value);
        }

        public virtual IEnumerable<T> AvailableValues
        {
            get
            {
                // A lazy query rebuilt on each enumeration: an element is kept when every filter
                // yielded by ExceptItem(this) matches it, then mapped to T, deduplicated and
                // sorted. A null m_Comparer makes OrderBy use the default comparer for T.
                var availableValues = m_UnfilteredElements
                    .Where(e=> m_AllFilters.ExceptItem(this).All(x=> x.Matches(e)))
                    .Select(m_ElementSelector)
                    .Distinct()
                    .OrderBy(e=>e, m_Comparer);
                
                return availableValues;
            }
        }
        
        public ICommand ClearFilterCommand => m_ClearFilterCommand ?? (m_ClearFilterCommand = new DelegateCommand(Clear));
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// filterFunc replaces the equality test in Matches; unselectedValue defaults to
        /// default(T), e.g. null when T is int?.
        /// </summary>
        public FilterViewModel(
            Func<U,T> elementSelector,
            IEnumerable<U> unfilteredElements,
            HashSet<IFilter<U>> allFilters,
            Action updateAction,
            Func<U,T,bool> filterFunc = null,
            IComparer<T> comparer = null,
            T unselectedValue = default)
        {
            m_ElementSelector = elementSelector;
            m_UnfilteredElements = unfilteredElements;
            m_AllFilters = allFilters;
            m_UpdateAction = updateAction;
            m_UnselectedValue = unselectedValue;
            m_CustomFilterFunc = filterFunc;
            m_Comparer = comparer;
        }

        #endregion

        /// <summary>
        /// An element matches while nothing is selected, else when the custom filter accepts it or its value equals the selected one.
        /// </summary>
        public virtual bool Matches(U value)
        {
            // With T = int?, every element matches while SelectedValue is null. After 16 is
            // selected, only elements whose selector yields 16 match, unless a custom filter
            // decides.
            if (EqualityComparer<T>.Default.Equals(SelectedValue, m_UnselectedValue))
                return true;

            return m_CustomFilterFunc != null
                ? m_CustomFilterFunc(value, SelectedValue)
                : EqualityComparer<T>.Default.Equals(m_ElementSelector(value), SelectedValue);
        }

        public void Clear()
        {
            SelectedValue = m_UnselectedValue;
        }
    }
}
