/*
 * Decides whether a signal connection and its chosen cables fit the selected motor and converter
 * products, returning ValidationResult.Ok or ValidationResult.Error from each check. Every check
 * reads connections through one SignalConnectionProvider built in the constructor. That provider
 * loads its connection list from the database on first use and keeps it for the life of this
 * object, so every check sees the connections as they were when the first one loaded them. The
 * connection type fixed at construction narrows most checks. The ConnectionLengthInfos supply the
 * segmentation and the cable order numbers that the cable checks compare against.
 */
namespace Shared.Cable.DomainServices
{
    using System.Linq;

    using Shared.Cable.DomainModel;
    using Shared.Cable.DomainModel.Connections;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Cable.DomainServices.Interfaces;
    using Shared.Cable.DomainServices.Interfaces.Database;

    public class SignalCableProductValidation : ISignalCableProductValidation
    {
        /// <summary>
        /// Built from the same injected adapter and selection info, so its cached connection list
        /// reflects the selections as they stood at its first query.
        /// </summary>
        private readonly SignalConnectionProvider _connProvider;

        private IDBAdapterForCables DbAdapterForCables { get; }
        private ISelectedMotorInfo SelectedMotorInfo { get; }
        private ISelectedConverterInfo SelectedConverterInfo { get; }
        /// <summary>
        /// May be null; the cable and availability checks then return Error, while the two
        /// connection checks and the order-number overload never read it.
        /// </summary>
        private ConnectionLengthInfos ConnectionInfos { get; }
        /// <summary>
        /// The type every type-filtered check compares against; ValidateConnectionValidity uses it
        /// only to choose between brake, specific temperature and general lookups.
        /// </summary>
        private SignalConnectionType ConnectionType { get; }

        public SignalCableProductValidation(IDBAdapterForCables dbAdapterForCables,
                                            ISelectedMotorInfo selectedMotorInfo,
                                            ISelectedConverterInfo selectedConverterInfo,
                                            ConnectionLengthInfos connectionInfos,
                                            SignalConnectionType connectionType)
        {
            DbAdapterForCables = dbAdapterForCables;
            SelectedMotorInfo = selectedMotorInfo;
            SelectedConverterInfo = selectedConverterInfo;
            ConnectionInfos = connectionInfos;
            ConnectionType = connectionType;
            _connProvider = new SignalConnectionProvider(DbAdapterForCables, SelectedMotorInfo, SelectedConverterInfo);
        }

        /**
         * Validation of the signal connection interface.
         * The interface is not valid if there is no suitable connection for ALL selected products
         */
        public ValidationResult ValidateSignalConnectionInterface()
        {
            // Brake and temperature connections are included here so that a brake or temperature
            // ConnectionType can also match; the result is Ok as soon as one connection of
            // ConnectionType exists among those found for any selected product.
            var signalConnections = _connProvider.GetSignalConnections(true);
            return signalConnections.Where(x => x.ConnectionType == ConnectionType).Any()
                       ? ValidationResult.Ok
                       : ValidationResult.Error;
        }

        public ValidationResult ValidateConnectionValidity()
        {
            // A motor and a converter product selection are both required; otherwise no connection
            // query is made.
            if (SelectedMotorInfo.IsMotorSelected() == false)
            {
                return ValidationResult.Error;
            }

            if (SelectedConverterInfo.IsProductSelected() == false)
            {
                return ValidationResult.Error;
            }

            System.Collections.Generic.IEnumerable<SignalConnection> signalConnections;
            // For brake, any brake connection counts; for the four listed temperature types, only
            // connections of exactly that type count; for every other type, any connection that is
            // neither brake nor temperature counts, without comparing against ConnectionType.
            switch (ConnectionType)
            {
                case SignalConnectionType.SIG_BRAKE:
                    signalConnections = _connProvider.GetBrakeConnections();
                    break;
                case SignalConnectionType.SIG_TEMPERATURE:
                case SignalConnectionType.SIG_TEMPERATURE_TM120:
                case SignalConnectionType.SIG_TEMPERATURE_SME120:
                case SignalConnectionType.SIG_TEMPERATURE_SME125:
                    {
                        signalConnections = _connProvider.GetTempConnectionsOfType(ConnectionType);
                        break;
                    }
                default:
                    signalConnections = _connProvider.GetSignalConnections(false);
                    break;
            }

            var anyConnection = signalConnections.Any();
            return anyConnection ? ValidationResult.Ok : ValidationResult.Error;
        }

