/*
 * Builds the signal-cable choices for one axis connection from the signal connection variants the
 * settings provider holds for the currently selected signal connection type. UpdateContent drives
 * a fixed sequence. It copies the variants, recomputes which cable segmentation choices are
 * offered, queries the signal-cable service for basic cables and picks one, then derives extension
 * cables from that pick and loads adapter cables. Finally it writes the resulting articles, hints
 * and image ids back. The Available* lists, SelectedBasicCable and ConnectionVariants are shared
 * with the base class, so each step reads what the previous step left behind.
 */
using Desktop.Cable.UI.Backend.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Backend.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetSignalCables;
using Shared.Cable.DomainModel;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System.ComponentModel;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal;

/// <summary>
/// Signal-cable variant of the shared connection-selection controller, specialised on SignalCable;
/// one settings provider supplies the variant data, the cable lengths and the stored selections.
/// </summary>
public class SignalConnectionSelectionCableController : ConnectionSelectionCableControllerBase<SignalCable>, ISignalConnectionSelectionCableController, IDialogUpdateController, IConnectionSelectionCableControllerBase<SignalCable>
{
    /// <summary>
    /// Single source of variant infos, the selected signal connection type, min lengths and the
    /// current segmentation type; every availability check and service input below reads it.
    /// </summary>
    public ISignalConnectionSettingsProvider SettingsProvider { get; }
    /// <summary>
    /// Fixed at construction; only consulted to force NoCable for direct measuring systems when the
    /// segmentation has to be re-chosen.
    /// </summary>
    private CableConnectionType CableConnectionType { get; }

    /// <summary>
    /// The same settings provider object is handed to the base constructor in four parameter
    /// positions, so it serves every provider role the base class needs.
    /// </summary>
    public SignalConnectionSelectionCableController(
        ISS_GetSignalCables getSignalCables,
        ISS_GetImageId getImageId,
        ISignalConnectionSettingsProvider settingsProvider,
        CableConnectionType cableConnectionType,
        IReadOnlyAxis axis,
        ISizerGlobalization globalization)
        : base(axis, getImageId,
              settingsProvider,
              settingsProvider,
              settingsProvider,
              settingsProvider,
              globalization)
    {
        Precondition.IsNotNull(getSignalCables, nameof(getSignalCables));
        Precondition.IsNotNull(settingsProvider, nameof(settingsProvider));
        GetSignalCables = getSignalCables;

        SettingsProvider = settingsProvider;
        CableConnectionType = cableConnectionType;
    }

    /// <summary>
    /// Packs the lists computed by the last UpdateContent into an environment object; the
    /// cabinet-wall flag is set only when the axis portfolio has a converter cabinet wall and the
    /// selected connection type is not one of the SME types excluded by
    /// ConnectionTypeHasCabinetWall.
    /// </summary>
    public SignalCableSelectionEnvironment GetSelectionEnvironment()
    {
        var hasConverterCabinetWall = PortfolioHelper.HasConverterCabinetWall(Axis) && ConnectionTypeHasCabinetWall();
        return new SignalCableSelectionEnvironment(AreCableExtensionsAvailable(), hasConverterCabinetWall,
            AvailableBasicCables, AvailableFirstExtensionCables, AvailableSecondExtensionCables, AvailableThirdExtensionCables,
            AvailableAdapterCables);
    }

    public CableConnectionType GetCableConnectionType()
    {
        return CableConnectionType;
    }

