/*
 * A search object, set through StartSearchCommand or directly, hides the found popup and raises
 * SearchObjectChanged unless publishing is off or the meta info's search type is Undefine. An
 * optional filter popup offers price groups and IPC family types. Choosing one filter resets the
 * other to its first entry and reports the choice through the meta info's callback. The found
 * popup opens through the meta info's OpenMlfbFoundPopUp callback and enables
 * NavigateToConfigurationCommand, which passes the found value to StartNavigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search.ViewModels
{
	internal abstract class SearchViewModel<T> : ViewModelBase, ISearchPresenter<T>
	{
		#region Private Members

		private IEnumerable<string> _ipcFamilyTypes;
		private IEnumerable<string> _priceGroups;
		private T _searchObject;
		private string _selectedIpcFamilyType;
		private string _selectedPriceGroup;
		private bool _showFilterPopUp;
		private bool _showMlfbFoundPopUp;

		/// <summary>
		/// Triggers cleaning of the mlfbsearch
		/// </summary>
		public event Action<T> SearchObjectChanged;

		/// <summary>
		/// Triggers updating all other cobarmlfbs
		/// </summary>
		public event Action SearchObjectCleared;
		#endregion

		#region Public Properties

		public DelegateCommand ClearSearchCommand { get; private set; }

		public IEnumerable<string> IpcFamilyTypes
		{
			get => _ipcFamilyTypes;
			set
			{
				_ipcFamilyTypes = value;
				RaisePropertyChanged("IpcFamilyTypes");
			}
		}

		public DelegateCommand<T> NavigateToConfigurationCommand { get; private set; }

		public IEnumerable<string> PriceGroups
		{
			get => _priceGroups;
			set
			{
				_priceGroups = value;
				RaisePropertyChanged("PriceGroups");
			}
		}

		public bool PublishSearchChanged { get; set; }

		public SearchMetaInfo SearchMetaInfo { get; private set; }

		public T SearchObject
		{
			get => _searchObject;
			set
			{
				_searchObject = value;
				RaisePropertyChanged("SearchObject");
				RaiseSearchChanged(_searchObject);
				RefreshCommands();
			}
		}

		public SearchTypes SearchType => SearchMetaInfo?.SearchType ?? SearchTypes.Undefine;

		public string SelectedIpcFamilyType
		{
			get => _selectedIpcFamilyType;
			set
			{
				// An unchanged value returns early, so no notification or filter callback fires.
				if (string.Equals(_selectedIpcFamilyType, value))
				{
					return;
				}

				_selectedIpcFamilyType = value;
				RaisePropertyChanged("SelectedIpcFamilyType");

				// The field is written directly, bypassing the SelectedPriceGroup setter, so its
				// callback does not fire. First() throws if PriceGroups is null or empty.
				_selectedPriceGroup = PriceGroups.First();
				RaisePropertyChanged("SelectedPriceGroup");

				SearchMetaInfo?.OnIpcFamilyTypeFilterChanged?.Invoke(value);
			}
		}

		public string SelectedPriceGroup
		{
			get => _selectedPriceGroup;
			set
			{
				if (string.Equals(_selectedPriceGroup, value))
				{
					return;
				}

				_selectedPriceGroup = value;
				RaisePropertyChanged("SelectedPriceGroup");

				// The mirror of the family-type setter: the family filter goes back to its first
				// entry without firing its own callback. IpcFamilyTypes must be non-null and
				// non-empty.
				_selectedIpcFamilyType = IpcFamilyTypes.First();
				RaisePropertyChanged("SelectedIpcFamilyType");

				SearchMetaInfo?.OnPriceGroupFilterChanged?.Invoke(value);
			}
		}

		public bool ShowFilterPopUp
		{
			get => _showFilterPopUp;
			set
			{
				_showFilterPopUp = value;
				RaisePropertyChanged("ShowFilterPopUp");
			}
		}

		public bool ShowMlfbFoundPopUp
		{
			get => _showMlfbFoundPopUp;
			set
			{
				_showMlfbFoundPopUp = value;
				// The navigate command's CanExecute reads this flag, so it is re-queried as soon
				// as the flag changes.
				NavigateToConfigurationCommand.RaiseCanExecuteChanged();
				RaisePropertyChanged("ShowMlfbFoundPopUp");
			}
		}

		public DelegateCommand<T> StartSearchCommand { get; private set; }

		/// <summary>
		/// Returns null when there is no meta info or no text provider.
		/// </summary>
		public string ToolTipText => SearchMetaInfo?.TextProvider?.GetText(SearchMetaInfo.ToolTipText);

		public string WatermarkLocalizdText
		{
			get
			{
				if (SearchMetaInfo == null)
				{
					return null;
				}

				if (!string.IsNullOrEmpty(SearchMetaInfo.LocalizedWatermarkText))
				{
					return SearchMetaInfo.LocalizedWatermarkText;
				}

				return SearchMetaInfo.TextProvider?.GetText(SearchMetaInfo.WatermarkTextId);
			}
		}

		#endregion

		#region Constructor

		protected internal SearchViewModel(SearchMetaInfo searchMetaInfo)
		{
			SearchMetaInfo = searchMetaInfo;
			// Publishing starts on. Dispose turns it off before resetting SearchObject, so
			// disposal raises no SearchObjectChanged.
			PublishSearchChanged = true;

			if (SearchMetaInfo != null && SearchMetaInfo.ShowIpcFilterPopUp)
			{
				InitFilter();
			}

			// The own handler is attached only when no callback was supplied, so a callback set
			// beforehand is kept.
			if (SearchMetaInfo != null && SearchMetaInfo.OpenMlfbFoundPopUp == null)
			{
				SearchMetaInfo.OpenMlfbFoundPopUp += OpenMlfbFoundPopUp;
			}

			RegisterCommands();
		}

		#endregion

		#region Public Methods & Functions

		/// <summary>
		/// After this, SearchMetaInfo is null, so SearchType returns Undefine and the
		/// callback-based members do nothing.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			UnregisterCommands();

			PublishSearchChanged = false;
			SearchObject = default(T);
			SearchMetaInfo = null;
		}

		#endregion

		#region Private Methods & Functions

		/// <summary>
		/// Copies both filter lists from the meta info, preselects the first entry of each by
		/// writing the fields directly so that no filter callback fires, and opens the filter
		/// popup. After a clear this resets the filters to their first entries.
		/// </summary>
		private void InitFilter()
		{
			if (SearchMetaInfo == null || !SearchMetaInfo.ShowIpcFilterPopUp)
			{
				return;
			}

			PriceGroups = SearchMetaInfo.PriceGroups;
			IpcFamilyTypes = SearchMetaInfo.IpcFamilyTypes;

			if (PriceGroups != null && SearchMetaInfo.PriceGroups.Any())
			{
				_selectedPriceGroup = SearchMetaInfo.PriceGroups.First();
			}

			if (IpcFamilyTypes != null && SearchMetaInfo.IpcFamilyTypes.Any())
			{
				_selectedIpcFamilyType = SearchMetaInfo.IpcFamilyTypes.First();
			}

			ShowFilterPopUp = true;
		}

		#endregion

		#region Event and Command Handlers

		private void OnClearSearchCommandExecute()
		{
			// Going through the setter raises SearchObjectChanged with the default value before
			// SearchObjectCleared is raised.
			SearchObject = default(T);
			RaiseSearchObjectCleared();

			InitFilter();
		}

		private bool OnNavigateToConfigurationCommandCanExecute(T mlfb)
		{
			return ShowMlfbFoundPopUp;
		}

		private void OnNavigateToConfigurationCommandExecute(T mlfb)
		{
			// When T is not string, the cast gives null and null is passed on.
			SearchMetaInfo?.StartNavigation?.Invoke(mlfb as string);
		}

		private bool OnStartMlfbSearchCommandCanExecute(T searchObject)
		{
			return true;
		}

		private void OnStartSearchCommandExecute(T searchObject)
		{
			SearchObject = searchObject;
		}

		private void OpenMlfbFoundPopUp(string foundMlfb)
		{
			ShowMlfbFoundPopUp = true;
		}

		protected void RaiseSearchChanged(T searchObject)
		{
			//we just want to know for other cobarSearches if there were any matches or not.
			//the popup itself should be shown as any new search
			ShowMlfbFoundPopUp = false;

			if (!PublishSearchChanged)
			{
				return;
			}

			// Only an explicit Undefine suppresses the event. With a null meta info the event is
			// still raised, even though the SearchType property reports Undefine in that case.
			if (SearchMetaInfo != null && SearchMetaInfo.SearchType == SearchTypes.Undefine)
			{
				return;
			}

			SearchObjectChanged?.Invoke(searchObject);
		}

		protected void RaiseSearchObjectCleared()
		{
			SearchObjectCleared?.Invoke();
		}

		protected virtual void RefreshCommands()
		{
			// The null checks cover calls made before RegisterCommands or after
			// UnregisterCommands, such as the SearchObject reset in Dispose.
			StartSearchCommand?.RaiseCanExecuteChanged();
			ClearSearchCommand?.RaiseCanExecuteChanged();
		}

		protected virtual void RegisterCommands()
		{
			StartSearchCommand = new DelegateCommand<T>(OnStartSearchCommandExecute, OnStartMlfbSearchCommandCanExecute);
			ClearSearchCommand = new DelegateCommand(OnClearSearchCommandExecute);
			NavigateToConfigurationCommand = new DelegateCommand<T>(OnNavigateToConfigurationCommandExecute, OnNavigateToConfigurationCommandCanExecute);
		}

		protected virtual void UnregisterCommands()
		{
			StartSearchCommand = null;
			ClearSearchCommand = null;
		}

		#endregion
	}
}
