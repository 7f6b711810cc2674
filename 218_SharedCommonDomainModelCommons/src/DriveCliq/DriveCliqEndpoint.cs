/*
 * Holds one endpoint's names, device kind, order number, ports, construction type, creation time,
 * grouping info, extra properties and state as an immutable record. The id-only constructor fills
 * every field except State with empty or neutral values, and the copy constructor clones the
 * ports, the grouping info and the property storage. Equality and hashing are written by hand over
 * the same thirteen properties, comparing the ports by content. The explicit Clone goes through
 * `with`, which runs the copy constructor.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Shared.Common.DomainModel.Commons.DriveCliq
{
    [DebuggerDisplay("{EndpointName} ({EndpointDevice}) {Id}")]
    public sealed record DriveCliqEndpoint : ICloneable<DriveCliqEndpoint>
    {
        public string Id { get; init; }
        public string ParentName { get; init; }
        public string EndpointName { get; init; }
        public string FullName { get; init; }
        public EndpointDevice EndpointDevice { get; init; }
        public string OrderNumber { get; init; }
        public bool IsCabinetInternal { get; init; }
        public DriveCliqPort[] Ports { get; init; }
        public TypeOfConstruction TypeOfConstruction { get; init; }
        public System.DateTime CreationTime { get; init; }
        public EndpointGroupingInfo GroupingInfo { get; init; }
        public IReadOnlyPropertyStorage AdditionalProps { get; init; }
        public EndpointState State { get; init; }

        /// <summary>
        /// Leaves Id, the names, Ports and GroupingInfo null and State at its enum default; only
        /// AdditionalProps gets a fresh storage.
        /// </summary>
        public DriveCliqEndpoint()
        {
            CreationTime = System.DateTime.MinValue;
            AdditionalProps = new PropertyStorage();
        }

        /// <summary>
        /// Empty object with only ID
        /// </summary>
        /// <param name="id"></param>
        public DriveCliqEndpoint(string id)
        {
            Id = id;
            ParentName = string.Empty;
            EndpointName = string.Empty;
            FullName = string.Empty;
            EndpointDevice = EndpointDevice.None;
            OrderNumber = string.Empty;
            IsCabinetInternal = false;
            Ports = [];
            TypeOfConstruction = TypeOfConstruction.Unknown;
            CreationTime = System.DateTime.MinValue;
            GroupingInfo = null;
            AdditionalProps = new PropertyStorage();
        }

        /// <summary>
        /// Because this record defines its own copy constructor, the compiler generates none, and
        /// every `with` expression on this type runs this code.
        /// </summary>
        public DriveCliqEndpoint(DriveCliqEndpoint other)
        {
            // A null `other` makes each `?.` chain yield null, so reference fields become null and
            // the value fields fall back through `??`.
            Id = other?.Id;
            ParentName = other?.ParentName;
            EndpointName = other?.EndpointName;
            FullName = other?.FullName;
            EndpointDevice = other?.EndpointDevice ?? EndpointDevice.None;
            OrderNumber = other?.OrderNumber;
            IsCabinetInternal = other?.IsCabinetInternal ?? false;
            // Copies the array and clones each port, so the new endpoint does not share the
            // source's array.
            Ports = other?.Ports?.CloneEnumerable().ToArray();
            TypeOfConstruction = other?.TypeOfConstruction ?? TypeOfConstruction.Unknown;
            CreationTime = other?.CreationTime ?? System.DateTime.MinValue;
            GroupingInfo = other?.GroupingInfo.CloneSafe();
            AdditionalProps = other?.AdditionalProps.CloneSafe();
            State = other?.State ?? EndpointState.Complete;
        }

        /// <summary>
        /// Replaces the record's generated equality. CreationTime is compared, so two endpoints
        /// that differ only in creation time are not equal. AdditionalProps equality depends on the
        /// storage type's own Equals.
        /// </summary>
        public bool Equals(DriveCliqEndpoint other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other != null
                && Id == other.Id
                && ParentName == other.ParentName
                && EndpointName == other.EndpointName
                && FullName == other.FullName
                && EndpointDevice == other.EndpointDevice
                && OrderNumber == other.OrderNumber
                && IsCabinetInternal == other.IsCabinetInternal
                && Ports.SequenceEqualSafe(other.Ports)
                && TypeOfConstruction == other.TypeOfConstruction
                && CreationTime == other.CreationTime
                && EqualityComparer<EndpointGroupingInfo>.Default.Equals(GroupingInfo, other.GroupingInfo)
                && EqualityComparer<IReadOnlyPropertyStorage>.Default.Equals(AdditionalProps, other.AdditionalProps)
                && State == other.State;
        }

        /// <summary>
        /// `with { }` calls the copy constructor above, so the result gets a copied ports array and
        /// cloned grouping info and properties.
        /// </summary>
        DriveCliqEndpoint ICloneable<DriveCliqEndpoint>.Clone()
        {
            return this with { };
        }

        public override int GetHashCode()
        {
            HashCode hash = new();
            hash.Add(Id);
            hash.Add(ParentName);
            hash.Add(EndpointName);
            hash.Add(FullName);
            hash.Add(EndpointDevice);
            hash.Add(OrderNumber);
            hash.Add(IsCabinetInternal);
            // Hashes the ports by content, matching the sequence comparison in Equals, so equal
            // endpoints get equal hashes.
            hash.Add(Ports.GetEnumerableHashCode());
            hash.Add(TypeOfConstruction);
            hash.Add(CreationTime);
            hash.Add(GroupingInfo);
            hash.Add(AdditionalProps);
            hash.Add(State);

            return hash.ToHashCode();
        }
    }
}
