/*
 * Checks a DMS signal cable selection against the signal connections known for the selected
 * converter, giving Ok, Warning or Error. The constructor stores the database adapter, converter
 * info, encoder type, connection length infos and connection type, and builds one
 * SignalConnectionProvider from them. The interface and suitability checks ask that provider for
 * DMS connections filtered by the stored encoder type. They then compare the result with the
 * stored connection type or with cable order numbers through IsMergeable. The availability check
 * instead looks the basic cable up directly through the database adapter.
 */
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Cable.DomainServices
{
    /// <inheritdoc cref="ISignalCableProductValidation"/>
    public class SignalCableForDmsProductValidation : ISignalCableProductValidation
    {
        /// <summary>
        /// Created once in the constructor and shared by every validation method below.
        /// </summary>
        private readonly SignalConnectionProvider _connProvider;

        private IDBAdapterForCables DbAdapterForCables { get; }

        private ISelectedConverterInfo SelectedConverterInfo { get; }

        private EncoderType EncoderType { get; }

        private ConnectionLengthInfos ConnectionInfos { get; }

        private SignalConnectionType ConnectionType { get; }

        /// <inheritdoc cref="ISignalCableProductValidation" />
        public SignalCableForDmsProductValidation(IDBAdapterForCables dbAdapterForCables, 
                                                  ISelectedConverterInfo selectedConverterInfo, 
                                                  EncoderType encoderType, 
                                                  ConnectionLengthInfos connectionInfos,
                                                  SignalConnectionType connectionType)
        {
            DbAdapterForCables = dbAdapterForCables;
            SelectedConverterInfo = selectedConverterInfo;
            EncoderType = encoderType;
            ConnectionInfos = connectionInfos;
            ConnectionType = connectionType;
            // The provider gets the same adapter and converter info as this class; its second
            // argument is passed as null.
            _connProvider = new SignalConnectionProvider(DbAdapterForCables, null, SelectedConverterInfo);
        }

        /// <inheritdoc cref="ISignalCableProductValidation.ValidateSignalConnectionInterface" />
        public ValidationResult ValidateSignalConnectionInterface()
        {
            // The checks run in a fixed order. UNKNOWN gives Warning and internal terminals give
            // Ok, both without any query. Any other type must appear among the DMS connections for
            // EncoderType.
            if (ConnectionType == SignalConnectionType.UNKNOWN) { return ValidationResult.Warning; }
            if (ConnectionType == SignalConnectionType.SIG_INT_TERMINALS) { return ValidationResult.Ok; }
            if (!_connProvider.GetSignalConnectionsDms(EncoderType).Where(x => x.ConnectionType == ConnectionType).Any()) { return ValidationResult.Error; }
            return ValidationResult.Ok;
        }

        /// <inheritdoc cref="ISignalCableProductValidation.ValidateConnectionValidity" />
        public ValidationResult ValidateConnectionValidity()
        {
            // A missing converter selection is an Error even for internal terminals, because this
            // check comes before the terminals shortcut.
            if (!SelectedConverterInfo.IsProductSelected()) { return ValidationResult.Error; }
            if (ConnectionType == SignalConnectionType.SIG_INT_TERMINALS) { return ValidationResult.Ok; }

            // No encoder type (None) is passed here, so any DMS connection for the converter is
            // enough.
            if (!_connProvider.GetSignalConnectionsDms(EncoderType.None).Any()) { return ValidationResult.Error; }
            return ValidationResult.Ok;
        }

        /// <inheritdoc cref="ISignalCableProductValidation.ValidateCableSuitability()" />
        public ValidationResult ValidateCableSuitability()
        {
            // When ConnectionInfos is null or the basic cable has no order number, there is
            // nothing to compare, so the result is Warning rather than Error.
            if (string.IsNullOrEmpty(ConnectionInfos?.BasicCable.CableOrderNumber))
            {
                return ValidationResult.Warning;
            }

            // The first DMS connection whose basic cable is mergeable with the selected order
            // number is the reference for all extension checks. Later connections that would also
            // match are not tried.
            var matchingSignalConnection = _connProvider.GetSignalConnectionsDms(EncoderType).FirstOrDefault(x => x.BasicCable.IsMergeable(ConnectionInfos.BasicCable.CableOrderNumber));
            if (matchingSignalConnection == null)
            {
                return ValidationResult.Error;
            }

            // An extension is selected but the reference connection has no extension cable, so the
            // selection cannot be valid.
            if (string.IsNullOrEmpty(matchingSignalConnection.ExtensionCable) && ConnectionInfos.FirstExtension.IsConnectionSelected)
            {
                return ValidationResult.Error;
            }

            // Each selected extension must be mergeable with the reference's single
            // ExtensionCable. Extensions that are not selected are skipped, and SegmentationType
            // is not consulted.
            if (ConnectionInfos.FirstExtension.IsConnectionSelected 
                && !matchingSignalConnection.ExtensionCable.IsMergeable(ConnectionInfos.FirstExtension.CableOrderNumber))
            {
                return ValidationResult.Error;
            }

            if (ConnectionInfos.SecondExtension.IsConnectionSelected 
                && !matchingSignalConnection.ExtensionCable.IsMergeable(ConnectionInfos.SecondExtension.CableOrderNumber))
            {
                return ValidationResult.Error;
            }

            if (ConnectionInfos.ThirdExtension.IsConnectionSelected
                && !matchingSignalConnection.ExtensionCable.IsMergeable(ConnectionInfos.ThirdExtension.CableOrderNumber))
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        /// <summary>The same method as the default ISignalCableProductValidation.ValidateCableSuitability()
        /// but method overload <paramref name="basicCableOrderNumber"/>, <paramref name="adapterCableOrderNumber"/>,
        /// <paramref name="extensionCableOrderNumbers"/> specified </summary>
        public ValidationResult ValidateCableSuitability(string basicCableOrderNumber, 
                                                         string adapterCableOrderNumber, 
                                                         IEnumerable<string> extensionCableOrderNumbers)
        {
            // This overload works on raw order numbers instead of ConnectionInfos. An empty basic
            // order number gives Warning, as in the parameterless version.
            if (string.IsNullOrEmpty(basicCableOrderNumber))
            {
                return ValidationResult.Warning;
            }

            var matchingSignalConnection = _connProvider.GetSignalConnectionsDms(EncoderType).FirstOrDefault(x => x.BasicCable.IsMergeable(basicCableOrderNumber));
            if (matchingSignalConnection == null)
            {
                return ValidationResult.Error;
            }

            // Every given extension order number must be mergeable with the reference's
            // ExtensionCable. An empty sequence passes, so the result then depends only on the
            // basic cable match.
            foreach (string extensionCable in extensionCableOrderNumbers)
            {
                if (!matchingSignalConnection.ExtensionCable.IsMergeable(extensionCable))
                {
                    return ValidationResult.Error;
                }
            }

            return ValidationResult.Ok;
        }

        /// <inheritdoc cref="ISignalCableProductValidation.ValidateProductAvailability()" />
        public ValidationResult ValidateProductAvailability()
        {
            // Only the basic cable's existence in the database decides availability. Extensions
            // are not looked up here.
            if (string.IsNullOrEmpty(ConnectionInfos?.BasicCable.CableOrderNumber))
            {
                return ValidationResult.Warning;
            }

            if (DbAdapterForCables.GetBaseSignalCableFromOrderNumber(ConnectionInfos.BasicCable.CableOrderNumber) == null)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }
    }
}
