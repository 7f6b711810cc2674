/*
 * Lists the signal, brake, temperature or direct measuring system cable variants for the selected
 * motor and converter. JobFunction validates the input, GetPossibleConnections asks a
 * SignalConnectionProvider for the connections of the requested type, and
 * BuildVariants4SignalConnections turns each into a SignalConnectionVariantInfo, enriched with the
 * sensor module article read through the database adapter. For direct measuring systems a
 * DRIVE-CLiQ entry without cables can be put first. Invalid input gives an empty list.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.Commons.Progress;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleSignalConnectionVariants
{
    /// <summary>
    /// - Application service to determine possible signal connections
    /// </summary>
    public class SS_GetPossibleSignalConnectionVariants : ServiceBase<GetPossibleSignalConnectionVariantsInput, GetPossibleSignalConnectionVariantsResult>, ISS_GetPossibleSignalConnectionVariants
    {
        private const int MaxRequestTableSize = 50;

        private readonly IDBAdapterForCables _dbAdapterForCables;

        /// <summary>
        /// - constructor of the service
        /// </summary>
        public SS_GetPossibleSignalConnectionVariants(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForCables dbAdapterForCables)                       
            : base(serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
            _dbAdapterForCables = dbAdapterForCables;
        }

        protected override GetPossibleSignalConnectionVariantsResult JobFunction(GetPossibleSignalConnectionVariantsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (!CheckInputParameters(input))
            {
                // No DRIVE-CLiQ entry either: invalid input skips all building.
                return new GetPossibleSignalConnectionVariantsResult(new List<SignalConnectionVariantInfo>());
            }

            var connectionsInfo = GetPossibleConnections(_dbAdapterForCables, input);

            cancelToken.ThrowIfCancellationRequested();

            var result = new GetPossibleSignalConnectionVariantsResult(BuildVariants4SignalConnections(input.ConnectionType, input.DmsEncoderType, input.EncoderEvaluation, connectionsInfo, _dbAdapterForCables));
            cancelToken.ThrowIfCancellationRequested();
            return result;
        }


        /// <summary>
        /// NotNullWhen(true) lets callers use input without a null check after a true result.
        /// </summary>
        internal static bool CheckInputParameters([NotNullWhen(true)] GetPossibleSignalConnectionVariantsInput? input)
        {
            if (input is null)
            {
                return false;
            }

            // A motor is needed for every connection type except a direct measuring system, which
            // only needs the converter.
            if (input.SelectedProductInfo?.SelectionInfoMotor is null && !input.ConnectionType.IsDirectMeasuringSystem())
            {
                return false;
            }

            if (input.SelectedProductInfo?.SelectionInfoConverter is null)
            {
                return false;
            }

            // The inner comparison is true when the motor info is null or reports available, so
            // this rejects only a present motor that reports unavailable, and again not for a
            // direct measuring system.
            if (!(input.SelectedProductInfo.SelectionInfoMotor?.IsMotorAvailable() != false) && !input.ConnectionType.IsDirectMeasuringSystem())
            {
                return false;
            }

            if (!input.SelectedProductInfo.SelectionInfoConverter.IsProductSelected())
            {
                return false;
            }

            // A direct measuring system needs the encoder evaluation, which decides whether the
            // DRIVE-CLiQ entry is offered.
            if (input.EncoderEvaluation is null && input.ConnectionType.IsDirectMeasuringSystem())
            {
                return false;
            }

            return true;
        }

        internal static IEnumerable<SignalConnection> GetPossibleConnections(IDBAdapterForCables dbAdapterForCables, GetPossibleSignalConnectionVariantsInput input)
        {
            IEnumerable<SignalConnection> connections;
            if (input.ConnectionType.IsDirectMeasuringSystem())
            {
                // For a direct measuring system the motor info may be null here, since the check
                // allows it; the ! only silences the compiler, and the DMS encoder type selects
                // the connections.
                ISignalConnectionProvider connectionsProvider = new SignalConnectionProvider(dbAdapterForCables, input.SelectedProductInfo.SelectionInfoMotor!, input.SelectedProductInfo.SelectionInfoConverter);
                connections = connectionsProvider.GetSignalConnectionsDms(input.DmsEncoderType);
            }
            else
            {
                ISignalConnectionProvider connectionsProvider = new SignalConnectionProvider(dbAdapterForCables, input.SelectedProductInfo.SelectionInfoMotor!, input.SelectedProductInfo.SelectionInfoConverter);
                // Signal asks for connections with false as the argument; any type other than
                // Signal, Brake or Temperature gives an empty list.
                connections = input.ConnectionType switch
                {
                    CableConnectionType.Signal => connectionsProvider.GetSignalConnections(false),
                    CableConnectionType.Brake => connectionsProvider.GetBrakeConnections(),
                    CableConnectionType.Temperature => connectionsProvider.GetAllTempConnections(),
                    _ => new List<SignalConnection>(),
                };
            }

            return connections;
        }

        internal static List<SignalConnectionVariantInfo> BuildVariants4SignalConnections(
            CableConnectionType connectionType,
            Shared.Common.DomainModel.Commons.Enums.EncoderType selectedEncoder,
            IEncoderEvaluation? encoderEvaluation,
            IEnumerable<SignalConnection> connections,
            IDBAdapterForCables dbAdapterForCables)
        {
            List<SignalConnectionVariantInfo> result = new List<SignalConnectionVariantInfo>();
            // The DRIVE-CLiQ entry, when allowed, goes before the database connections, which then
            // follow in the order the provider returned them.
            AddDqConnectionIfAllowed(connectionType, selectedEncoder, encoderEvaluation, result);
            foreach (SignalConnection conn in connections)
            {
                BuildAndAddSingleSignalConnection(dbAdapterForCables, conn, result);
            }

            return result;
        }

        private static void AddDqConnectionIfAllowed(CableConnectionType connectionType, Shared.Common.DomainModel.Commons.Enums.EncoderType selectedEncoder, IEncoderEvaluation? encoderEvaluation, List<SignalConnectionVariantInfo> result)
        {
            // A null evaluation counts as not allowed. Example: a direct measuring system with
            // DRIVE-CLiQ allowed and selected encoder None or DriveCLiQ adds the entry; any other
            // selected encoder type suppresses it.
            bool isDqConnectionAllowed = connectionType.IsDirectMeasuringSystem() && (encoderEvaluation?.DriveCliqEncoderAllowed() ?? false);
            if (isDqConnectionAllowed)
            {
                isDqConnectionAllowed &= selectedEncoder is Shared.Common.DomainModel.Commons.Enums.EncoderType.None or Shared.Common.DomainModel.Commons.Enums.EncoderType.DriveCLiQ;
            }

            if (isDqConnectionAllowed)
            {
                // The DRIVE-CLiQ entry has no tail, no extension and no hints, and empty cable,
                // article, sensor module and text fields.
                result.Add(new SignalConnectionVariantInfo(SignalConnectionType.SIG_DQ, new ConnectionVariantInfo(false, false, new List<string>(), new ConnectionCableRefs(string.Empty, string.Empty, new List<string>())), string.Empty, new List<string>(), false, string.Empty, string.Empty));
            }
        }

        private static void BuildAndAddSingleSignalConnection(IDBAdapterForCables dbAdapterForCables, SignalConnection conn, List<SignalConnectionVariantInfo> result)
        {
            bool hasTail = conn.CableTailLength.HasValue;
            HashSet<string> motorAddArticles = conn.BasicCableAddArticles;
            // The list holds the connection's hint when it is not empty and otherwise stays empty.
            List<string> hints = new List<string>();
            if (!string.IsNullOrEmpty(conn.Hint4BasicCable))
            {
                hints.Add(conn.Hint4BasicCable);
            }

            // The connection type is mapped to an additional article type whose article the
            // database returns as the sensor module; if none comes back, the order number and text
            // passed on are null.
            CableAddArticleType cableAddArticleType = SensorModuleTypeFromConnectionType.ToSensorModuleType(conn.ConnectionType);
            var sensorModule = dbAdapterForCables.GetCableAdditionalArticleOfType(cableAddArticleType);
            // Extension is allowed exactly when the connection names an extension cable, rather
            // than being read from a flag.
            bool extensionAllowed = !string.IsNullOrEmpty(conn.ExtensionCable);
            result.Add(new SignalConnectionVariantInfo(
                conn.ConnectionType,
                new ConnectionVariantInfo(hasTail, extensionAllowed, hints, new ConnectionCableRefs(conn.BasicCable, conn.AdapterCable, motorAddArticles)),
                conn.ExtensionCable,
                conn.ExtensionCableAddArticles,
                conn.AdapterCableOnly,
                sensorModule?.OrderNumber,
                sensorModule?.ArticleText
            ));
        }
    }
}
