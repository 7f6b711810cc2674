// Missing class of this part, written from its callers (ElectricalLoadIecConfigureViewModel creates it for a drive-controlled
// load, SinamicsLoadIecViewModelValidator validates its cable length): the IEC configure page of a SINAMICS-controlled load.
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels;

/// <summary>
/// Page of a drive-controlled IEC load: the frequency converter selection, the cable length and the cable outside the cabinet.
/// </summary>
public class SinamicsLoadIecConfigureViewModel : LoadConfigViewModelBase<ElectricalLoadIecModel>
{
    private readonly IInfeedIecHelper m_InfeedHelper;

    public SinamicsLoadIecConfigureViewModel(ElectricalLoadIecViewModelArgs args)
        : base(args?.ElectricalLoad, args?.LoadDevice, args?.Services, args?.CpdService?.DisclaimerService, args?.FeatureService)
    {
        m_InfeedHelper = args?.InfeedHelper;
        SaveCommand = args?.SaveCommand;
        SinamicsSelection = new SinamicsSelectionViewModel(args);
        CableCharacteristics = new CableCharacteristicsOutsideIecViewModel(args, Save);
    }

    public IParamterizedCpdPluginCommand SaveCommand { get; }

    /// <summary>The frequency converter that drives the load.</summary>
    public SinamicsSelectionViewModel SinamicsSelection { get; }

    public CableCharacteristicsOutsideIecViewModel CableCharacteristics { get; }

    public LoadLocation SelectedLocation => ElectricalLoad.LoadLocation;

    [ShouldTriggerSave]
    [CustomValidation(typeof(SinamicsLoadIecViewModelValidator), nameof(SinamicsLoadIecViewModelValidator.ValidateCableLength))]
    public int SelectedCableLength
    {
        get => LoadIecHelpers.GetCompleteCableLength(ElectricalLoad)?.GetInt(Unit.Meter) ?? 0;
        set
        {
            LoadIecHelpers.SetCompleteCableLength(ElectricalLoad, value.As(Unit.Meter));
            OnPropertyChanged(nameof(SelectedCableLength));
        }
    }

    public override void Save()
    {
        SaveCommand?.ExecuteAsNewPluginCommand(ElectricalLoad);
    }

    protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
    {
        ElectricalLoad.LoadType = newLoadType;
        // As on the other load pages: the type change, the controls group reset and the notification run in one command.
        SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, graph =>
        {
            m_InfeedHelper?.AddOrResetControlsGroupToLoadFeeder(LoadFeederGroup, graph);
            RaiseLoadTypeChanged(oldLoadType, newLoadType, graph);
        });
    }
}