    /// <summary>
    /// Rebuilds the offered segmentation list for the selected signal connection type and keeps the
    /// stored segmentation if it is still offered; otherwise it picks a default.
    /// </summary>
    private void UpdateCableSegmentationType()
    {
        // Captured before the list is cleared. When the previous list held only NoCable, the
        // stored NoCable value must not be kept just because NoCable is always re-added. Example:
        // old list [NoCable], new list [NoCable, Basic] makes the code fall through to the default
        // chain and choose Basic, unless this is a direct measuring system.
        var onlyMeasuringCablesWithoutCableAvailable = CableSegmentationTypeValueList.Count == 1 &&
            CableSegmentationTypeValueList[0] == CableSegmentationType.NoCable;
        // NoCable is always the first entry, so the list is never empty and NoCable stays
        // selectable in every case.
        CableSegmentationTypeValueList.Clear();
        CableSegmentationTypeValueList.Add(CableSegmentationType.NoCable);
        // With an unknown connection type, or no variant with a basic cable, only NoCable is
        // offered and it is stored immediately.
        if (SettingsProvider.GetActualSignalConnectionSelection().SignalPreSelection.SignalConnectionType == SignalConnectionType.UNKNOWN ||
            !IsAnyVariantWithBasicCableAvailable())
        {
            SettingsProvider.SetCableSegmentationType(CableSegmentationType.NoCable);
            return;
        }

        var signalConnectionType = SettingsProvider.GetSelectedSignalConnectionType();
        // AdapterOnly is offered only when a variant of the selected type is flagged adapter-only
        // and some variant of that type actually references an adapter cable.
        if (SettingsProvider.GetSignalConnectionVariantInfos().Any(x =>
                x.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType() && x.AdapterCableOnly) &&
            AreAdapterCablesAvailable())
        {
            GetCableSegmentationTypeValueList().Add(CableSegmentationType.AdapterOnly);
        }

        // Plain basic cables allow up to three extensions when extensions are allowed at all.
        if (AreBasicCablesWithoutAdapterAvailable())
        {
            CableSegmentationTypeValueList.Add(CableSegmentationType.Basic);
            if (AreCableExtensionsAvailable())
            {
                CableSegmentationTypeValueList.Add(CableSegmentationType.BasicWithOneExtension);
                // SME connection types stop at a single extension.
                if (!signalConnectionType.IsSme())
                {
                    CableSegmentationTypeValueList.Add(CableSegmentationType.BasicWithTwoExtensions);
                    CableSegmentationTypeValueList.Add(CableSegmentationType.BasicWithThreeExtensions);
                }
            }
        }

        // Basic cables that need an adapter allow at most two extensions, and SME types get none.
        if (AreBasicCablesWithAdapterAvailable())
        {
            CableSegmentationTypeValueList.Add(CableSegmentationType.AdapterWithBasic);
            if (AreCableExtensionsAvailable() && !signalConnectionType.IsSme())
            {
                CableSegmentationTypeValueList.Add(CableSegmentationType.AdapterWithBasicOneExtension);
                CableSegmentationTypeValueList.Add(CableSegmentationType.AdapterWithBasicTwoExtensions);
            }
        }

        // Keep the user's stored choice whenever it is still in the rebuilt list, except in the
        // NoCable-only case captured above.
        if (!onlyMeasuringCablesWithoutCableAvailable && CableSegmentationTypeValueList.Contains(GetCableSegmentationType()))
        {
            return;
        }

        // Fallback priority: NoCable for direct measuring systems, then AdapterOnly, Basic,
        // AdapterWithBasic, and finally NoCable.
        if (CableConnectionType.IsDirectMeasuringSystem())
        {
            SettingsProvider.SetCableSegmentationType(CableSegmentationType.NoCable);
        }
        else if (CableSegmentationTypeValueList.Contains(CableSegmentationType.AdapterOnly))
        {
            SettingsProvider.SetCableSegmentationType(CableSegmentationType.AdapterOnly);
        }
        else if (CableSegmentationTypeValueList.Contains(CableSegmentationType.Basic))
        {
            SettingsProvider.SetCableSegmentationType(CableSegmentationType.Basic);
        }
        else if (CableSegmentationTypeValueList.Contains(CableSegmentationType.AdapterWithBasic))
        {
            SettingsProvider.SetCableSegmentationType(CableSegmentationType.AdapterWithBasic);
        }
        else
        {
            SettingsProvider.SetCableSegmentationType(CableSegmentationType.NoCable);
        }
    }

    /// <summary>
    /// True when any variant of the selected signal connection type allows extension cables.
    /// </summary>
    protected bool AreCableExtensionsAvailable()
    {
        return SettingsProvider.GetSignalConnectionVariantInfos().Where(x => x.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType()).Any(x => x.VariantInfo.IsExtensionAllowed);
    }