        /**
         * Validation of the generated cable combinations
         */
        public ValidationResult ValidateCableSuitability()
        {
            // Without length infos there are no selected cables to compare, so the check fails
            // immediately.
            if (ConnectionInfos == null)
            {
                return ValidationResult.Error;
            }

            // query the convenient connections and check whether a connection has matching cable combination
            var signalConnections = _connProvider.GetSignalConnections(true);
            // The filters are deferred LINQ and run only at FirstOrDefault, so each added Where
            // narrows the same query.
            signalConnections = signalConnections.Where(x => x.ConnectionType == ConnectionType);

            // A basic or adapter filter applies only when the segmentation includes that cable.
            // For example, with a basic cable but no adapter, every connection whose BasicCable
            // accepts the selected basic order number is kept, whatever its adapter.
            if (ConnectionInfos.SegmentationType.HasBasicCable())
            {
                signalConnections =
                    signalConnections.Where(x => x.BasicCable.IsMergeable(ConnectionInfos.BasicCable.CableOrderNumber));
            }

            if (ConnectionInfos.SegmentationType.HasAdapterCable())
            {
                signalConnections =
                    signalConnections.Where(x => x.AdapterCable.IsMergeable(ConnectionInfos.AdapterCable.CableOrderNumber));
            }

            // Only the first surviving connection is checked below; if it fails a later rule,
            // further candidates are not tried.
            var connection = signalConnections.FirstOrDefault();

            if (connection == null)
            {
                return ValidationResult.Error;
            }

            if (string.IsNullOrEmpty(connection.AdapterCable) && ConnectionInfos.SegmentationType.HasAdapterCable())
            {
                // matching connection was found which has no adapter cable information, but one is required => invalid
                return ValidationResult.Error;
            }

            if (string.IsNullOrEmpty(connection.AdapterCable) == false && !ConnectionInfos.SegmentationType.HasAdapterCable())
            {
                // matching connection was found which has adapter cable information, but it is not required => invalid
                return ValidationResult.Error;
            }

            if (string.IsNullOrEmpty(connection.ExtensionCable) && ConnectionInfos.FirstExtension.IsConnectionSelected)
            {
                // matching connection was found which has no extension cable information, but one is selected => invalid
                return ValidationResult.Error;
            }

            // A CableTailOnly connection is rejected whenever a basic cable connection is selected
            // in the length infos.
            if (connection.CableTailOnly && ConnectionInfos.BasicCable.IsConnectionSelected)
            {
                return ValidationResult.Error;
            }

            return this.ValidateExtensionCables(connection);
        }

        /// <summary>
        /// Each selected extension, first to third, must be accepted by IsMergeable against the
        /// connection's single ExtensionCable value. Unselected extensions are skipped, so with
        /// none selected the result is Ok.
        /// </summary>
        private ValidationResult ValidateExtensionCables(SignalConnection connection)
        {
            if (ConnectionInfos == null)
            {
                return ValidationResult.Error;
            }

            if (ConnectionInfos.FirstExtension.IsConnectionSelected)
            {
                if (connection.ExtensionCable.IsMergeable(ConnectionInfos.FirstExtension.CableOrderNumber) == false)
                {
                    return ValidationResult.Error;
                }
            }

            if (ConnectionInfos.SecondExtension.IsConnectionSelected)
            {
                if (connection.ExtensionCable.IsMergeable(ConnectionInfos.SecondExtension.CableOrderNumber) == false)
                {
                    return ValidationResult.Error;
                }
            }

            if (ConnectionInfos.ThirdExtension.IsConnectionSelected)
            {
                if (connection.ExtensionCable.IsMergeable(ConnectionInfos.ThirdExtension.CableOrderNumber) == false)
                {
                    return ValidationResult.Error;
                }
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Takes order numbers directly instead of ConnectionInfos. A null or empty basic or
        /// adapter number skips that filter, and the adapter presence, extension presence and
        /// CableTailOnly rules of the parameterless overload are not applied.
        /// </summary>
        public ValidationResult ValidateCableSuitability(string basicCableOrderNumber, string adapterCableOrderNumber, System.Collections.Generic.IEnumerable<string> extensionCableOrderNumbers)
        {
            var signalConnections = _connProvider.GetSignalConnections(true);
            signalConnections = signalConnections.Where(x => x.ConnectionType == ConnectionType);

            if (string.IsNullOrEmpty(basicCableOrderNumber) == false)
            {
                signalConnections = signalConnections.Where(x => x.BasicCable.IsMergeable(basicCableOrderNumber));
            }

            if (string.IsNullOrEmpty(adapterCableOrderNumber) == false)
            {
                signalConnections = signalConnections.Where(x => x.AdapterCable.IsMergeable(adapterCableOrderNumber));
            }

            var connection = signalConnections.FirstOrDefault();

            if (connection == null)
            {
                return ValidationResult.Error;
            }

            // extensionCableOrderNumbers must not be null, since foreach over null throws. An
            // empty sequence leaves the result Ok once a connection was found. With two numbers
            // where only the second is rejected, Error is returned on the second pass.
            foreach (var currentExtension in extensionCableOrderNumbers)
            {
                if (connection.ExtensionCable.IsMergeable(currentExtension) == false)
                {
                    return ValidationResult.Error;
                }
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Checks that every cable the segmentation requires has a database record for its order
        /// number; for extensions only the first extension's number is looked up.
        /// </summary>
        public ValidationResult ValidateProductAvailability()
        {
            if (ConnectionInfos == null)
            {
                return ValidationResult.Error;
            }
            if (ConnectionInfos.SegmentationType.HasBasicCable() &&
                this.DbAdapterForCables.GetBaseSignalCableFromOrderNumber(this.ConnectionInfos.BasicCable.CableOrderNumber) == null)
            {
                return ValidationResult.Error;
            }
            if (ConnectionInfos.SegmentationType.HasAdapterCable() &&
                this.DbAdapterForCables.GetBaseSignalCableFromOrderNumber(this.ConnectionInfos.AdapterCable.CableOrderNumber) == null)
            {
                return ValidationResult.Error;
            }
            if (ConnectionInfos.SegmentationType.HasExtension() &&
                this.DbAdapterForCables.GetBaseSignalCableFromOrderNumber(this.ConnectionInfos.FirstExtension.CableOrderNumber) == null)
            {
                return ValidationResult.Error;
            }
            return ValidationResult.Ok;
        }
    }
}
