/*
 * Backs a text search box: SelectedValue holds the typed text, and the search command copies it
 * into m_SearchValue, runs the refresh action a derived class supplies, and re-raises CanClear.
 */
using System;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseBase.ViewModels
{
    public class SearchFilterBase : PropertyChangedBase
    {
        #region Fields

        protected Action m_RefreshAction;
        protected string m_SelectedValue;
        protected string m_SearchValue;
        private DelegateCommand m_SearchCommand;
        private DelegateCommand m_ClearCommand;

        #endregion

        #region Public Properties

        public ICommand SearchCommand => m_SearchCommand ?? (m_SearchCommand = new DelegateCommand(Search));
        public ICommand ClearCommand => m_ClearCommand ?? (m_ClearCommand = new DelegateCommand(Clear));
        /// <summary>
        /// True only after a search ran with non-empty text; typing alone does not change it.
        /// </summary>
        public bool CanClear => !string.IsNullOrEmpty(m_SearchValue);
        public string SelectedValue
        {
            get => m_SelectedValue;
            set => SetAndNotify(ref m_SelectedValue, value);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Empties the text and searches again, so the refresh sees an empty search value and
        /// CanClear turns false.
        /// </summary>
        public void Clear()
        {
            SelectedValue = string.Empty;
            Search();
        }

        private void Search()
        {
            m_SearchValue = SelectedValue;
            m_RefreshAction?.Invoke();
            OnPropertyChanged("CanClear");
        }
        #endregion
    }
}
