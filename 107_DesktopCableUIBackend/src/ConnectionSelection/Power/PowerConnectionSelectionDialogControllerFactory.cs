/*
 * Holds the shared dependencies of power connection dialogs and builds a new dialog controller
 * from them for a given axis and cable. Every controller made by one factory instance gets the
 * same settings provider, selection, details and articles factories, globalization service and
 * default-info factory. So the dialogs share the provider's state, and each dialog seeds that
 * state from its own cable when it is constructed and initialized. The converter data factory,
 * motor data factory and database adapter are kept as properties but are not passed to the dialog
 * controller.
 */
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
   public class PowerConnectionSelectionDialogControllerFactory : IPowerConnectionSelectionDialogControllerFactory
   {
      private IPowerConnectionSelectionControllerFactory ConnectionSelectionControllerFactory { get; }

      private IPowerConnectionDetailsControllerFactory ConnectionDetailsControllerFactory { get; }
      public IConnectionArticlesControllerFactory ConnectionArticlesControllerFactory { get; }

      private IConverterDataForPowerCablesFactory ConverterDataFactory { get; }

      private IMotorDataForPowerCablesFactory MotorDataFactory { get; }

      public IPowerConnectionSettingsProvider PowerConnectionSettingsProvider { get; }
      public IDBAdapterForCables DbAdapterForCables { get; }
      public ISizerGlobalization Globalization { get; }
      public IPowerCableDefaultInfoProviderFactory PowerCableDefaultInfoProviderFactory { get; }

      public PowerConnectionSelectionDialogControllerFactory(
         IPowerConnectionSelectionControllerFactory connectionSelectionControllerFactory,
         IPowerConnectionDetailsControllerFactory connectionDetailsControllerFactory,
         IConnectionArticlesControllerFactory connectionArticlesControllerFactory,
         IConverterDataForPowerCablesFactory converterDataFactory,
         IMotorDataForPowerCablesFactory motorDataFactory,
         IPowerConnectionSettingsProvider powerConnectionSettingsProvider,
         IDBAdapterForCables dbAdapterForCables,
         ISizerGlobalization globalization,
         IPowerCableDefaultInfoProviderFactory powerCableDefaultInfoProviderFactory)
      {
         // Guards six of the nine dependencies; the articles factory, database adapter and
         // default-info factory are stored without a null check.
         Precondition.IsNotNull(connectionSelectionControllerFactory, nameof(connectionSelectionControllerFactory));
         Precondition.IsNotNull(connectionDetailsControllerFactory, nameof(connectionDetailsControllerFactory));
         Precondition.IsNotNull(converterDataFactory, nameof(converterDataFactory));
         Precondition.IsNotNull(motorDataFactory, nameof(motorDataFactory));
         Precondition.IsNotNull(powerConnectionSettingsProvider, nameof(powerConnectionSettingsProvider));
         Precondition.IsNotNull(globalization, nameof(globalization));

         ConnectionSelectionControllerFactory = connectionSelectionControllerFactory;
         ConnectionDetailsControllerFactory = connectionDetailsControllerFactory;
         ConnectionArticlesControllerFactory = connectionArticlesControllerFactory;
         ConverterDataFactory = converterDataFactory;
         MotorDataFactory = motorDataFactory;
         PowerConnectionSettingsProvider = powerConnectionSettingsProvider;
         DbAdapterForCables = dbAdapterForCables;
         Globalization = globalization;
         PowerCableDefaultInfoProviderFactory = powerCableDefaultInfoProviderFactory;
      }

      /// <summary>
      /// Returns a new controller on each call; construction already seeds the shared provider from
      /// this cable and creates the three sub-controllers.
      /// </summary>
      public IConnectionSelectionDialogController<PowerConnectionSelection> Create(IAxis axis, ICable cable)
      {
         return new PowerConnectionSelectionDialogController(ConnectionSelectionControllerFactory,
            ConnectionDetailsControllerFactory,
            ConnectionArticlesControllerFactory,
            axis,
            cable,
            PowerConnectionSettingsProvider,
            Globalization, PowerCableDefaultInfoProviderFactory);
      }
   }
}
