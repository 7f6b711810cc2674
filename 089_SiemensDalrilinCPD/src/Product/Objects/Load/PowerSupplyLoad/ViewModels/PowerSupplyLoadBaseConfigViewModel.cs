using System.ComponentModel.DataAnnotations;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad.ViewModels;

/// <summary>
/// Base ViewModel on which the IEC and UL ViewModels are built on
/// </summary>
/// <typeparam name="TElectricalLoad">Type of the electrical Load</typeparam>
public abstract class PowerSupplyLoadBaseConfigViewModel<TElectricalLoad> : LoadConfigViewModelBase<TElectricalLoad>
    where TElectricalLoad : ICpdElectricalLoad
{
    /// <summary>
    /// The content of the powersupply object of the electrical load
    /// </summary>
    protected PowerSupplyLoadModel m_PowerSupplyLoad;

    /// <summary>
    /// Set through SetAndNotify so that bindings see a replaced symbol.
    /// </summary>
    private SldConfigViewModel m_LoadTypeViewModel;

    /// <summary>
    /// The save command.
    /// </summary>
    public IParamterizedCpdPluginCommand SaveCommand { get; }

    /// <summary>
    /// The symbol containing additional infos and the symbol of the selected load type
    /// </summary>
    public SldConfigViewModel LoadTypeSymbol
    {
        get => m_LoadTypeViewModel;
        set => SetAndNotify(ref m_LoadTypeViewModel, value);
    }
    /// <summary>
    /// <see cref="LoadConfigViewModelBase{TElectricalLoad}.m_TextProvider" />
    /// </summary>
    protected new ITextProvider m_TextProvider;

    /// <summary>
    /// The variable that holds the cpd service provider
    /// </summary>
    internal readonly ICpdServiceContainer Services;

    /// <summary>
    /// <see cref="Disabler" />
    /// </summary>
    protected readonly Disabler m_SavingDisabler = new();

    /// <constructor />
    protected PowerSupplyLoadBaseConfigViewModel(
        IElectricalLoadIec electricalLoad,
        IReadOnlyDevice loadDevice,
        ICpdServiceContainer services,
        IParamterizedCpdPluginCommand saveCommand,
        IDisclaimerService? disclaimerService,
        ICpdFeatureService? featureService)
        : base((TElectricalLoad)electricalLoad, loadDevice, services, disclaimerService, featureService)
    {
        Services = services;
        // The power supply model is captured once here, and the derived Save writes this reference
        // back onto the load.
        m_PowerSupplyLoad = electricalLoad?.PowerSupply;
        SaveCommand = saveCommand;
    }
    #region Public Get Functions

    /// <summary>
    /// Get available load location options.
    /// </summary>
    public IEnumerable<LoadLocation> AvailableLocation => new LoadLocation[1];

    /// <summary>
    /// Get the selected load location.
    /// </summary>
    public new LoadLocation SelectedLocation => ElectricalLoad.LoadLocation;

    /// <summary>
    /// Gets the minimum valid cable length.
    /// </summary>
    public static int MinimumCableLength => IecConstants.MinimumCableLength;

    /// <summary>
    /// Gets the maximum valid cable length.
    /// </summary>
    public static int MaximumCableLength => IecConstants.MaximumCableLength;


    #region Disposing - IDisposable pattern

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
        // The disabler is disposed only on explicit disposal, not when called from a finalizer.
        if (disposing)
        {
            m_SavingDisabler.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion // IDisposable
    #endregion
}
