/*
 * A record bundling what is needed to reassign a control unit: its id and name, the selected
 * internal id, the configuration engine service input and utilization data. The copy constructor
 * clones the service input and utilization data. The record's with-expression runs through that
 * constructor, so Clone yields copies of those two members. Equality compares all five values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.CE.DomainServices.Utilization;
using System.Collections.Generic;

namespace Shared.CE.DomainServices
{
    public sealed record CuReassignmentData : ICloneable<CuReassignmentData>
    {
        public string ControlUnitId { get; init; }

        public string ControlUnitName { get; init; }

        public int SelectedCuInternalId { get; init; }

        public ConfigurationEngineServiceInput ConfigurationEngineServiceInput { get; init; }

        public UtilizationData UtilizationData { get; init; }

        public CuReassignmentData()
        {
        }

        /// <summary>
        /// copy-constructor
        /// </summary>
        public CuReassignmentData(CuReassignmentData other)
        {
            // Given a null source, the strings and object members become null and
            // SelectedCuInternalId becomes 0.
            ControlUnitId = other?.ControlUnitId;
            ControlUnitName = other?.ControlUnitName;
            SelectedCuInternalId = other?.SelectedCuInternalId ?? 0;
            ConfigurationEngineServiceInput = other?.ConfigurationEngineServiceInput?.Clone();
            UtilizationData = other?.UtilizationData.CloneSafe();
        }

        CuReassignmentData ICloneable<CuReassignmentData>.Clone()
        {
            return this with { }; // Deep-Copy by record keyword
        }

        public bool Equals(CuReassignmentData other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The service input and utilization data are compared through the default comparer,
            // which uses their own Equals and also accepts null on either side.
            return other is not null
                && ControlUnitId == other.ControlUnitId
                && ControlUnitName == other.ControlUnitName
                && SelectedCuInternalId == other.SelectedCuInternalId
                && EqualityComparer<ConfigurationEngineServiceInput>.Default.Equals(ConfigurationEngineServiceInput, other.ConfigurationEngineServiceInput)
                && EqualityComparer<UtilizationData>.Default.Equals(UtilizationData, other.UtilizationData);
        }

        public override int GetHashCode()
        {
            // Adds the same five values that Equals compares, so equal records get equal hashes.
            var hash = new System.HashCode();
            hash.Add(ControlUnitId);
            hash.Add(ControlUnitName);
            hash.Add(SelectedCuInternalId);
            hash.Add(ConfigurationEngineServiceInput);
            hash.Add(UtilizationData);
            return hash.ToHashCode();
        }
    }
}