    /// <summary>
    /// True when a variant of the selected type references both a basic cable and an adapter cable.
    /// </summary>
    protected bool AreBasicCablesWithAdapterAvailable()
    {
        return SettingsProvider.GetSignalConnectionVariantInfos()
            .Where(x =>
                x.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType() && !string.IsNullOrEmpty(x.VariantInfo.CableReferences.BasicCable) &&
                !string.IsNullOrEmpty(x.VariantInfo.CableReferences.AdapterCable)).Any();
    }

    /// <summary>
    /// True when a variant of the selected type references an adapter cable, with or without a
    /// basic cable.
    /// </summary>
    protected bool AreAdapterCablesAvailable()
    {
        return SettingsProvider.GetSignalConnectionVariantInfos()
            .Where(x =>
                x.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType() && !string.IsNullOrEmpty(x.VariantInfo.CableReferences.AdapterCable)).Any();
    }

    /// <summary>
    /// True when a variant of the selected type references a basic cable but no adapter cable.
    /// </summary>
    protected bool AreBasicCablesWithoutAdapterAvailable()
    {
        return SettingsProvider.GetSignalConnectionVariantInfos()
            .Where(x =>
                x.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType() && !string.IsNullOrEmpty(x.VariantInfo.CableReferences.BasicCable) &&
                string.IsNullOrEmpty(x.VariantInfo.CableReferences.AdapterCable)).Any();
    }

    /// <summary>
    /// Converts the service result into AvailableBasicCables. Each returned cable is matched to the
    /// first variant whose basic-cable reference equals the cable's RefInputOrderNumber, and
    /// unmatched cables are dropped.
    /// </summary>
    private void UpdateAvailableBasicCables(GetSignalCablesResult getSignalCablesResult)
    {
        // Read from the segmentation already updated by UpdateCableSegmentationType. With an
        // extension segmentation, cables whose variant has no extension cable are skipped.
        var hasExtension = GetCableSegmentationType().HasExtension();
        var addMountingComponents = GetAddMountingComponents();
        // The list is replaced, not appended to, so cables from an earlier connection type do not
        // survive.
        AvailableBasicCables = [];
        foreach (SignalCable4Dim basicCable4Dim in getSignalCablesResult.SignalCables)
        {
            var mountingComponentForAvailableCable = SettingsProvider.GetSignalConnectionVariantInfos().FirstOrDefault(x => x.VariantInfo.CableReferences.BasicCable == basicCable4Dim.Cable4DimCommon.RefInputOrderNumber);
            if (mountingComponentForAvailableCable == null)
            {
                continue;
            }
            if (hasExtension && string.IsNullOrEmpty(mountingComponentForAvailableCable.ExtensionCable))
            {
                continue;
            }
            // When mounting components are requested, only cables that carry a cabinet bushing
            // mounting flange are listed.
            if (!addMountingComponents || !string.IsNullOrEmpty(basicCable4Dim.CabinetBushingMountingFlange))
            {
                // Nullable trailable and drum flags compare against true, so null counts as false
                // and yields "ID_Fix". Only basic cables carry the variant's per-extension
                // articles and the mounting flange.
                AvailableBasicCables.Add(new SignalCable(
                        basicCable4Dim.Cable4DimCommon.OrderNumber.AddHyphens(),
                        basicCable4Dim.Cable4DimCommon.ManufacturerName ?? string.Empty,
                        basicCable4Dim.Cable4DimCommon.Description,
                        NumericOutputValue.CreateInstanceForCableLength(basicCable4Dim.Cable4DimCommon.Length),
                        basicCable4Dim.Cable4DimCommon.IsTrailable == true ? "ID_Trailable" : "ID_Fix",
                        basicCable4Dim.Cable4DimCommon.DescriptionCores,
                        basicCable4Dim.Cable4DimCommon.ConnectorMotorSide,
                        basicCable4Dim.Cable4DimCommon.ConnectorInverterSide,
                        basicCable4Dim.Cable4DimCommon.IsTrailable == true,
                        basicCable4Dim.Cable4DimCommon.IsCableDrum == true,
                        basicCable4Dim.Cable4DimCommon.RefInputOrderNumber,
                        mountingComponentForAvailableCable.AddArticlesPerExtension,
                        basicCable4Dim.CabinetBushingMountingFlange,
                        basicCable4Dim.Cable4DimCommon.PreAssembling,
                     Globalization));
            }
        }
    }

