/*
 * Backs the price settings tab. It reloads the user's selectable companies from CommercialService
 * on every mall connection change, lets the user pick one by SAP account id, switch between list
 * and customer prices, and enter a special price agreement, all stored in AppSettings. A search
 * text filters the companies into FilteredCompanies, which holds at most twelve matches, and
 * SearchBarSuffix reports when the list is cut. Without mall access the company map is empty and
 * SelectedCompany returns null.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels.Details;

using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Collections.Generic;

internal class PriceSettingsViewModel : OptionsTabItemViewModel
{
    /// <summary>
    /// Caps FilteredCompanies, and also sets the threshold for the search box, which appears only
    /// when there are more than 12 companies.
    /// </summary>
    private const int NumberOfCompaniesToDisplay = 12;
    private string _searchText;
    private IReadOnlyDictionary<string, UserCompanyData> _availableCompanies;

    public FastObservableCollection<UserCompanyData> FilteredCompanies { get; } = new();

    public PriceSettingsViewModel(string header) : base(header)
    {
        CommercialService.MallConnectionChanged += UpdatePriceSettings;
        UpdatePriceSettings();
    }

    public bool IsPriceSettingsEnabled => CommercialService.HasMallAccess();

    /// <summary>
    /// When no map is loaded, the lifted comparison yields false; selection is enabled only with
    /// two or more companies.
    /// </summary>
    public bool IsCompanySelectionEnabled => _availableCompanies?.Count > 1;

    public bool IsSearchBoxAndInfoTextVisible => _availableCompanies?.Count > NumberOfCompaniesToDisplay;

    public UserCompanyData SelectedCompany
    {
        get
        {
            if (!CommercialService.HasMallAccess())
            {
                return null;
            }

            // The getter also writes: it passes the stored id through
            // SetAndGetSelectedSapAccountId and stores the result. It then returns the first
            // company with that id, or simply the first company when the id is null or empty.
            AppSettings.SapAccountId = CommercialService.SetAndGetSelectedSapAccountId(AppSettings.SapAccountId);
            return _availableCompanies?.Values.FirstOrDefault(c =>
                string.IsNullOrEmpty(AppSettings.SapAccountId) || c.SapAccountId == AppSettings.SapAccountId);
        }
        set
        {
            if (value == null || !CommercialService.HasMallAccess())
            {
                return;
            }

            // Matches by DisplayName rather than by reference, so an entry from the filtered list
            // selects the stored company. An unknown name or a company without an id leaves the
            // selection unchanged.
            var sapAccountId = _availableCompanies?.Values.FirstOrDefault(c => c.DisplayName == value.DisplayName)?.SapAccountId;
            if (string.IsNullOrEmpty(sapAccountId))
            {
                return;
            }

            AppSettings.SapAccountId = CommercialService.SetAndGetSelectedSapAccountId(sapAccountId);
            CommercialService.ClearCommercialDataCache();
            RaisePropertyChanged(nameof(SelectedCompany));
            RaisePropertyChanged(nameof(SelectedCompanyDisplayName));
        }
    }

    public string SelectedCompanyDisplayName => SelectedCompany?.DisplayName;

    public string SearchBarSuffix { get; private set; }

    public string SearchText
    {
        // Never null to callers, so UpdateFilteredCompanies can lowercase it before any search has
        // been typed.
        get => _searchText ?? string.Empty;
        set
        {
            if (_searchText == value)
            {
                return;
            }

            _searchText = value;
            UpdateFilteredCompanies();
        }
    }

    public bool IsListPriceChecked
    {
        get => AppSettings.PriceMode == PriceMode.ListPrice;
        set
        {
            // The two radio properties are complementary: clearing one selects the other, and each
            // setter notifies both.
            AppSettings.PriceMode = value ? PriceMode.ListPrice : PriceMode.CustomerPrice;
            RaisePropertyChanged(nameof(IsListPriceChecked));
            RaisePropertyChanged(nameof(IsCustomPriceChecked));
        }
    }

    public bool IsCustomPriceChecked
    {
        get => AppSettings.PriceMode == PriceMode.CustomerPrice;
        set
        {
            AppSettings.PriceMode = value ? PriceMode.CustomerPrice : PriceMode.ListPrice;
            RaisePropertyChanged(nameof(IsCustomPriceChecked));
            RaisePropertyChanged(nameof(IsListPriceChecked));
        }
    }

    public string SpecialPriceAgreement
    {
        get => AppSettings.SpecialPriceAgreement ?? string.Empty;
        set
        {
            if (AppSettings.SpecialPriceAgreement == value)
            {
                return;
            }

            // Input longer than 50 characters is cut to its first 50; a 60-character entry keeps
            // characters 0 to 49. Any change clears the price caches.
            AppSettings.SpecialPriceAgreement = value.Length > 50 ? value[..50] : value;
            CommercialService.ClearPriceCaches();
            RaisePropertyChanged(nameof(SpecialPriceAgreement));
        }
    }

    private void UpdatePriceSettings()
    {
        // Without mall access, an empty dictionary replaces the previous map, which disables
        // company selection and empties the filtered list.
        _availableCompanies = !CommercialService.HasMallAccess()
            ? new Dictionary<string, UserCompanyData>()
            : CommercialService.AvailableUserCompanies;

        RaisePropertyChanged(nameof(IsListPriceChecked));
        RaisePropertyChanged(nameof(IsCustomPriceChecked));
        RaisePropertyChanged(nameof(SelectedCompany));
        RaisePropertyChanged(nameof(IsCompanySelectionEnabled));
        RaisePropertyChanged(nameof(IsPriceSettingsEnabled));
        
        UpdateFilteredCompanies();
    }

    private void UpdateFilteredCompanies()
    {
        // Case-insensitive substring match on either the SAP account id or the display name; an
        // empty search text matches every company.
        var searchText = SearchText.ToLower();
        var matchingCompanies = _availableCompanies?.Values.Where(c =>
                c.SapAccountId.ToLower().Contains(searchText) ||
                c.DisplayName.ToLower().Contains(searchText))
            .ToList();

        FilteredCompanies.Clear();
        FilteredCompanies.AddRange(matchingCompanies?.Take(NumberOfCompaniesToDisplay));
        // For example, 30 matches keep the first 12 and set the suffix to "12/30"; with 12 or
        // fewer matches the suffix is null.
        SearchBarSuffix =
            matchingCompanies?.Count > NumberOfCompaniesToDisplay ?
                $"{FilteredCompanies.Count()}/{matchingCompanies?.Count}" :
                null;

        RaisePropertyChanged(nameof(FilteredCompanies));
        RaisePropertyChanged(nameof(SearchBarSuffix));
    }
}
