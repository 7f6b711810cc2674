/*
 * Builds the power cable choices for one axis: which cable segmentation types are offered, the
 * basic cables, up to three extension cables and an adapter cable. UpdateContent drives the flow.
 * It reads the connection variants, trims the segmentation types, queries the basic-cable service
 * and picks a basic cable. It then queries the extension and adapter cables keyed on that pick,
 * and publishes the articles, hints and image ids. The order matters because the extension and
 * adapter queries read SelectedBasicCable and the current segmentation type, which the earlier
 * steps may change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Desktop.Cable.UI.Backend.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Common.Infrastructure.Commons.NumericValue;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetAddPowerCables;
using Shared.Cable.ApplicationServices.SS_GetBasicPowerCables;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;

using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
    /// <summary>
    /// Specialises the shared selection controller for PowerCable, adding power-specific lists, the
    /// power connector and the segmentation-type rules.
    /// </summary>
    public sealed class PowerConnectionSelectionCableController : ConnectionSelectionCableControllerBase<PowerCable>, IPowerConnectionSelectionCableController
    {
        /// <summary>
        /// Kept here for power-specific calls; the same instance is also handed to the base
        /// constructor in four parameter slots.
        /// </summary>
        public IPowerConnectionSettingsProvider SettingsProvider { get; }

        /// <summary>
        /// Guards the injected services with Precondition, which fails before any assignment, then
        /// stores them for the service calls made by UpdateContent.
        /// </summary>
        public PowerConnectionSelectionCableController(
	        ISS_GetBasicPowerCables getBasicPowerCables, ISS_GetAddPowerCables getAddPowerCables, ISS_GetImageId getImageId,
            IMotorDataForPowerCablesFactory motorDataForPowerCablesFactory, ISelectedMotorInfoFactory selectedMotorInfoFactory,
            IConverterDataForPowerCablesInterfaceProvider converterDataForPowerCablesInterfaceProvider,
            IPowerConnectionSettingsProvider settingsProvider, IReadOnlyAxis axis, ISizerGlobalization globalization) :
            base(axis, getImageId, settingsProvider, settingsProvider, settingsProvider, settingsProvider, globalization)
        {
            Precondition.IsNotNull(getBasicPowerCables, nameof(getBasicPowerCables));
	        Precondition.IsNotNull(getAddPowerCables, nameof(getAddPowerCables));
	        Precondition.IsNotNull(motorDataForPowerCablesFactory, nameof(motorDataForPowerCablesFactory));
	        Precondition.IsNotNull(converterDataForPowerCablesInterfaceProvider, nameof(converterDataForPowerCablesInterfaceProvider));
	        Precondition.IsNotNull(settingsProvider, nameof(settingsProvider));
            GetBasicPowerCables = getBasicPowerCables;
            GetAddPowerCables = getAddPowerCables;
            MotorDataForPowerCablesFactory = motorDataForPowerCablesFactory;
            SelectedMotorInfoFactory = selectedMotorInfoFactory;
            ConverterDataForPowerCablesInterfaceProvider = converterDataForPowerCablesInterfaceProvider;
            SettingsProvider = settingsProvider;
        }

        /// <summary>
        /// Returns a snapshot of the current lists; the segmentation type is read from the stored
        /// power selection in SettingsProvider, not from CableSelectionsProvider.
        /// </summary>
        public PowerCableSelectionEnvironment GetSelectionEnvironment()
        {
            return new PowerCableSelectionEnvironment(PortfolioHelper.HasConverterCabinetWall(Axis),
                SettingsProvider.GetActualPowerConnectionSelection().CableSelection.CableSegmentationType, AvailableBasicCables,
                AvailableFirstExtensionCables, AvailableSecondExtensionCables, AvailableThirdExtensionCables, AvailableAdapterCables);
        }

        public bool GetShowGroupDriveHint()
        {
            // Null-propagation yields null when the axis has no load distribution settings, which
            // counts as no group drive.
            int? numberOfMotors = Axis.GetLoadDistributionSettings()?.GetNumberOfMotors();
            // True only for two or more motors; for example, 2 gives true, while 1 or null gives
            // false.
            return numberOfMotors != null && numberOfMotors > 1;
        }

        public bool IsPowerConnectorAvailable()
        {
            // A connector is offered only when no cable is selected and the settings report that
            // the motor needs a power connector.
            return CableSelectionsProvider.GetCableSegmentationType() == CableSegmentationType.NoCable && 
                   SettingsProvider.GetNeedsPowerConnector();
        }

        public S120MoMoPowerConnectorType GetPowerConnector()
        {
            return CableSelectionsProvider.GetPowerConnector();
        }

        public void SetPowerConnector(S120MoMoPowerConnectorType value)
        {
            // The value is stored first so that HandleUserInput, which reacts to the change, sees
            // the new connector.
            CableSelectionsProvider.SetPowerConnector(value);
            HandleUserInput();
        }

        /// <summary>
        /// Rebuilds the offered segmentation types from scratch and, if the current type is no
        /// longer offered, falls back to another type in the settings.
        /// </summary>
        private void UpdateCableSegmentationTypes()
        {
            CableSegmentationTypeValueList.Clear();
            // NoCable is always offered, so the fallback chain below always has a valid last
            // choice.
            CableSegmentationTypeValueList.Add(CableSegmentationType.NoCable);

            if (AreBasicCablesWithoutAdapterAvailable())
            {
                CableSegmentationTypeValueList.Add(CableSegmentationType.Basic);

                // Up to three extensions exist only on the non-adapter route; the adapter route
                // below offers at most two.
                if (AreCableExtensionsAvailable())
                {
                    CableSegmentationTypeValueList.Add(CableSegmentationType.BasicWithOneExtension);
                    CableSegmentationTypeValueList.Add(CableSegmentationType.BasicWithTwoExtensions);
                    CableSegmentationTypeValueList.Add(CableSegmentationType.BasicWithThreeExtensions);
                }
            }

            if (AreBasicCablesWithAdapterAvailable())
            {
                CableSegmentationTypeValueList.Add(CableSegmentationType.AdapterWithBasic);

                if (AreCableExtensionsAvailable())
                {
                    CableSegmentationTypeValueList.Add(CableSegmentationType.AdapterWithBasicOneExtension);
                    CableSegmentationTypeValueList.Add(CableSegmentationType.AdapterWithBasicTwoExtensions);
                }
            }

            // A still-valid current choice is kept untouched, so nothing is written to the
            // settings.
            if (CableSegmentationTypeValueList.Contains(GetCableSegmentationType()))
                return;

            // Fallback priority is Basic, then AdapterWithBasic, then NoCable. For example, a
            // stored BasicWithTwoExtensions with no extensions available leaves the list as
            // NoCable and Basic, so the type becomes Basic.
            if (CableSegmentationTypeValueList.Contains(CableSegmentationType.Basic))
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
        /// Replaces AvailableBasicCables with service results converted to PowerCable, dropping
        /// entries that cannot serve the current segmentation or mounting option.
        /// </summary>
        private void UpdateAvailableBasicCables(GetBasicPowerCablesResult getBasicPowerCablesResult)
        {
            // Both flags are read once before the loop, so every entry is filtered against the
            // same settings.
            bool hasExtension = GetCableSegmentationType().HasExtension();
            bool addMountingComponents = GetAddMountingComponents();

            AvailableBasicCables = new List<PowerCable>();
            foreach (BasicPowerCable4Dim basicPowerCable in getBasicPowerCablesResult.BasicPowerCables)
            {
                var cableLengthValue = NumericOutputValue.CreateInstanceForCableLength(basicPowerCable.Cable4DimCommon.Length);
                // The derated continuous current becomes the cable's current rating; extension
                // cables later copy this value from the selected basic cable.
                var maxCurrentValue = new NumericOutputValue(new SZDouble(basicPowerCable.MaxContCurrentDerated), UnitGroupId.COMMONCONRENT, string.Empty);
                if (hasExtension)
                {
                    // With an extension segmentation, a basic cable with no extension reference is
                    // dropped, because extension lookups are keyed by that reference.
                    if (string.IsNullOrEmpty(basicPowerCable.ExtensionCable))
                        continue;
                }
                if (addMountingComponents)
                {
                    // When mounting components are requested, only cables with a cabinet bushing
                    // mounting flange remain.
                    if (string.IsNullOrEmpty(basicPowerCable.CabinetBushingMountingFlange))
                        continue;
                }

                // The extension reference is passed first; UpdateAvailableExtensionCables later
                // uses it as the reference order number for the extension service. The text key is
                // "ID_Trailable" or "ID_Fix", taken from IsTrailable.
                var cable = new PowerCable(basicPowerCable.ExtensionCable,
                    basicPowerCable.Cable4DimCommon.OrderNumber.AddHyphens(),
                    basicPowerCable.Cable4DimCommon.ManufacturerName,
                    basicPowerCable.Cable4DimCommon.Description,
                    cableLengthValue,
                    basicPowerCable.Cable4DimCommon.IsTrailable ? "ID_Trailable" : "ID_Fix",
                    basicPowerCable.Cable4DimCommon.DescriptionCores,
                    maxCurrentValue,
                    basicPowerCable.Cable4DimCommon.ConnectorMotorSide,
                    basicPowerCable.Cable4DimCommon.ConnectorInverterSide,
                    basicPowerCable.Cable4DimCommon.IsTrailable,
                    basicPowerCable.Cable4DimCommon.IsCableDrum,
                    basicPowerCable.Cable4DimCommon.RefInputOrderNumber,
                    basicPowerCable.AddArticlesPerExtension,
                    basicPowerCable.CabinetBushingMountingFlange,
                    basicPowerCable.Cable4DimCommon.PreAssembling,
                    Globalization);
                AvailableBasicCables.Add(cable);
            }
        }

        private List<PowerCable> GetAvailableExtensionCables(string refOrderNumber, IEnumerable<Cable4DimCommon> addPowerCables)
        {
            // The service has already been called by this point, so on a non-extension
            // segmentation its result is simply discarded and the list is empty.
            if (!GetCableSegmentationType().HasExtension())
                return new List<PowerCable>();

            return GetExtensionCables(refOrderNumber, addPowerCables);
        }

        private List<PowerCable> GetAvailableAdapterCables(string refOrderNumber, IEnumerable<Cable4DimCommon> addPowerCables)
        {
            // As with extensions, an empty list is returned whenever the segmentation has no
            // adapter cable.
            if (!GetCableSegmentationType().HasAdapterCable())
                return new List<PowerCable>();

            return GetExtensionCables(refOrderNumber, addPowerCables);
        }

        /// <summary>
        /// Converts the additional cables into PowerCable entries tied to refOrderNumber; extension
        /// and adapter cables share this conversion.
        /// </summary>
        private List<PowerCable> GetExtensionCables(string refOrderNumber, IEnumerable<Cable4DimCommon> addPowerCables)
        {
            var extensionCables = new List<PowerCable>();
            foreach (Cable4DimCommon cable4DimCommon in addPowerCables)
            {
                var cableLengthValue = NumericOutputValue.CreateInstanceForCableLength(cable4DimCommon.Length);
                // Extension entries carry no further-extension articles and no mounting flange, so
                // neither can be extended again.
                IEnumerable<string> addCablesForFurtherExtension = new List<string>(); 
                // The current rating comes from SelectedBasicCable, so callers must only reach
                // this with a basic cable selected.
                var extension = new PowerCable(refOrderNumber, cable4DimCommon.OrderNumber.AddHyphens(),
                    cable4DimCommon.ManufacturerName, cable4DimCommon.Description, cableLengthValue,
                    cable4DimCommon.IsTrailable ? "ID_Trailable" : "ID_Fix",
                    cable4DimCommon.DescriptionCores, SelectedBasicCable.MaxContinuousCurrent,
                    cable4DimCommon.ConnectorMotorSide, cable4DimCommon.ConnectorInverterSide,
                    cable4DimCommon.IsTrailable, cable4DimCommon.IsCableDrum, cable4DimCommon.RefInputOrderNumber,
                    addCablesForFurtherExtension, string.Empty, cable4DimCommon.PreAssembling, Globalization);
                extensionCables.Add(extension);
            }

            return extensionCables;
        }

        /// <summary>
        /// Refreshes all lists and selections in dependency order. Changing the order would query
        /// extensions or adapters against a stale basic cable or segmentation type.
        /// </summary>
        public void UpdateContent()
        {
            ConnectionVariants = SettingsProvider.GetPowerConnectionVariantInfos();
            UpdateCableSegmentationTypes();

            // The published basic-cable article is looked up before the basic list is rebuilt, so
            // it can be matched against the old list.
            List<CableArticleInformation> availableCableArticles = CableArticlesProvider.GetCableArticles();
            CableArticleInformation?
                selectedCableArticle = availableCableArticles.Find(x =>
                    x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);

            // The matching cable from the old list keeps its properties, such as trailability and
            // connectors, for the fallback matching in UpdateSelectedPowerBasicCable.
            PowerCable? prevSelectedCable =
                AvailableBasicCables.Find(x => x.OrderNumber == selectedCableArticle?.OrderNumber);

            var result = CallServiceGetBasicCables();
            UpdateAvailableBasicCables(result);
            UpdateSelectedPowerBasicCable(prevSelectedCable);

            // Extensions and adapters run after the basic selection because their service queries
            // and current ratings depend on it.
            UpdateAvailableExtensionCables();
            UpdateSelectedExtensionCables();

            UpdateAvailableAdapterCables();
            UpdateSelectedAdapterCables();

            // Articles are published only after every selection is settled, then hints and images
            // follow from that state.
            CableArticlesProvider.SetCableArticles(GetConnectionArticles());
            HintMessagesProvider.SetHintMessages(GetHintMessages());
            UpdateDeviceImageIds();
        }

        /// <summary>
        /// Chooses the basic cable. First choice is the published article if it is still available.
        /// Otherwise it takes the closest match to the previous cable, else the first cable, else
        /// none.
        /// </summary>
        private void UpdateSelectedPowerBasicCable(PowerCable? previousSelectedCable)
        {
            // Clearing first means every early return below leaves no stale selection behind.
            SetSelectedBasicCableInternal(null);
            if (!CableSelectionsProvider.GetCableSegmentationType().HasBasicCable())
                return;

            List<PowerCable> availableBasicCables = AvailableBasicCables;
            List<CableArticleInformation> availableCableArticles = CableArticlesProvider.GetCableArticles();
            CableArticleInformation?
                selectedCableArticle = availableCableArticles.Find(x =>
                    x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);

            // No article and no cables means the selection stays null.
            if (selectedCableArticle == null && !availableBasicCables.Any())
                return;

            if (selectedCableArticle == null)
            {
                // The list cannot be empty here, because the combination of no article and no
                // cables returned above.
                SetSelectedBasicCableInternal(availableBasicCables.First());
                return;
            }

            PowerCable? publishedBasicCable =
                availableBasicCables.Find(x => x.OrderNumber == selectedCableArticle.OrderNumber);

            // A published cable that is still in the new list wins over any property matching.
            if (publishedBasicCable != null)
            {
                SetSelectedBasicCableInternal(publishedBasicCable);
                return;
            }

            if (previousSelectedCable != null)
            {
                // The strictest match copies trailability, pre-assembly state and type, and both
                // connectors from the previous cable.
                PowerCable? fitCable = availableBasicCables.Find(x =>
                    x.IsTrailable == previousSelectedCable.IsTrailable &&
                    x.IsPreAssembled == previousSelectedCable.IsPreAssembled &&
                    x.PreAssemblingType == previousSelectedCable.PreAssemblingType &&
                    x.ConnectorConverter == previousSelectedCable.ConnectorConverter &&
                    x.ConnectorMotor == previousSelectedCable.ConnectorMotor);

                if (fitCable != null)
                {
                    SetSelectedBasicCableInternal(fitCable);
                    return;
                }

                // Pre-assembly is then relaxed, keeping trailability and both connectors.
                fitCable = availableBasicCables.Find(x => x.IsTrailable == previousSelectedCable.IsTrailable &&
                                                          x.ConnectorConverter ==
                                                          previousSelectedCable.ConnectorConverter &&
                                                          x.ConnectorMotor == previousSelectedCable.ConnectorMotor);

                if (fitCable != null)
                {
                    SetSelectedBasicCableInternal(fitCable);
                    return;
                }

                // The last attempt keeps only trailability, so a trailable cable is never swapped
                // for a fixed one while a trailable one exists.
                fitCable =
                    availableBasicCables.Find(x => x.IsTrailable == previousSelectedCable.IsTrailable);

                if (fitCable != null)
                {
                    SetSelectedBasicCableInternal(fitCable);
                    return;
                }
            }

            // No previous cable, or no match, and an empty list leaves no selection.
            if (!availableBasicCables.Any())
            {
                SetSelectedBasicCableInternal(null);
                return;
            }

            SetSelectedBasicCableInternal(availableBasicCables.First());
        }

        /// <summary>
        /// Without a basic cable all three extension lists are emptied; otherwise each slot calls
        /// the service once with its own minimum length.
        /// </summary>
        private void UpdateAvailableExtensionCables()
        {
            if (SelectedBasicCable == null)
            {
                AvailableFirstExtensionCables = new List<PowerCable>();
                AvailableSecondExtensionCables = new List<PowerCable>();
                AvailableThirdExtensionCables = new List<PowerCable>();
                return;
            }

            AvailableFirstExtensionCables = GetAvailableExtensionCables(SelectedBasicCable.ExtensionCable,
                CallServiceGetExtensionCables(ArticleAtConnectionType.FirstExtensionCable).AddPowerCables);
            AvailableSecondExtensionCables = GetAvailableExtensionCables(SelectedBasicCable.ExtensionCable,
                CallServiceGetExtensionCables(ArticleAtConnectionType.SecondExtensionCable).AddPowerCables);
            AvailableThirdExtensionCables = GetAvailableExtensionCables(SelectedBasicCable.ExtensionCable,
                CallServiceGetExtensionCables(ArticleAtConnectionType.ThirdExtensionCable).AddPowerCables);
        }

        /// <summary>
        /// The adapter list is keyed by the adapter reference that the connection variants map to
        /// the selected basic cable.
        /// </summary>
        private void UpdateAvailableAdapterCables()
        {
            if (SelectedBasicCable == null)
            {
                AvailableAdapterCables = new List<PowerCable>();
                return;
            }

            AvailableAdapterCables = GetAvailableAdapterCables(GetAdapterRefOrderNumber(), CallServiceGetExtensionCablesForAdapter().AddPowerCables);
        }

        /// <summary>
        /// Services and factories used only by the input builders and the service calls below.
        /// </summary>
        private ISS_GetBasicPowerCables GetBasicPowerCables { get; }
        private ISS_GetAddPowerCables GetAddPowerCables { get; }
        private IMotorDataForPowerCablesFactory MotorDataForPowerCablesFactory { get; }
        private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
        private IConverterDataForPowerCablesInterfaceProvider ConverterDataForPowerCablesInterfaceProvider { get; }

        /// <summary>
        /// Builds the basic-cable query. The current checker combines motor data, converter data
        /// and the ambient-temperature setting to judge each cable's current capacity.
        /// </summary>
        public GetBasicPowerCablesInput GetBasicPowerCablesInputData()
        {
            int tempDelta = SettingsProvider.GetPowerPreSelection().PowerCableAmbientTemperature;
            ICurrentChecker currentChecker = new CurrentChecker(MotorDataForPowerCablesFactory.GetMotorDataForPowerCables(Axis.Id),
                ConverterDataForPowerCablesInterfaceProvider.GetConverterDataForPowerCables(Axis.Id), tempDelta);
            ISelectedMotorInfo? selectedMotorInfo = SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id);

            // Without connection variants the query carries no references and a minimum length of
            // 0.
            if (SettingsProvider.GetPowerConnectionVariantInfos() == null)
	            return new GetBasicPowerCablesInput(new List<string>(), 0, currentChecker, selectedMotorInfo);

            List<string> refOrderNumbers = new List<string>();
            // Each variant adds its basic-cable reference in order; duplicates are not removed.
            foreach (ConnectionVariantInfo entry in SettingsProvider.GetPowerConnectionVariantInfos())
            {
                refOrderNumbers.Add(entry.CableReferences.BasicCable);
            }

            // A missing domain value becomes a minimum length of 0, which imposes no length limit.
            double minCableLength = SettingsProvider?.GetBasicCableMinLength().DomainValue?.Value ?? 0;
            return new GetBasicPowerCablesInput(refOrderNumbers, minCableLength,
                currentChecker, selectedMotorInfo);
        }

        public GetAddPowerCablesInput GetExtensionCablesInputData(ArticleAtConnectionType connectionType,
            string refOrderNumber)
        {
            // Each extension slot has its own minimum length, with 0 when it is unset. Any other
            // connection type, such as BasicCable, throws InvalidEnumArgumentException.
            double minCableLength = connectionType switch
            {
                ArticleAtConnectionType.FirstExtensionCable => SettingsProvider?.GetFirstExtensionCableMinLength().DomainValue?.Value ?? 0,
                ArticleAtConnectionType.SecondExtensionCable => SettingsProvider?.GetSecondExtensionCableMinLength().DomainValue?.Value ?? 0,
                ArticleAtConnectionType.ThirdExtensionCable => SettingsProvider?.GetThirdExtensionCableMinLength().DomainValue?.Value ?? 0,
                _ => throw new InvalidEnumArgumentException()
            };
            
            // Extension queries are tagged PowerCableExtension so the service returns extensions
            // for refOrderNumber.
            return new GetAddPowerCablesInput(AdditionalPowerCableType.PowerCableExtension, refOrderNumber, 
                minCableLength);    
        }

        public GetAddPowerCablesInput GetAdapterCablesInputData()
        {
            // Unlike extensions, the adapter query has a single minimum length and derives its
            // reference internally.
            double minCableLength = SettingsProvider?.GetAdapterCableMinLength().DomainValue?.Value ?? 0;
            string refOrderNumber = GetAdapterRefOrderNumber();
            return new GetAddPowerCablesInput(AdditionalPowerCableType.AdapterCable, refOrderNumber, 
                minCableLength);    
        }
        
        /// <summary>
        /// Returns the adapter reference of the first variant whose basic-cable reference equals
        /// the selected cable's related variant basic cable. The result is an empty string when
        /// there are no variants, no selection or no match.
        /// </summary>
        private string GetAdapterRefOrderNumber()
        {
            if (SettingsProvider.GetPowerConnectionVariantInfos() == null)
                return string.Empty;

            if (SelectedBasicCable == null)
                return string.Empty;

            var refOrderNumber = string.Empty;
            foreach (ConnectionVariantInfo entry in SettingsProvider.GetPowerConnectionVariantInfos())
            {
                if (entry.CableReferences.BasicCable == SelectedBasicCable.RelatedConnectionVariantBasicCable)
                {
                    refOrderNumber = entry.CableReferences.AdapterCable;
                    // Only the first matching variant counts; later duplicates are ignored.
                    break;
                }
            }

            return refOrderNumber;
        }

        /// <summary>
        /// Wraps the synchronous basic-cable service call with freshly built input.
        /// </summary>
        private GetBasicPowerCablesResult CallServiceGetBasicCables()
        {
            GetBasicPowerCablesInput inputData = GetBasicPowerCablesInputData();
            return GetBasicPowerCables.RequestSync(inputData);
        }

        private GetAddPowerCablesResult CallServiceGetExtensionCables(ArticleAtConnectionType connectionType)
        {
            GetAddPowerCablesInput inputData =
                GetExtensionCablesInputData(connectionType, SelectedBasicCable!.ExtensionCable);
            return GetAddPowerCables.RequestSync(inputData);
        }

        /// <summary>
        /// Wraps the synchronous adapter service call; the reference may be empty when nothing
        /// matched.
        /// </summary>
        private GetAddPowerCablesResult CallServiceGetExtensionCablesForAdapter()
        {
            GetAddPowerCablesInput inputData = GetAdapterCablesInputData();
            return GetAddPowerCables.RequestSync(inputData);
        }
    }
}