    /// <summary>
    /// Returns an empty list unless the current segmentation includes an extension. Otherwise it
    /// keeps only cables that some variant pairs with the selected basic cable's related variant
    /// basic cable, so SelectedBasicCable must already be set.
    /// </summary>
    private List<SignalCable> GetAvailableExtensionCables(IEnumerable<SignalCable4Dim> addSignalCables)
    {
        var availableCables = new List<SignalCable>();
        if (!GetCableSegmentationType().HasExtension())
        {
            return availableCables;
        }

        foreach (SignalCable4Dim cable4Dim in addSignalCables)
        {
            var matchingVariantInfo = SettingsProvider.GetSignalConnectionVariantInfos().FirstOrDefault(x => x.ExtensionCable == cable4Dim.Cable4DimCommon.RefInputOrderNumber && x.VariantInfo.CableReferences.BasicCable == SelectedBasicCable?.RelatedConnectionVariantBasicCable);
            if (matchingVariantInfo != null)
            {
                // Extension cables get no per-extension articles and an empty mounting flange.
                availableCables.Add(new SignalCable(
                        cable4Dim.Cable4DimCommon.OrderNumber.AddHyphens(),
                        cable4Dim.Cable4DimCommon.ManufacturerName ?? string.Empty,
                        cable4Dim.Cable4DimCommon.Description,
                        NumericOutputValue.CreateInstanceForCableLength(cable4Dim.Cable4DimCommon.Length),
                        cable4Dim.Cable4DimCommon.IsTrailable == true ? "ID_Trailable" : "ID_Fix",
                        cable4Dim.Cable4DimCommon.DescriptionCores,
                        cable4Dim.Cable4DimCommon.ConnectorMotorSide,
                        cable4Dim.Cable4DimCommon.ConnectorInverterSide,
                        cable4Dim.Cable4DimCommon.IsTrailable == true,
                        cable4Dim.Cable4DimCommon.IsCableDrum == true,
                        cable4Dim.Cable4DimCommon.RefInputOrderNumber,
                        new List<string>(),
                        string.Empty,
                        cable4Dim.Cable4DimCommon.PreAssembling,
                    Globalization));
            }
        }
        return availableCables;
    }

    /// <summary>
    /// Order matters: segmentation first because basic-cable inputs and filtering read it, basic
    /// selection before extensions because extensions are matched to it, and articles last so they
    /// reflect all selections.
    /// </summary>
    public void UpdateContent()
    {
        // ConnectionVariants is rebuilt from the provider's variant infos on each call, keeping
        // only their VariantInfo part.
        var connectionVariants = new List<ConnectionVariantInfo>();
        foreach (var connectionVariantInfo in SettingsProvider.GetSignalConnectionVariantInfos())
        {
            connectionVariants.Add(connectionVariantInfo.VariantInfo);
        }
        ConnectionVariants = connectionVariants;

        UpdateCableSegmentationType();
        // The previously chosen basic cable is looked up in the old AvailableBasicCables before
        // that list is replaced. It then serves as a template for finding a similar cable if its
        // order number disappears.
        var cableArticles = CableArticlesProvider.GetCableArticles();
        var selectedCableArticle = cableArticles.Find(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);
        var previousSelectedCable = AvailableBasicCables.Find(x => x.OrderNumber == selectedCableArticle?.OrderNumber);

        UpdateAvailableBasicCables(CallServiceGetBasicSignalCables());
        UpdateSelectedSignalBasicCable(previousSelectedCable);

        UpdateAvailableExtensionCables();
        UpdateSelectedExtensionCables();

        UpdateAvailableAdapterCables(CallServiceGetAdapterSignalCables());
        UpdateSelectedAdapterCables();
        // Articles are recomputed from the fresh selections and stored back. Hints and image ids
        // follow from that state.
        CableArticlesProvider.SetCableArticles(GetConnectionArticles());
        HintMessagesProvider.SetHintMessages(GetHintMessages());
        UpdateDeviceImageIds();
     }

