/*
 * Exposes a DC link's axis assignment to the UI. Initialize subscribes to the strategy's
 * ResultChanged and starts a state machine built from the assignment service and that same
 * strategy. Each result that arrives is copied into the public properties. Its axes are mapped
 * into UI models whose labels combine name, translated construction type and rated power, and
 * whose rule violations become text ids. AssignmentChanged fires only after such a copy, and
 * Deinitialize undoes both setup steps in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.DCLink.Infrastructure.Factories;
using Desktop.DCLink.UI.Backend.Models;
using Desktop.DCLink.UI.Backend.ProductRule;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment;
using Shared.DCLink.DomainModel;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend;

public sealed class DCLinkController : IDCLinkController
{
   private readonly IProject _project;
   private readonly ISizerGlobalization _sizerGlobalization;
   private readonly IConverterForDcLinkFactory _converterForDcLinkFactory;
   private readonly IDCLinkControllerStrategy _controllerStrategy;

   private readonly ControllerStateMachine<
         IServiceBase<GetDcLinkAssignmentInput, GetDcLinkAssignmentResult>, GetDcLinkAssignmentInput,
         GetDcLinkAssignmentResult>
      _stateMachine;

   /// <summary>
   /// Starts as an empty array so that GetNumberOfAssignedAxes returns 0 before any result arrives;
   /// it is replaced as a whole on each result that carries axes.
   /// </summary>
   public IEnumerable<ConnectedAxesUI> AssignedAxes { get; internal set; }

   public event EventHandler AssignmentChanged;

   public ValidationResult ValidationResult { get; private set; }

   public StandardSupplySystem SupplySystem { get; private set; }

   public double? LineVoltage { get; private set; }

   public double? DcLinkVoltage { get; private set; }

   public double? CalculatedMinUndervoltage { get; set; }

   public bool? FluctuationEnabled { get; set; }

   public CoolingMethod CoolingMethod { get; private set; }

   public LineModule LineModuleType { get; private set; }

   /// <summary>
   /// Counts each entry once, except DriveModuleMonitoring entries, which count by their inner axis
   /// list instead, and a missing list counts 0. For example, three entries where one is
   /// DriveModuleMonitoring with two axes give 3 - 1 + 2 = 4.
   /// </summary>
   public int GetNumberOfAssignedAxes()
   {
      var squseAxes = AssignedAxes.Where(x => x.MotorModuleType == MotorModuleType.DriveModuleMonitoring);
      return AssignedAxes.Count() - squseAxes.Count() + squseAxes.Sum(x => x.AxesInformationUi?.Count() ?? 0);
   }

   public DCLinkController(IProject project,
      IConverterForDcLinkFactory converterForDcLinkFactory,
      ISizerGlobalization sizerGlobalization,
      IDCLinkControllerStrategy controllerStrategy,
      IServiceBase<GetDcLinkAssignmentInput, GetDcLinkAssignmentResult> assignmentService,
      ISizerLogger logger)
   {
      _project = project;
      _sizerGlobalization = sizerGlobalization;
      _converterForDcLinkFactory = converterForDcLinkFactory;
      _controllerStrategy = controllerStrategy;
      _stateMachine = new ControllerStateMachine<
         IServiceBase<GetDcLinkAssignmentInput, GetDcLinkAssignmentResult>, GetDcLinkAssignmentInput,
         GetDcLinkAssignmentResult>(assignmentService, controllerStrategy, logger);

      AssignedAxes = [];
   }

   public void Initialize()
   {
      // Subscribing before the state machine starts means a ResultChanged raised during its
      // initialization already reaches OnAssignmentChanged.
      _controllerStrategy.ResultChanged += OnAssignmentChanged;

      _stateMachine.Initialize();
   }

   public void Deinitialize()
   {
      _controllerStrategy.ResultChanged -= OnAssignmentChanged;

      _stateMachine.Deinitialize();
   }

   /// <summary>
   /// ValidationResult is taken from every result, but the other properties and AssignmentChanged
   /// follow only when the result carries an axis list. A result without one leaves the previous
   /// assignment in place.
   /// </summary>
   private void OnAssignmentChanged(object sender, EventArgs e)
   {
      ValidationResult = _controllerStrategy.Result.ValidationResult;

      if (_controllerStrategy.Result.AssignedAxes is not null)
      {
         // ToArray runs the mapping once, so the project lookups and translations inside
         // MapAxisInformation are not repeated each time AssignedAxes is enumerated.
         AssignedAxes = _controllerStrategy.Result.AssignedAxes.Select(MapConnectedAxes).ToArray();
         SupplySystem = _controllerStrategy.Result.SupplySystem;
         LineVoltage = _controllerStrategy.Result.LineVoltage;
         DcLinkVoltage = _controllerStrategy.Result.DcLinkVoltage;
         CalculatedMinUndervoltage = _controllerStrategy.Result.CalculatedMinUndervoltage;
         FluctuationEnabled = _controllerStrategy.Result.FluctuationEnabled;
         LineModuleType = _controllerStrategy.Result.LineModuleType;
         CoolingMethod = _controllerStrategy.Result.CoolingMethod;

         AssignmentChanged?.Invoke(this, EventArgs.Empty);
      }
   }

   /// <summary>
   /// A null group maps to a UI group with no axes rather than to null, so GetNumberOfAssignedAxes
   /// sees 0 for it.
   /// </summary>
   internal ConnectedAxesUI MapConnectedAxes(ConnectedAxes connectedAxes)
   {
      var axesInformationUi = new List<AxisInformationUI>();

      if (connectedAxes is null)
      {
         return new ConnectedAxesUI(axesInformationUi);
      }

      foreach (var axis in connectedAxes.Axes)
      {
         axesInformationUi.Add(MapAxisInformation(axis));
      }

      return new ConnectedAxesUI(axesInformationUi);
   }

   /// <summary>
   /// Returns an empty string when the construction type has no text id, and CreateAxisLabel then
   /// shows no type.
   /// </summary>
   private string GetTranslatedTypeOfConstruction(TypeOfConstruction typeOfConstruction)
   {
      var translationKey = typeOfConstruction.GetTextId();

      if (translationKey is not null)
      {
         return _sizerGlobalization.GetTranslatedText(translationKey);
      }

      return string.Empty;
   }

   /// <summary>
   /// Appends to the axis name whichever of construction type and rated power are non-empty. Combi
   /// axes use a fixed combi label instead of the type of the converter mapped to the axis, and a
   /// missing axis or converter gives Unknown.
   /// </summary>
   private string CreateAxisLabel(AxisInformation axisInfo)
   {
      var axisLabel = axisInfo.Name;

      var axis = _project.GetAxis(axisInfo.Id);

      var converterDataForDcLink = _converterForDcLinkFactory.GetConverterDataForDcLink(axis?.Id);

      var typeOfConstructionFromMappedConverter =
         converterDataForDcLink?.GetTypeOfConstruction() ?? TypeOfConstruction.Unknown;

      var translatedTypeOfConstruction = axisInfo.IsCombi
         ? _sizerGlobalization.GetTranslatedText("Sizer_ID_LineModule_Combi_Label")
         : GetTranslatedTypeOfConstruction(typeOfConstructionFromMappedConverter);

      // Insert at index 1 places the type after the first character of the rated power text: with
      // name A, type T and rated power "(5 kW)", the label becomes "A (T / 5 kW)". The non-empty
      // check keeps index 1 within range.
      if (!string.IsNullOrEmpty(translatedTypeOfConstruction) &&
          !string.IsNullOrEmpty(axisInfo.RatedPower))
      {
         var mergedString = axisInfo.RatedPower.Insert(1, $"{translatedTypeOfConstruction} / ");
         axisLabel = $"{axisLabel} {mergedString}";
      }
      else if (!string.IsNullOrEmpty(translatedTypeOfConstruction))
      {
         axisLabel = $"{axisLabel} ({translatedTypeOfConstruction})";
      }
      else if (!string.IsNullOrEmpty(axisInfo.RatedPower))
      {
         axisLabel = $"{axisLabel} {axisInfo.RatedPower}";
      }

      return axisLabel;
   }

   /// <summary>
   /// A null axis yields a default UI model, and the motor module type falls back to the enum
   /// default when the project has no such axis or it has no motor module. Violations map to text
   /// ids, with empty ids from Ok rules and unmapped keys dropped and duplicates removed.
   /// </summary>
   internal AxisInformationUI MapAxisInformation(AxisInformation axis)
   {
      if (axis is null)
      {
         return new AxisInformationUI();
      }

      var motorModuleType = _project.GetAxis(axis.Id)?.GetMotorModule()?.MotorModuleType ?? default;

      return new AxisInformationUI(axis.Id,
         CreateAxisLabel(axis),
         axis.AxisType,
         motorModuleType,
         axis.Rules.Select(x => x.MapDcLinkStatusToTextId(axis.AxisType)).Where(violation => !string.IsNullOrWhiteSpace(violation)).Distinct());
   }
}
