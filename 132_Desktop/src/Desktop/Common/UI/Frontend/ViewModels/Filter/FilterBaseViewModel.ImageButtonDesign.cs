using System.Runtime.CompilerServices;
using System.Windows;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Filter;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.UI.Frontend.ViewModels.Filter;

/// <summary>
/// Base class for all view models of instances of filter derived classes.
/// Also supports class member variables for all filter derived filter classes.
/// </summary>
public abstract partial class FilterBaseViewModel : BindableBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FilterBaseViewModel"/> class.
    /// </summary>
    /// <param name="nameId">The nameId of the filter to create.</param>
    /// <param name="infoTextId">The infoTextId of the filter to create.</param>
    /// <param name="controllerUpdateContextHandler">The controllerUpdateContextHandler.</param>
    protected FilterBaseViewModel(string nameId, string infoTextId, IControllerUpdateContextHandler controllerUpdateContextHandler)
    {
        NameId = nameId;
        InfoTextId = infoTextId;
        Cuc4AllFilters = controllerUpdateContextHandler;
    }

    #region Methods

    /// <summary>
    /// Handles the property changed event from all derived filter entry view models.
    /// </summary>
    /// <param name="changedItem">The changed item.</param>
    public void ChangedItemCommandHandler(string? changedItem)
    {
        // Every derived filter and every entry change funnels through this single point into
        // OnChangedCommand.
        OnChangedCommand(this, changedItem);
    }

    // IViewModelFilterContainer part
    protected IControllerUpdateContextHandler Cuc4AllFilters
    {
        get;
        private set;
    }

    /// <summary>
    /// the value of the name ID derived from text resource
    /// </summary>
    protected string? NameIDTextReadOnly => StringTableLocalizationFactory.SizerLocalizer.GetString(NameId);

    /// <summary>
    /// Gets the image of an button.
    /// </summary>
    public string? ImageButton
    {
        get
        {
            if (IconName != null)
            {
                // This is a WPF pack URI into this assembly's Filter image resources. With no icon
                // name, null is returned.
                return "pack://application:,,,/" + AssemblyVersionAndDate.AssemblyName + ";component/Resources/Images/Filter/" + IconName;
            }

            return null;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is info available.
    /// </summary>
    public Visibility IsInfoAvailable => InfoTextId == null ? Visibility.Hidden : Visibility.Visible;

    private bool _isShow;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is show.
    /// </summary>
    public bool IsShow
    {
        get => _isShow;
        set => SetProperty(ref _isShow, value);
    }

    private bool _isActive;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is active.
    /// </summary>
    public bool IsActive
    {
        get => _isActive;
        set => SetProperty(ref _isActive, value);
    }

    private bool _isInfoShow;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is information show.
    /// </summary>
    public bool IsInfoShow
    {
        get => _isInfoShow;
        set => SetProperty(ref _isInfoShow, value);
    }

    /// <summary>
    /// Gets the information text.
    /// </summary>
    public string? InfoText => StringTableLocalizationFactory.SizerLocalizer.GetString(InfoTextId ?? string.Empty);

    /// <summary>
    /// Gets the name id.
    /// </summary>
    public string NameId { get; }

    /// <summary>
    /// Gets the information text id.
    /// </summary>
    public string? InfoTextId { get; }
    #endregion

    #region OnChanged
    public delegate void ChangedCommandHandler<in T>(T eventobject);
    public delegate void ItemChangedCommandHandler(string? changedItem);

    #endregion
}