    /// <summary>
    /// Clears the selection, then picks a basic cable. The first choice is the cable whose order
    /// number matches the stored basic-cable article. The next is the closest match to the previous
    /// cable under progressively looser criteria. The last resort is the first available cable.
    /// </summary>
    void UpdateSelectedSignalBasicCable(SignalCable? previousSelectedCable)
    {
        SetSelectedBasicCableInternal(null);

        // Segmentations without a basic cable leave the selection null.
        if (!CableSelectionsProvider.GetCableSegmentationType().HasBasicCable())
        {
            return;
        }

        var availableBasicCables = AvailableBasicCables;
        var cableArticles = CableArticlesProvider.GetCableArticles();
        var selectedCableArticle = cableArticles.Find(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);
        if (selectedCableArticle is null && !availableBasicCables.Any())
        {
            return;
        }

        // With no stored article, the first available cable is chosen; the guard above ensures the
        // list is not empty here.
        if (selectedCableArticle is null)
        {
            SetSelectedBasicCableInternal(availableBasicCables.First());
            return;
        }
        var selectedBasicCable = availableBasicCables.Find(x => x.OrderNumber == selectedCableArticle.OrderNumber);
        if (selectedBasicCable is not null)
        {
            SetSelectedBasicCableInternal(selectedBasicCable);
            return;
        }

        // The previous cable is null when it was not in the old list, for example on the first
        // call. Then the similarity search is skipped.
        if (previousSelectedCable is not null)
        {
            // The strictest match needs the same trailable flag, pre-assembly, pre-assembling type
            // and both connectors; the next tries drop pre-assembly and then the connectors.
            SignalCable? mostProbalySameSignalBasicCableType = availableBasicCables.Find(x => x.IsTrailable == previousSelectedCable.IsTrailable && x.IsPreAssembled == previousSelectedCable.IsPreAssembled &&
                x.PreAssemblingType == previousSelectedCable.PreAssemblingType && x.ConnectorConverter == previousSelectedCable.ConnectorConverter &&
                x.ConnectorMotor == previousSelectedCable.ConnectorMotor);
            if (mostProbalySameSignalBasicCableType is not null)
            {
                SetSelectedBasicCableInternal(mostProbalySameSignalBasicCableType);
                return;
            }
            mostProbalySameSignalBasicCableType = availableBasicCables.Find(x => x.IsTrailable == previousSelectedCable.IsTrailable &&
                x.ConnectorConverter == previousSelectedCable.ConnectorConverter && x.ConnectorMotor == previousSelectedCable.ConnectorMotor);
            if (mostProbalySameSignalBasicCableType is not null)
            {
                SetSelectedBasicCableInternal(mostProbalySameSignalBasicCableType);
                return;
            }
            mostProbalySameSignalBasicCableType = availableBasicCables.Find(x => x.IsTrailable == previousSelectedCable.IsTrailable);
            if (mostProbalySameSignalBasicCableType is not null)
            {
                SetSelectedBasicCableInternal(mostProbalySameSignalBasicCableType);
                return;
            }
        }

        // Reached when nothing matched; an empty list leaves the selection null.
        if (!availableBasicCables.Any())
        {
            SetSelectedBasicCableInternal(null);
        }
        else
        {
            SetSelectedBasicCableInternal(availableBasicCables.First());
        }        
    }

    /// <summary>
    /// Without a selected basic cable, all three extension lists are emptied, because extensions
    /// are filtered by the basic cable they belong to.
    /// </summary>
    void UpdateAvailableExtensionCables()
    {
        if (SelectedBasicCable == null)
        {
            AvailableFirstExtensionCables = new List<SignalCable>();
            AvailableSecondExtensionCables = new List<SignalCable>();
            AvailableThirdExtensionCables = new List<SignalCable>();
            return;
        }
        // One service query per extension position, each using its own minimum length, then
        // filtered against the selected basic cable.
        AvailableFirstExtensionCables = GetAvailableExtensionCables(CallServiceGetExtensionSignalCables(ArticleAtConnectionType.FirstExtensionCable).SignalCables);
        AvailableSecondExtensionCables = GetAvailableExtensionCables(CallServiceGetExtensionSignalCables(ArticleAtConnectionType.SecondExtensionCable).SignalCables);
        AvailableThirdExtensionCables = GetAvailableExtensionCables(CallServiceGetExtensionSignalCables(ArticleAtConnectionType.ThirdExtensionCable).SignalCables);
    }

