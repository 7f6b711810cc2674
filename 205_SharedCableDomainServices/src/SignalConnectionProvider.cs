/*
 * Gathers signal connections and DMS encoder data from the cable database for the selected motor
 * and each selected converter product. OrderNumberOperations splits the motor and product
 * identifiers into an order number and a short-options string, and the database is queried per
 * selected product. The general, brake and temperature getters share one list, which is loaded on
 * the first call to any of them and never reloaded, so those getters do not see later changes to
 * the selections. The single-connection lookups and the DMS methods query the database on every
 * call instead.
 */
namespace Shared.Cable.DomainServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Shared.Cable.DomainModel;
    using Shared.Cable.DomainModel.Connections;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.Enums;

    using Shared.Cable.DomainServices.Interfaces;
    using Shared.Cable.DomainServices.Interfaces.Database;

    public class SignalConnectionProvider : ISignalConnectionProvider
    {
        /// <summary>
        /// May be null; the connection lookups then return an empty list or null, while the DMS
        /// methods do not use it.
        /// </summary>
        public ISelectedMotorInfo SelectedMotorInfo { get; }
        public ISelectedConverterInfo SelectedConverterInfo { get; }
        private IDBAdapterForCables DbAdapterForCables { get; }

        /// <summary>
        /// Lazily filled cache of all connections; null means not yet queried, and an empty list
        /// means queried with nothing found.
        /// </summary>
        private List<SignalConnection> _allConnections;

        public SignalConnectionProvider(IDBAdapterForCables dbAdapterForCables,
                                        ISelectedMotorInfo selectedMotorInfo,
                                        ISelectedConverterInfo selectedConverterInfo)
        {
            DbAdapterForCables = dbAdapterForCables ?? throw new ArgumentNullException(nameof(dbAdapterForCables));
            SelectedMotorInfo = selectedMotorInfo;
            SelectedConverterInfo = selectedConverterInfo ?? throw new ArgumentNullException(nameof(selectedConverterInfo));
        }

        private List<SignalConnection> QueryAllSignalConnections()
        {
            List<SignalConnection> allConnections = new();
            // With no motor info there is nothing to query, so an empty list is returned and then
            // cached by the calling getter.
            if (SelectedMotorInfo == null)
            {
                return allConnections;
            }

            var motorInfo = new OrderNumberOperations(this.SelectedMotorInfo.GetMotorIdentifier4SignalConn());
            // Results from all products are concatenated in product order without removing
            // duplicates, and a null database result for a product is skipped. For example, two
            // products yielding three and zero connections give a list of three.
            foreach (var item in SelectedConverterInfo.GetSelectedProducts())
            {
                var productInfo = new OrderNumberOperations(item);
                var foundConnections = DbAdapterForCables.GetSignalConnections(motorInfo.GetOrderNumber(),
                    motorInfo.GetShortOptionsAsString(), productInfo.GetOrderNumber(), productInfo.GetShortOptionsAsString());
                if (foundConnections != null)
                {
                    allConnections.AddRange(foundConnections);
                }
            }

            return allConnections;
        }

        public IEnumerable<SignalConnection> GetSignalConnections(bool considerBrakeAndTempConnections)
        {
            // Loads the shared cache on first use; the same null check appears in each
            // cache-backed getter.
            if (this._allConnections == null)
            {
                this._allConnections = this.QueryAllSignalConnections();
            }

            if (considerBrakeAndTempConnections)
            {
                // Returns the cached list itself rather than a filtered copy.
                return _allConnections;
            }

            // With false, brake and temperature connections are removed, leaving only the
            // remaining signal types.
            return _allConnections
                .Where(x => x.ConnectionType != SignalConnectionType.SIG_BRAKE && !x.ConnectionType.IsTemperatureConnection());
        }

        public IEnumerable<SignalConnection> GetBrakeConnections()
        {
            if (this._allConnections == null)
            {
                this._allConnections = this.QueryAllSignalConnections();
            }

            return _allConnections.Where(x => x.ConnectionType == SignalConnectionType.SIG_BRAKE);
        }

        public IEnumerable<SignalConnection> GetAllTempConnections()
        {
            if (this._allConnections == null)
            {
                this._allConnections = this.QueryAllSignalConnections();
            }

            return _allConnections.Where(x => x.ConnectionType.IsTemperatureConnection());
        }

        /// <summary>
        /// Matches one exact type, unlike GetAllTempConnections, which takes every type that
        /// IsTemperatureConnection accepts.
        /// </summary>
        public IEnumerable<SignalConnection> GetTempConnectionsOfType(SignalConnectionType type)
        {
            if (this._allConnections == null)
            {
                this._allConnections = this.QueryAllSignalConnections();
            }

            return this._allConnections.Where(x => x.ConnectionType == type);
        }

        /// <summary>
        /// Bypasses the cache and asks the database, product by product, for a connection tied to
        /// the given base cable. The first non-null hit in product order wins, and null means no
        /// product had one or no motor info is set.
        /// </summary>
        public SignalConnection GetSignalConnectionForCable(string baseCableOrderNumber)
        {
            if (SelectedMotorInfo == null)
            {
                return null;
            }

            var motorInfo = new OrderNumberOperations(this.SelectedMotorInfo.GetMotorIdentifier4SignalConn());
            foreach (var item in SelectedConverterInfo.GetSelectedProducts())
            {
                var productInfo = new OrderNumberOperations(item);
                var foundConnection =
                    DbAdapterForCables.GetSignalConnectionFromCableOrderNumber(motorInfo.GetOrderNumber(),
                        motorInfo.GetShortOptionsAsString(), productInfo.GetOrderNumber(), productInfo.GetShortOptionsAsString(), baseCableOrderNumber);
                if (foundConnection != null)
                {
                    return foundConnection;
                }
            }

            return null;
        }

        /// <summary>
        /// Same first-hit search as GetSignalConnectionForCable, keyed by connection type instead
        /// of cable order number.
        /// </summary>
        public SignalConnection GetSignalConnectionOfType(SignalConnectionType connectionType)
        {
            if (SelectedMotorInfo == null)
            {
                return null;
            }

            var motorInfo = new OrderNumberOperations(this.SelectedMotorInfo.GetMotorIdentifier4SignalConn());
            foreach (var item in SelectedConverterInfo.GetSelectedProducts())
            {
                var productInfo = new OrderNumberOperations(item);
                var foundConnection =
                    DbAdapterForCables.GetSignalConnectionOfType(motorInfo.GetOrderNumber(),
                        motorInfo.GetShortOptionsAsString(), productInfo.GetOrderNumber(), productInfo.GetShortOptionsAsString(), connectionType);
                if (foundConnection != null)
                {
                    return foundConnection;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses only the converter products, not the motor; encoder types from all products are
        /// concatenated, so a type returned for two products appears twice.
        /// </summary>
        public IEnumerable<EncoderType> GetDmsEncoderTypes()
        {
            var ls = new List<EncoderType>();
            foreach (var item in SelectedConverterInfo.GetSelectedProducts())
            {
                var productInfo = new OrderNumberOperations(item);
                var foundTypes = DbAdapterForCables.GetDmsEncoderTypes(productInfo.GetOrderNumber(),
                    productInfo.GetShortOptionsAsString());
                if (foundTypes != null)
                {
                    ls.AddRange(foundTypes);
                }
            }

            return ls;
        }

        /// <summary>
        /// Collects the connections for the given encoder type across all products, skipping null
        /// database results.
        /// </summary>
        public IEnumerable<SignalConnection> GetSignalConnectionsDms(EncoderType encoderType)
        {
            var ls = new List<SignalConnection>();
            foreach (var item in SelectedConverterInfo.GetSelectedProducts())
            {
                var productInfo = new OrderNumberOperations(item);
                var foundConnections = DbAdapterForCables.GetSignalConnectionsForDms(encoderType,
                    productInfo.GetOrderNumber(), productInfo.GetShortOptionsAsString());

                if (foundConnections != null)
                {
                    ls.AddRange(foundConnections);
                }
            }

            return ls;
        }

        /// <summary>
        /// Returns the first product's non-null match for the encoder type and base cable, or null
        /// if no product has one.
        /// </summary>
        public SignalConnection GetSignalConnectionDmsForCable(EncoderType encoderType, string baseCableOrderNumber)
        {
            foreach (var item in SelectedConverterInfo.GetSelectedProducts())
            {
                var productInfo = new OrderNumberOperations(item);
                var foundConnection = DbAdapterForCables.GetSignalConnectionForDmsFromCableOrderNumber(encoderType, productInfo.GetOrderNumber(), productInfo.GetShortOptionsAsString(), baseCableOrderNumber);
                if (foundConnection != null)
                {
                    return foundConnection;
                }
            }

            return null;
        }

        /// <summary>
        /// Same first-hit search keyed by encoder type and connection type.
        /// </summary>
        public SignalConnection GetSignalConnectionDmsOfType(EncoderType encoderType, SignalConnectionType connectionType)
        {
            foreach (var item in SelectedConverterInfo.GetSelectedProducts())
            {
                var productInfo = new OrderNumberOperations(item);
                var foundConnection = DbAdapterForCables.GetSignalConnectionOfTypeForDms(encoderType, productInfo.GetOrderNumber(), productInfo.GetShortOptionsAsString(), connectionType);
                if (foundConnection != null)
                {
                    return foundConnection;
                }
            }

            return null;
        }
    }
}
