/*
 * Builds and tracks the cable connection controllers for the axes of one project and tells
 * listeners when the project changes. Initialize registers the instance with the change observer
 * for two project notification kinds and raises ProjectCableConnectionChanged once; every later
 * Notify call raises that event again. CreateAxisCableConnectionControllers tears down the
 * previous per-axis set, builds a new one from the axes not filtered in the overview, initializes
 * it and returns it. Each entry pairs an axis with its axis cable connection controller, one power
 * selection dialog controller and five signal selection dialog controllers. Deinitialize
 * unregisters from the observer and deinitializes the current axis controllers.
 */
using GuardClauses = Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Backend
{
   /// <summary>
   /// Implementing IChangeNotifiable is what lets the instance be passed to
   /// ChangeObserver.Register, which is how Notify comes to be called.
   /// </summary>
   public class ProjectCableConnectionController : IProjectCableConnectionController,
      Desktop.Common.UI.Backend.Controller.IController,
      Shared.Common.Infrastructure.Commons.ChangeListener.IChangeNotifiable
   {
      /// <summary>
      /// Called once per visible axis in CreateAxisCableConnectionControllers to build that axis's
      /// power selection dialog controller.
      /// </summary>
      private IPowerConnectionSelectionDialogControllerFactory
         PowerConnectionSelectionDialogControllerFactory { get; }

      /// <summary>
      /// Called five times per visible axis, once for each signal-type CableConnectionType.
      /// </summary>
      private ISignalConnectionSelectionDialogControllerFactory
         SignalConnectionSelectionDialogControllerFactory { get; }

      private Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }

      private Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedConverterInfoFactory
         SelectedConverterInfoFactory
      {
         get;
      }

      private Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedConverterInfoFactory4DriveSystem
         SelectedConverterInfoFactory4DriveSystem
      {
         get;
      }

      private Shared.Cable.Infrastructure.Factories.Interfaces.IEncoderEvaluationInterfaceProvider
         EncoderEvaluationInterfaceProvider
      {
         get;
      }

      public ICableConnectionControllerFactory CableConnectionControllerFactory { get; }

      private Shared.Cable.ApplicationServices.SS_GetPossibleConnections.ISS_GetPossibleConnections GetPossibleConnections { get; }

      private Shared.Common.ApplicationServices.General.SS_GetImageId.ISS_GetImageId GetImageId { get; }

      private Shared.Common.Infrastructure.Globalization.ISizerGlobalization Globalization { get; }

      private IChangeObserver ChangeObserver { get; }

      private Siemens.Sizer.Logging.Interfaces.ISizerLogger Logger { get; }

      /// <summary>
      /// Entries hold the axis, its axis controller, the power dialog controller, then signal
      /// dialog controllers for Signal, Brake, Temperature, DirectMeasurementSystem1 and
      /// DirectMeasurementSystem2, in that order. The same list object is cleared and refilled on
      /// every build rather than replaced.
      /// </summary>
      private List<( IAxis, IAxisCableConnectionController, IConnectionSelectionDialogController<PowerConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>)> AxisCableConnectionControllers { get; } =
         new List<(
            IAxis,
            IAxisCableConnectionController,
            IConnectionSelectionDialogController<PowerConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>,
            IConnectionSelectionDialogController<SignalConnectionSelection>
         )>();

      /// <summary>
      /// The notification ids passed with the registration in Initialize.
      /// </summary>
      private readonly HashSet<int> _projectNotifications = new()
      {
         Shared.Project.Infrastructure.Interfaces.Notifications.ProjectNotifications.AxisCreatedOrRemoved,
         Shared.Project.Infrastructure.Interfaces.Notifications.ProjectNotifications.AnyDeviceChanged,
      };

      /// <summary>
      /// Only stores its dependencies; no subscription or controller building happens until
      /// Initialize or CreateAxisCableConnectionControllers is called.
      /// </summary>
      public ProjectCableConnectionController(
         IPowerConnectionSelectionDialogControllerFactory powerConnectionSelectionDialogControllerFactory,
         ISignalConnectionSelectionDialogControllerFactory signalConnectionSelectionDialogControllerFactory,
         Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedMotorInfoFactory selectedMotorInfoFactory,
         Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedConverterInfoFactory
            selectedConverterInfoFactory,
         Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedConverterInfoFactory4DriveSystem
            selectedConverterInfoFactory4DriveSystem,
         Shared.Cable.Infrastructure.Factories.Interfaces.IEncoderEvaluationInterfaceProvider
            encoderEvaluationInterfaceProvider,
         ICableConnectionControllerFactory cableConnectionControllerFactory,
         Shared.Cable.ApplicationServices.SS_GetPossibleConnections.ISS_GetPossibleConnections getPossibleConnections,
         Shared.Common.ApplicationServices.General.SS_GetImageId.ISS_GetImageId getImageId,
         Shared.Common.Infrastructure.Globalization.ISizerGlobalization globalization,
         Shared.Project.Infrastructure.Adapter.Interfaces.IProject project,
         IChangeObserver changeObserver,
         Siemens.Sizer.Logging.Interfaces.ISizerLogger logger)
      {
         // Any checked argument that is null stops construction before a property is set;
         // cableConnectionControllerFactory and logger are not among the checked arguments.
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(
            powerConnectionSelectionDialogControllerFactory, nameof(powerConnectionSelectionDialogControllerFactory));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(
            signalConnectionSelectionDialogControllerFactory,
            nameof(signalConnectionSelectionDialogControllerFactory));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(selectedMotorInfoFactory,
            nameof(selectedMotorInfoFactory));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(selectedConverterInfoFactory,
            nameof(selectedConverterInfoFactory));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(
            selectedConverterInfoFactory4DriveSystem, nameof(selectedConverterInfoFactory4DriveSystem));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(
            encoderEvaluationInterfaceProvider, nameof(encoderEvaluationInterfaceProvider));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(getPossibleConnections,
            nameof(getPossibleConnections));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(getImageId, nameof(getImageId));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(globalization, nameof(globalization));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(project, nameof(project));
         Shared.Common.DomainModel.Commons.GuardClauses.Precondition.IsNotNull(changeObserver, nameof(changeObserver));

         PowerConnectionSelectionDialogControllerFactory = powerConnectionSelectionDialogControllerFactory;
         SignalConnectionSelectionDialogControllerFactory = signalConnectionSelectionDialogControllerFactory;
         SelectedMotorInfoFactory = selectedMotorInfoFactory;
         SelectedConverterInfoFactory = selectedConverterInfoFactory;
         SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
         EncoderEvaluationInterfaceProvider = encoderEvaluationInterfaceProvider;
         CableConnectionControllerFactory = cableConnectionControllerFactory;
         GetPossibleConnections = getPossibleConnections;
         GetPossibleConnections = getPossibleConnections;
         GetImageId = getImageId;
         Globalization = globalization;
         Project = project;
         ChangeObserver = changeObserver;
         Logger = logger;
      }

      /// <summary>
      /// Only the second tuple element is deinitialized; the dialog controllers are left as they
      /// are, and the list keeps its entries, so clearing is up to the caller.
      /// </summary>
      private void DeinitializeAxisCableConnectionControllers()
      {
         foreach (var (axis, axisCableConnectionController, powerConnectionSelectionDialogController,
                     s1_6pulses, s1_12pulses, s4_12pulses, s6_12pulses, s7_12pulses) in
                  AxisCableConnectionControllers)
         {
            axisCableConnectionController.Deinitialize();
         }
      }

      /// <summary>
      /// Runs over whatever is in the list at the time, so it has to follow the refill in
      /// CreateAxisCableConnectionControllers.
      /// </summary>
      private void InitializeAxisCableConnectionControllers()
      {
         foreach (var (
                     axis,
                     axisCableConnectionController,
                     powerConnectionSelectionDialogController,
                     s1_6pulses,
                     s1_12pulses,
                     s4_12pulses,
                     S6_12pulses,
                     S7_12pulses
                     ) in AxisCableConnectionControllers)
         {
            axisCableConnectionController.Initialize();
         }
      }



      /// <summary>
      /// Raised with this instance as sender and EventArgs.Empty, by Initialize and by every
      /// Notify.
      /// </summary>
      public event EventHandler? ProjectCableConnectionChanged;

      /// <summary>
      /// Rebuilds the per-axis set each time it is called. Example: a project with three axes, one
      /// of them filtered in the overview, yields two entries, so two axis controllers and twelve
      /// dialog controllers are created and the two axis controllers are initialized.
      /// </summary>
      public IEnumerable<( IAxis, IAxisCableConnectionController,
         IConnectionSelectionDialogController<PowerConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>, IConnectionSelectionDialogController<SignalConnectionSelection>)>
         CreateAxisCableConnectionControllers()
      {
         // These two factories are new on each call and shared by every axis controller built in
         // that call.
         var cableDeviceControllerFactory = new CableDeviceControllerFactory(GetImageId, Globalization);

         var possibleConnectionsControllerStrategyFactory = new PossibleConnectionsControllerStrategyFactory(
            SelectedMotorInfoFactory,
            SelectedConverterInfoFactory,
            SelectedConverterInfoFactory4DriveSystem,
            EncoderEvaluationInterfaceProvider,
            GetPossibleConnections,
            ChangeObserver,
            Logger);
         // The old axis controllers are deinitialized before Clear drops them from the list, since
         // afterwards they can no longer be reached here.
         DeinitializeAxisCableConnectionControllers();
         AxisCableConnectionControllers.Clear();
         foreach (var axis in Project.GetAxes())
         {
            // Filtered axes get no entry, so they have neither an axis controller nor any dialog
            // controllers.
            if (!axis.GetAxisIsFilteredInOverview())
            {
               var axisCableConnectionController = new AxisCableConnectionController(axis,
                  cableDeviceControllerFactory, CableConnectionControllerFactory,
                  possibleConnectionsControllerStrategyFactory, ChangeObserver, Globalization);
               var powerConnectionSelectionDialogController = PowerConnectionSelectionDialogControllerFactory.Create(axis,
                  axis.GetCable());

               // The five signal dialog controllers differ only in the CableConnectionType passed
               // in.
               var s1_6pulses = SignalConnectionSelectionDialogControllerFactory.Create(axis, axis.GetCable(),
                  CableConnectionType.Signal);
               var s1_12pulses = SignalConnectionSelectionDialogControllerFactory.Create(axis, axis.GetCable(),
                  CableConnectionType.Brake);
               var s4_12pulses = SignalConnectionSelectionDialogControllerFactory.Create(axis, axis.GetCable(),
                  CableConnectionType.Temperature);
               var S6_12pulses = SignalConnectionSelectionDialogControllerFactory.Create(axis, axis.GetCable(),
                  CableConnectionType.DirectMeasurementSystem1);
               var S7_12pulses = SignalConnectionSelectionDialogControllerFactory.Create(axis, axis.GetCable(),
                  CableConnectionType.DirectMeasurementSystem2);

               AxisCableConnectionControllers.Add((axis, axisCableConnectionController,
                  powerConnectionSelectionDialogController, 
                  s1_6pulses, 
                  s1_12pulses, 
                  s4_12pulses, 
                  S6_12pulses, 
                  S7_12pulses));
            }
         }

         // Initialization waits until every entry is in the list.
         InitializeAxisCableConnectionControllers();
         // Returns the live list, not a copy: the next call clears and refills it, so a reference
         // kept by a caller shows the new set, and enumerating it while another build runs makes
         // List throw InvalidOperationException.
         return AxisCableConnectionControllers;
      }

      /// <summary>
      /// Supplies the project group id used to register and unregister, and the axes to build
      /// controllers for.
      /// </summary>
      private Shared.Project.Infrastructure.Adapter.Interfaces.IProject Project { get; }

      /// <summary>
      /// With no subscribers the null-conditional call does nothing.
      /// </summary>
      private void NotifyChange() => ProjectCableConnectionChanged?.Invoke(this, EventArgs.Empty);

      /// <summary>
      /// Registers first and then raises the event once, so listeners get a first signal without
      /// waiting for a project change.
      /// </summary>
      public void Initialize()
      {
         ChangeObserver.Register(this, Project.GetProjectGroupId(), _projectNotifications);
         NotifyChange();
      }

      /// <summary>
      /// Unregisters with the same group id that Initialize used. The axis controllers stay in the
      /// list after being deinitialized.
      /// </summary>
      public void Deinitialize()
      {
         ChangeObserver.UnRegister(this, Project.GetProjectGroupId());
         DeinitializeAxisCableConnectionControllers();
      }

      /// <summary>
      /// The contents of notifications are ignored; any delivered notification only raises the
      /// event, and rebuilding the per-axis controllers is left to whoever calls
      /// CreateAxisCableConnectionControllers.
      /// </summary>
      public void Notify(IReadOnlySet<Shared.Common.Infrastructure.Commons.ChangeListener.OccurredNotifications> notifications)
      {
         NotifyChange();
      }

      /// <summary>
      /// Inside the class, GetType() binds to object.GetType rather than to this explicit
      /// implementation, so it returns the runtime type and does not recurse.
      /// </summary>
      Type Shared.Common.Infrastructure.Commons.ChangeListener.IChangeNotifiable.GetType()
      {
         return GetType();
      }
   }
}