    /// <summary>
    /// Lists every returned cable that some variant references as its adapter cable; unlike the
    /// basic cables, no segmentation or mounting-flange filter applies.
    /// </summary>
    void UpdateAvailableAdapterCables(GetSignalCablesResult getSignalCablesResult)
    {
        AvailableAdapterCables = new List<SignalCable>();
        foreach (SignalCable4Dim basicCable4Dim in getSignalCablesResult.SignalCables)
        {
            var mountingComponentForAvailableCable = SettingsProvider.GetSignalConnectionVariantInfos().FirstOrDefault(x => x.VariantInfo.CableReferences.AdapterCable == basicCable4Dim.Cable4DimCommon.RefInputOrderNumber);
            if (mountingComponentForAvailableCable is null)
            {
                continue;
            }
            AvailableAdapterCables.Add(new SignalCable(
                    basicCable4Dim.Cable4DimCommon.OrderNumber.AddHyphens(),
                    basicCable4Dim.Cable4DimCommon.ManufacturerName ?? string.Empty,
                    basicCable4Dim.Cable4DimCommon.Description,
                    NumericOutputValue.CreateInstanceForCableLength(basicCable4Dim.Cable4DimCommon.Length),
                    basicCable4Dim.Cable4DimCommon.IsTrailable == true ? "ID_Trailable" : "ID_Fix",
                    basicCable4Dim.Cable4DimCommon.DescriptionCores,
                    basicCable4Dim.Cable4DimCommon.ConnectorMotorSide,
                    basicCable4Dim.Cable4DimCommon.ConnectorInverterSide,
                    basicCable4Dim.Cable4DimCommon.IsTrailable == true, basicCable4Dim.Cable4DimCommon.IsCableDrum == true,
                    basicCable4Dim.Cable4DimCommon.RefInputOrderNumber,
                    new List<string>(),
                    basicCable4Dim.CabinetBushingMountingFlange,
                    basicCable4Dim.Cable4DimCommon.PreAssembling,
                    Globalization));
        }
    }

