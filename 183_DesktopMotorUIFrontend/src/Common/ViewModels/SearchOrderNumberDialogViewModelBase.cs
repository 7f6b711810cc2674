/*
 * Base for a dialog that looks up a product by order number; derived classes supply the search
 * service through the abstract hooks. Search normalizes the input and hands it to
 * HandleSearchOrderNumber. The derived class then reports the result through
 * OnSearchOrderNumberResultChanged, which stores the base type and configuration, and the service
 * state through OnSearchOrderNumberServiceStateChanged. On success that method calls UpdateContent
 * to build FoundProduct. OK is enabled only when the service succeeded and both stored values are
 * present. Initialize must run first, because the OrderNumberToSearch setter and several methods
 * use the commands it creates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Helpers;
using Desktop.Common.UI.Frontend.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

public abstract class SearchOrderNumberDialogViewModelBase<TMotorBaseTypeData> : BindableBase, IViewModel where TMotorBaseTypeData : class
{
    protected readonly ISizerDesktopGlobalization _globalization;
    protected IConfiguration _configuration;
    protected string _configurationMessage;
    protected string _errorTextId;
    protected ArticleDetailsForUI _foundProduct;
    protected bool _isError;
    protected bool _isProductAvailable;
    protected bool _isSearching;
    /// <summary>
    /// Within this class, this field and _configuration are cleared together and set together, so
    /// OK and UpdateContent can treat them as a pair.
    /// </summary>
    protected TMotorBaseTypeData _motorBaseTypeData;
    protected string _orderNumberToSearch;
    protected string _productAvailableTextId;

    protected SearchOrderNumberDialogViewModelBase(ISizerDesktopGlobalization globalization)
    {
        _globalization = globalization;
    }

    public CultureInfo CultureInfo { get; set; }

    public DelegateCommand SearchOrderNumberCommand { get; private set; }

    public DelegateCommand OkCommand { get; private set; }

    public DelegateCommand CancelCommand { get; private set; }

    /// <summary>
    /// Re-evaluates whether Search is enabled on every edit. This throws if Initialize has not yet
    /// created the command.
    /// </summary>
    public string OrderNumberToSearch
    {
        get => _orderNumberToSearch;
        set
        {
            SetProperty(ref _orderNumberToSearch, value);
            SearchOrderNumberCommand.RaiseCanExecuteChanged();
        }
    }

    public ArticleDetailsForUI FoundProduct
    {
        get => _foundProduct;
        set => SetProperty(ref _foundProduct, value);
    }

    public bool IsSearching
    {
        get => _isSearching;
        set => SetProperty(ref _isSearching, value);
    }

    public bool IsError
    {
        get => _isError;
        set => SetProperty(ref _isError, value);
    }

    public string ErrorTextId
    {
        get => _errorTextId;
        set => SetProperty(ref _errorTextId, value);
    }

    public string ConfigurationMessage
    {
        get => _configurationMessage;
        set => SetProperty(ref _configurationMessage, value);
    }

    public bool IsProductAvailable
    {
        get => _isProductAvailable;
        set => SetProperty(ref _isProductAvailable, value);
    }

    public string ProductAvailableTextId
    {
        get => _productAvailableTextId;
        set => SetProperty(ref _productAvailableTextId, value);
    }

    public virtual void Initialize()
    {
        OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
        CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
        SearchOrderNumberCommand = new DelegateCommand(OnSearchOrderNumberExecute, OnSearchOrderNumberCanExecute);
    }

    public virtual void Deinitialize()
    {
    }

    /// <summary>
    /// Every state change first resets the error, searching, availability and message flags, and
    /// then each case sets only what it needs.
    /// </summary>
    protected void OnSearchOrderNumberServiceStateChanged(SearchServiceState state)
    {
        IsError = false;
        IsSearching = false;
        IsProductAvailable = false;
        ConfigurationMessage = string.Empty;

        switch (state)
        {
            case SearchServiceState.__Uninitialized__:
                break;
            // Initial, Pending and ServiceFailed all discard the shown product and the stored
            // result, so OK cannot act on an earlier search.
            case SearchServiceState.Initial:
                FoundProduct = new ArticleDetailsForUI();
                _motorBaseTypeData = null;
                _configuration = null;
                break;
            case SearchServiceState.Pending:
                FoundProduct = new ArticleDetailsForUI();
                _motorBaseTypeData = null;
                _configuration = null;
                IsSearching = true;
                break;
            case SearchServiceState.ServiceFailed:
                FoundProduct = new ArticleDetailsForUI();
                _motorBaseTypeData = null;
                _configuration = null;
                IsSearching = false;
                IsError = true;
                ErrorTextId = "ID_Search_NotAvailable";
                break;
            // The checks run in order: invalid input, then a result missing a base type or
            // configuration, then display. The product is shown only if
            // OnSearchOrderNumberResultChanged has already stored both values before this state
            // arrives.
            case SearchServiceState.ServiceSucceeded:
                IsSearching = false;

                if (!GetIsInputValidFromResult())
                {
                    IsError = true;
                    ErrorTextId = "ID_Search_InvalidInput";
                    break;
                }

                if (GetIsInputValidFromResult() && (GetBaseTypeFromResult() is null || GetConfigurationFromResult() is null))
                {
                    IsError = true;
                    ErrorTextId = "ID_Search_NotAvailable";
                    break;
                }

                if (GetIsInputValidFromResult() && _motorBaseTypeData != null && _configuration != null)
                {
                    IsProductAvailable = true;
                    // The text id tells the user whether the match is the requested product or an
                    // alternative.
                    ProductAvailableTextId = GetIsAlternativeProductFromResult() ? "ID_Search_Alternative_Available" : "ID_Search_Available";

                    UpdateContent(_motorBaseTypeData, _configuration);
                }

                break;
            default:
                // Any state not listed above is rejected.
                throw new ArgumentOutOfRangeException(nameof(state));
        }
    }

    /// <summary>
    /// The description is built first. If there is no primary order number, the method returns and
    /// leaves FoundProduct and the OK command state unchanged.
    /// </summary>
    protected void UpdateContent(TMotorBaseTypeData motorBaseTypeData, IConfiguration configuration)
    {
        var description = BuildDescription(motorBaseTypeData);

        var orderNumberWithShortOptions = configuration?.OrderNumbers?.PrimaryOrderNumber;
        if (orderNumberWithShortOptions == null)
        {
            return;
        }

        // The third part of the split result is not used here.
        var (orderNumber, shortOptions, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(orderNumberWithShortOptions);

        string orderNumberWithoutHyphens;
        // Normalizes both forms: a hyphenated order number gets a hyphen-free copy for the image
        // lookup, and an unhyphenated one gets hyphens added to the displayed string.
        if (orderNumber.Contains("-"))
        {
            orderNumberWithoutHyphens = ArticleWithQuantity.RemoveHyphens(orderNumber);
        }
        else
        {
            orderNumberWithoutHyphens = orderNumber;
            orderNumberWithShortOptions = ArticleWithQuantity.AddHyphens(orderNumberWithShortOptions);
        }

        var imageId = GetImageId(orderNumberWithoutHyphens, shortOptions);
        var articleImage = _globalization.GetTranslatedPicture(imageId);

        FoundProduct = new ArticleDetailsForUI(orderNumberWithShortOptions, description, articleImage);
        // FoundProduct and the stored pair may now allow OK, so its enabled state is re-queried.
        OkCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Both fields are cleared first, so a result missing either value leaves the pair empty
    /// instead of keeping a previous search.
    /// </summary>
    protected void OnSearchOrderNumberResultChanged(TMotorBaseTypeData motorBaseTypeData, IConfiguration configuration)
    {
        _motorBaseTypeData = null;
        _configuration = null;
        if (motorBaseTypeData == null || configuration == null)
        {
            return;
        }

        _motorBaseTypeData = motorBaseTypeData;
        _configuration = configuration;
    }

    /// <summary>
    /// The previous result is dropped before the new search, so OK stays disabled while it runs.
    /// </summary>
    public void OnSearchOrderNumberExecute()
    {
        StopPreviousSearchSessionAndInitialiseUi();

        var (isString, orderNumber, shortOptions) = SearchOrderNumberHelper.FormatOrderNumberForDomain(OrderNumberToSearch);

        // Input that the helper cannot format produces an immediate invalid-input error without
        // calling the service.
        if (!isString)
        {
            IsError = true;
            ErrorTextId = "ID_Search_InvalidInput";
            ConfigurationMessage = string.Empty;
            return;
        }

        orderNumber = SearchOrderNumberHelper.FillBaseTypeOrderNumberIfIncomplete(orderNumber);

        HandleSearchOrderNumber(orderNumber, shortOptions);
    }

    /// <summary>
    /// FoundProduct and ConfigurationMessage are not reset here; the state handler clears them when
    /// the service reports its next state.
    /// </summary>
    public void StopPreviousSearchSessionAndInitialiseUi()
    {
        _motorBaseTypeData = null;
        _configuration = null;
        IsError = false;
        IsSearching = false;
        IsProductAvailable = false;
        OkCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Only null or empty text disables Search; whitespace still counts as input.
    /// </summary>
    public bool OnSearchOrderNumberCanExecute()
    {
        return !string.IsNullOrEmpty(OrderNumberToSearch);
    }

    public void OnOkExecute()
    {
        HandleSetFoundBaseType(_motorBaseTypeData, _configuration);
    }

    public bool OnOkCanExecute()
    {
        return GetServiceState() == SearchServiceState.ServiceSucceeded && _motorBaseTypeData != null && _configuration != null;
    }

    public void OnCancelExecute()
    {
        HandleCancel();
    }

    public bool OnCancelCanExecute()
    {
        return true;
    }

    /// <summary>
    /// The getters read the derived class's current search result. The Handle methods carry the
    /// search, accept and cancel actions out of the dialog.
    /// </summary>
    protected abstract TMotorBaseTypeData GetBaseTypeFromResult();
    protected abstract IConfiguration GetConfigurationFromResult();
    protected abstract bool GetIsInputValidFromResult();
    protected abstract bool GetIsAlternativeProductFromResult();
    protected abstract string GetImageId(string orderNumberWithoutHyphens, string shortOptions);
    protected abstract string BuildDescription(TMotorBaseTypeData motorBaseTypeData);
    protected abstract void HandleSearchOrderNumber(string orderNumberWithoutHyphens, IList<string> shortOptionsInList);
    protected abstract void HandleSetFoundBaseType(TMotorBaseTypeData baseTypeData, IConfiguration configuration);
    protected abstract SearchServiceState GetServiceState();
    protected abstract void HandleCancel();
}
