/*
 * Holds the services a project cable connection controller needs and builds one for a given
 * project. The constructor checks most dependencies for null and turns the optional logging
 * service into a logger named "Controller". Create hands the same dependency instances to every
 * controller it makes, so only the project differs between them, and returns the controller
 * without initializing it.
 */
using GuardClauses = Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Common.Infrastructure.Commons.Observer;

namespace Desktop.Cable.UI.Backend
{
   /// <summary>
   /// Lets the project be chosen per call while the remaining dependencies are fixed once at
   /// construction.
   /// </summary>
   public class ProjectCableConnectionControllerFactory : IProjectCableConnectionControllerFactory
   {
      private IPowerConnectionSelectionDialogControllerFactory
         PowerConnectionSelectionDialogControllerFactory { get; }

      private ISignalConnectionSelectionDialogControllerFactory SignalConnectionSelectionDialogControllerFactory { get; }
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

      /// <summary>
      /// Stays null when the constructor receives no logging service.
      /// </summary>
      private Siemens.Sizer.Logging.Interfaces.ISizerLogger? Logger { get; }

      /// <summary>
      /// Unlike the controller, this takes the logging service rather than a logger and allows it
      /// to be null; cableConnectionControllerFactory and logging are not checked.
      /// </summary>
      public ProjectCableConnectionControllerFactory(
         IPowerConnectionSelectionDialogControllerFactory powerConnectionSelectionDialogControllerFactory,
         ISignalConnectionSelectionDialogControllerFactory signalConnectionSelectionDialogControllerFactory,
         Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedMotorInfoFactory selectedMotorInfoFactory,
         Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedConverterInfoFactory selectedConverterInfoFactory,
         Shared.Cable.Infrastructure.Factories.Interfaces.ISelectedConverterInfoFactory4DriveSystem
            selectedConverterInfoFactory4DriveSystem,
         Shared.Cable.Infrastructure.Factories.Interfaces.IEncoderEvaluationInterfaceProvider
            encoderEvaluationInterfaceProvider,
         ICableConnectionControllerFactory cableConnectionControllerFactory,
         Shared.Cable.ApplicationServices.SS_GetPossibleConnections.ISS_GetPossibleConnections getPossibleConnections,
         Shared.Common.ApplicationServices.General.SS_GetImageId.ISS_GetImageId getImageId,
         Shared.Common.Infrastructure.Globalization.ISizerGlobalization globalization, IChangeObserver changeObserver,
         Siemens.Sizer.Logging.Interfaces.ISizerLogging? logging)
      {
         // Fails on the first null among the checked arguments, before any property is assigned.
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
         ChangeObserver = changeObserver;
         // The null-conditional call gives a null Logger when logging is null, and otherwise asks
         // the service for the logger named "Controller".
         Logger = logging?.GetLogger("Controller");
      }

      /// <summary>
      /// Each call returns a new controller; the factory keeps no reference to it, so creating
      /// another for the same project gives an independent instance.
      /// </summary>
      public IProjectCableConnectionController Create(Shared.Project.Infrastructure.Adapter.Interfaces.IProject project)
      {
         // The null-forgiving operator on Logger only silences the compiler warning; a null Logger
         // is still passed, and the controller constructor does not check its logger argument.
         var powerConnectionSelectionDialogController = new ProjectCableConnectionController(
            PowerConnectionSelectionDialogControllerFactory,
            SignalConnectionSelectionDialogControllerFactory,
            SelectedMotorInfoFactory,
            SelectedConverterInfoFactory,
            SelectedConverterInfoFactory4DriveSystem,
            EncoderEvaluationInterfaceProvider,
            CableConnectionControllerFactory,
            GetPossibleConnections,
            GetImageId,
            Globalization,
            project,
            ChangeObserver,
            Logger!);

         // The returned controller is neither registered with the change observer nor populated
         // with axis controllers; Initialize and CreateAxisCableConnectionControllers have to be
         // called on it for that.
         return powerConnectionSelectionDialogController;
      }
   }
}