    /// <summary>
    /// The motor-side image always comes from the axis motor. For the SMC, SME and TM module types
    /// listed here, the converter-side image is empty and SmxTextConverterSite names the module.
    /// Any other type uses the converter's product image and an empty module text.
    /// </summary>
    protected override void UpdateDeviceImageIds()
    {
        ImageIdMotorSite = ArticleImageProvider.GetDeviceImageId(ProductType.Motor, Axis, GetImageId);
        ImageIdConverterSite = "ID_EncoderFrame";
        ImageIdConverterSite = SettingsProvider?.GetSelectedSignalConnectionType() switch
        {
            SignalConnectionType.SIG_SMC10 => string.Empty,
            SignalConnectionType.SIG_SMC20 => string.Empty,
            SignalConnectionType.SIG_SMC30_TERMINALS => string.Empty,
            SignalConnectionType.SIG_SMC30_SUBD => string.Empty,
            SignalConnectionType.SIG_SMC30_TERMINALS_SUBD => string.Empty,
            SignalConnectionType.SIG_INT_SMC10 => string.Empty,
            SignalConnectionType.SIG_INT_SMC20 => string.Empty,
            SignalConnectionType.SIG_INT_SMC30_TERMINALS => string.Empty,
            SignalConnectionType.SIG_INT_SMC30_SUBD => string.Empty,
            SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD => string.Empty,
            SignalConnectionType.SIG_SMC40 => string.Empty,
            SignalConnectionType.SIG_SME120 => string.Empty,
            SignalConnectionType.SIG_SME125 => string.Empty,
            SignalConnectionType.SIG_SME20 => string.Empty,
            SignalConnectionType.SIG_SME25 => string.Empty,
            SignalConnectionType.SIG_TEMPERATURE_SME120 => string.Empty,
            SignalConnectionType.SIG_TEMPERATURE_SME125 => string.Empty,
            SignalConnectionType.SIG_TEMPERATURE_TM120 => string.Empty,
            _ => ArticleImageProvider.GetDeviceImageId(Axis.GetConverterProductType(), Axis, GetImageId)
        };

        SmxTextConverterSite = SettingsProvider?.GetSelectedSignalConnectionType() switch
        {
            SignalConnectionType.SIG_SMC10 => "SMC10",
            SignalConnectionType.SIG_SMC20 => "SMC20",
            SignalConnectionType.SIG_SMC30_TERMINALS => "SMC30",
            SignalConnectionType.SIG_SMC30_SUBD => "SMC30",
            SignalConnectionType.SIG_SMC30_TERMINALS_SUBD => "SMC30",
            SignalConnectionType.SIG_INT_SMC10 => "SMC10",
            SignalConnectionType.SIG_INT_SMC20 => "SMC20",
            SignalConnectionType.SIG_INT_SMC30_TERMINALS => "SMC30",
            SignalConnectionType.SIG_INT_SMC30_SUBD => "SMC30",
            SignalConnectionType.SIG_INT_SMC30_TERMINALS_SUBD => "SMC30",
            SignalConnectionType.SIG_SMC40 => "SMC40",
            SignalConnectionType.SIG_SME120 => "SME120",
            SignalConnectionType.SIG_SME125 => "SME125",
            SignalConnectionType.SIG_SME20 => "SME20",
            SignalConnectionType.SIG_SME25 => "SME25",
            SignalConnectionType.SIG_TEMPERATURE_TM120 => "TM120",
            SignalConnectionType.SIG_TEMPERATURE_SME120 => "SME120",
            SignalConnectionType.SIG_TEMPERATURE_SME125 => "SME125",
            _ => string.Empty
        };
    }

    /// <summary>
    /// The SME types listed here report no cabinet wall; every other type, and a null provider,
    /// report true.
    /// </summary>
    private bool ConnectionTypeHasCabinetWall()
    {
        var result = SettingsProvider?.GetSelectedSignalConnectionType() switch
        {
            SignalConnectionType.SIG_SME120 => false,
            SignalConnectionType.SIG_SME125 => false,
            SignalConnectionType.SIG_SME20 => false,
            SignalConnectionType.SIG_SME25 => false,
            SignalConnectionType.SIG_TEMPERATURE_SME120 => false,
            SignalConnectionType.SIG_TEMPERATURE_SME125 => false,
            _ => true
        };
        return result;
    }

    /// <summary>
    /// An empty or null reference selects the variant of the selected type that has no basic cable;
    /// otherwise it selects the one whose basic-cable reference equals the argument. Null is
    /// returned when none matches.
    /// </summary>
    protected override ConnectionVariantInfo? GetConnectionVariantInfo(string? relatedConnectionVariantBasicCable)
    {
        IEnumerable<SignalConnectionVariantInfo> connectionVariantInfos = SettingsProvider.GetSignalConnectionVariantInfos();
        if (string.IsNullOrEmpty(relatedConnectionVariantBasicCable))
        {
            return connectionVariantInfos.FirstOrDefault(x => string.IsNullOrEmpty(x.VariantInfo.CableReferences.BasicCable) &&
                x.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType())?.VariantInfo;
        }
        else
        {
            return connectionVariantInfos.FirstOrDefault(x => x.VariantInfo.CableReferences.BasicCable == relatedConnectionVariantBasicCable &&
            x.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType())?.VariantInfo;
        }
    }

    #region Call Services

    /// <summary>
    /// Signal-cable service used synchronously by the three CallService methods.
    /// </summary>
    private ISS_GetSignalCables GetSignalCables { get; }

