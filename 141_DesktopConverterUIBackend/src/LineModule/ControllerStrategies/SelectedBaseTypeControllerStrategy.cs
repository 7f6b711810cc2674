/*
 * Supplies the line module details search with its input, built from the first line module on a DC
 * link and the project axes assigned to it. GetInputData gathers base type data, DC link data, a
 * config input builder and per-slot motor module inputs for internal and expansion axes into one
 * GetLineModuleDetailsInput. RegisterForEvents subscribes to DC link and braking module
 * notifications through the helper, then caches the line module as Converter and subscribes to its
 * base type and portfolio changes. Notify keeps the braking module registrations in step with
 * creations and removals, then raises the input-changed event so the search input is rebuilt.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using EventArgs = System.EventArgs;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies
{
   public class SelectedBaseTypeControllerStrategy
      : BaseSelectedBasetypeControllerStrategy<GetLineModuleDetailsInput, GetLineModuleDetailsResult>
   {
      private readonly IProject _project;
      private readonly ILineModuleDataFactory _lineModuleDataFactory;
      private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
      private readonly DcLinkEventRegistrationHelper _dcLinkEventRegistrationHelper;
      private readonly IMotorModuleDataForLineModuleCombiFactory _motorModuleDataForLineModuleCombiFactory;
      private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;
      private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
      private readonly ISizerGlobalization _globalization;
      private readonly MotorModuleDetailsInputHelper _motorModuleDetailsInputHelper;

      public IDCLink DcLink { get; }

      /// <summary>
      /// A new set is built on each read, so callers never share or change one instance.
      /// </summary>
      protected override HashSet<int> ConverterNotifications => new HashSet<int>
      {
         // Nr.1 Base type data changed
         40003,
         // Nr.3 Portfolio data changed
         40005
      };
      
      public SelectedBaseTypeControllerStrategy(IChangeObserver changeObserver, IDCLink dcLink,
                                                ILineModuleDataFactory lineModuleDataFactory,
                                                IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
                                                IConfigInputBuilderFactory configInputBuilderFactory,
                                                ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
                                                IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
                                                IMotorModuleDataForLineModuleCombiFactory
                                                   motorModuleDataForLineModuleCombiFactory,
                                                IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
                                                IMotorModuleDataForCombiFactory motorModuleDataForCombiFactory,
                                                ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
                                                IProject project, ISizerGlobalization globalization)
         : base(changeObserver, null, null)
      {
         DcLink = dcLink;
         _project = project;
         _lineModuleDataFactory = lineModuleDataFactory;
         _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
         // The helper gets this instance as the notifiable, so every DC link and braking module
         // notification it registers for arrives at Notify.
         _dcLinkEventRegistrationHelper = new DcLinkEventRegistrationHelper(changeObserver, DcLink, this);
         _motorModuleDataForLineModuleCombiFactory = motorModuleDataForLineModuleCombiFactory;
         _cpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
         _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
         _globalization = globalization;
         // Shares the project, the CPU pulse frequency factory and the globalization with this
         // class, so both read the same project and culture.
         _motorModuleDetailsInputHelper =
            new MotorModuleDetailsInputHelper(_project, motorData4ConverterDimensioningFactory,
                                              motorModuleDataForCombiFactory, configInputBuilderFactory,
                                              dimensioningSpecificationsFactory, _cpuPulseFrequencyLimitForConverterFactory,
                                              _globalization);
      }
      
      public override GetLineModuleDetailsInput GetInputData()
      {
         // Null when the DC link has no line modules. The reads below then fall back to null,
         // empty or default values.
         var lineModule = GetConverter() as ILineModule;

         var selectedBaseTypeOrderNumber = lineModule?.GetSelectedBaseTypeOrderNumber();
         var selectedBaseTypeProductFamily = lineModule?.GetSelectedBaseTypeProductFamily();
         var dcLinkDataInput = _dcLinkForLineModuleFactory?.GetDcLinkDataInput(DcLink.Id);
         var lineModuleData = _lineModuleDataFactory.GetLineModuleData();

         // Without a line module the dictionary is empty, so both axis loops below do nothing and
         // the two slot dictionaries stay empty.
         var assignedAxes = lineModule?.GetAssignedAxes() ?? new Dictionary<string, CombiSlotType>();
         var assignedAxisIds = dcLinkDataInput?.AssignedAxisIds.ToArray() ?? [];
         var moMoData4Combi = _motorModuleDataForLineModuleCombiFactory.GetMoMoDataForLineModuleCombi(assignedAxisIds, assignedAxes);

         IConfigInputBuilder? configInputBuilder = null;
         var culture = _globalization.GetCurrentCulture();

         // Uses the Converter cached by RegisterForEvents, not the line module read above; while
         // no converter is cached the builder stays null.
         if (Converter != null)
         {
            configInputBuilder = _lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(Converter.Id, null, culture);
         }

         var dimensioningSpecifications = lineModule?.GetDimensioningSpecifications();
         var moMoDict1 = new Dictionary<CombiSlotId, CombiMotorModuleDetailsInput>();
         var moMoDict2 = new Dictionary<CombiSlotId, MotorModuleCalculationsInput>();
         ICpuPulseFrequencyLimitForConverter? cpuForExpansion = null;

         // Only axes in internal slots; an axis missing from the project or without motor module
         // portfolio selection settings is left out of the dictionary.
         foreach (var internalAxis in assignedAxes.Where(x => x.Value.IsInternal()))
         {
            var axis = _project?.GetAxis(internalAxis.Key);
            var moMoDetailsSelSettings = axis?.GetPortfolioSettings()?.GetMotorModulePortfolioSelectionSettings();

            if (moMoDetailsSelSettings != null)
            {
               // The pulse frequency is read through a second project lookup of the same axis.
               var selectedPulseFrequency = _project.GetAxis(internalAxis.Key)?.GetSelectedPulseFrequency();
               var combiSlotId = new CombiSlotId(internalAxis.Value, internalAxis.Key);
               // Without dimensioning specifications the IGBT low output frequency flag falls back
               // to false.
               moMoDict1.Add(combiSlotId,
                             _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForInternalAxis(
                                 combiSlotId, dimensioningSpecifications?.ConsiderIGBTLowOutputFrequency ?? false,
                                 selectedPulseFrequency,
                                 moMoDetailsSelSettings, true));
            }
         }
         
         // Only axes in expansion slots; as above, axes lacking selection settings are skipped.
         foreach (var expansionAxis in assignedAxes.Where(x => x.Value.IsExpansion()))
         {
            var axis = _project?.GetAxis(expansionAxis.Key);
            var moMoDetailsSelSettings = axis?.GetPortfolioSettings()?.GetMotorModulePortfolioSelectionSettings();

            if (moMoDetailsSelSettings != null)
            {
               var combiSlotId = new CombiSlotId(expansionAxis.Value, expansionAxis.Key);
               // Overwritten for each matching expansion axis, so with several of them the limit
               // of the last one enumerated is the one passed on, both inside the validation input
               // and as its own argument.
               cpuForExpansion = _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(axis!.Id);
               moMoDict2.Add(combiSlotId,
                             _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForExpansionAxis(
                                 combiSlotId, moMoDetailsSelSettings, true));
            }
         }
         
         var axisValidationInputForDetails = new AxisValidationInputForDetails(moMoDict1, moMoDict2, cpuForExpansion);
         
         // Without a line module the parallel connection count defaults to 1.
         return new GetLineModuleDetailsInput(selectedBaseTypeOrderNumber, lineModuleData, selectedBaseTypeProductFamily,
                                              configInputBuilder, dcLinkDataInput, null, false, assignedAxes, false, false, moMoData4Combi,
                                              axisValidationInputForDetails, false, cpuForExpansion,
                                              numberOfParallelConnections: lineModule?.GetNumberOfParallelConnections() ?? 1);
      }

      /// <summary>
      /// The DC link and its braking modules are registered first; the converter is then read fresh
      /// and cached, and only a non-null one is registered for base type and portfolio changes.
      /// </summary>
      public override void RegisterForEvents()
      {
         _dcLinkEventRegistrationHelper.RegisterForRelevantDcLinkAndBrakingModuleEvents();
         Converter = GetConverter();

         if (Converter != null)
         {
            ChangeObserver.Register(this, Converter.Id, ConverterNotifications);
         }
      }

      public override void SetSearchServiceResult(GetLineModuleDetailsResult result)
      {
         Result = result;
      }

      protected override IBaseConverter? GetConverter()
      {
         // Null when the DC link is null or has no line modules; with several, only the first in
         // the DC link's order is used.
         return DcLink?.GetLineModules().FirstOrDefault();
      }

      public override ValidationState GetStateOfInputs()
      {
         // The inputs are judged only by the DC link's power suitability, not by the line module
         // or axes.
         return DcLink.GetValidationStateForDcLinkPowerSuitability();
      }

      /// <summary>
      /// Braking module registrations are updated before the change is raised, and the change is
      /// raised for every notification set, whether or not it held braking module changes.
      /// </summary>
      public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
      {
         _dcLinkEventRegistrationHelper.HandleBrakingModuleCreationOrRemoval(notifications);

         OnRelevantInputChanged(this, EventArgs.Empty);
      }
   }
}