    /// <summary>
    /// Builds the basic-cable query from the basic-cable references of variants of the selected
    /// type. With an extension segmentation, only variants that allow extensions contribute. When
    /// the variant infos are null, the query has an empty list and length 0.
    /// </summary>
    public GetSignalCablesInput GetBasicSignalCablesInputData()
    {
        if (SettingsProvider.GetSignalConnectionVariantInfos() == null)
        {
            return new GetSignalCablesInput(new List<string>(), 0);
        }
        var hasExtension = GetCableSegmentationType().HasExtension();
        var basicCables = new List<string>();        
        foreach (var variantConnection in SettingsProvider.GetSignalConnectionVariantInfos())
        {
            if (variantConnection.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType())
            {
                if (!hasExtension || (hasExtension && variantConnection.VariantInfo.IsExtensionAllowed))
                {
                    basicCables.Add(variantConnection.VariantInfo.CableReferences.BasicCable);
                }                
            }
        }
        // A missing min-length value becomes 0 through GetValueOrDefault.
        var minLength = SettingsProvider?.GetBasicCableMinLength().DomainValue?.Value;
        return new GetSignalCablesInput(basicCables, minLength.GetValueOrDefault());
    }
    public GetSignalCablesInput GetExtensionCablesInputData(ArticleAtConnectionType connectionType)
    {
        if (SettingsProvider.GetSignalConnectionVariantInfos() == null)
        {
            return new GetSignalCablesInput(new List<string>(), 0);
        }
        // Each extension position has its own minimum length; any other article type throws
        // InvalidEnumArgumentException.
        var minLength = connectionType switch
        {
            ArticleAtConnectionType.FirstExtensionCable => SettingsProvider?.GetFirstExtensionCableMinLength().DomainValue?.Value,
            ArticleAtConnectionType.SecondExtensionCable => SettingsProvider?.GetSecondExtensionCableMinLength().DomainValue?.Value,
            ArticleAtConnectionType.ThirdExtensionCable => SettingsProvider?.GetThirdExtensionCableMinLength().DomainValue?.Value,
            _ => throw new InvalidEnumArgumentException()
        };
        var extensionId = new List<string>();
        // Only variants that allow extensions and match the selected type contribute their
        // extension-cable reference.
        foreach (var variantConnection in SettingsProvider.GetSignalConnectionVariantInfos().Where(x => x.VariantInfo.IsExtensionAllowed))
        {
            if (variantConnection.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType())
            {
                extensionId.Add(variantConnection.ExtensionCable);
            }
        }        

        return new GetSignalCablesInput(extensionId, minLength.GetValueOrDefault());
    }

    /// <summary>
    /// Every variant of the selected type adds its adapter-cable reference, whether or not that
    /// reference is filled.
    /// </summary>
    public GetSignalCablesInput GetAdapterSignalCablesInputData()
    {
        if (SettingsProvider.GetSignalConnectionVariantInfos() == null)
        {
            return new GetSignalCablesInput(new List<string>(), 0);
        }
        var adapterCable = new List<string>();
        foreach (var variantConnection in SettingsProvider.GetSignalConnectionVariantInfos())
        {
            if (variantConnection.SignalConnectionType == SettingsProvider.GetSelectedSignalConnectionType())
            {
                adapterCable.Add(variantConnection.VariantInfo.CableReferences.AdapterCable);
            }
        }
        var minLength = SettingsProvider?.GetAdapterCableMinLength().DomainValue?.Value;
        return new GetSignalCablesInput(adapterCable, minLength.GetValueOrDefault());
    }

    /// <summary>
    /// Each call blocks on RequestSync; UpdateContent calls this once and the adapter query once.
    /// The extension query runs three times, and only when a basic cable is selected.
    /// </summary>
    private GetSignalCablesResult CallServiceGetBasicSignalCables()
    {
        return GetSignalCables.RequestSync(GetBasicSignalCablesInputData());
    }

    private GetSignalCablesResult CallServiceGetExtensionSignalCables(ArticleAtConnectionType connectionType)
    {
        return GetSignalCables.RequestSync(GetExtensionCablesInputData(connectionType));
    }

    private GetSignalCablesResult CallServiceGetAdapterSignalCables()
    {
        return GetSignalCables.RequestSync(GetAdapterSignalCablesInputData());
    }

    #endregion
}
