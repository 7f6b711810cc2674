/*
 * Models a transmission as a list of ITransmissionElement values plus a map from parameter name to
 * UnitId, which starts with entries for Inertia and FrictionTorque. GetUnitIdForParameterName
 * reads that map and falls back to the same two defaults, and SetUnitIdForParameterName writes to
 * it. Clone, Equals and GetHashCode each cover both collections.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Shared.Common.DomainModel;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions
{
    public class Transmission : ICloneable<Transmission> , IEquatable<Transmission>
    {
        public Transmission()
        {
            Units = new Dictionary<string, UnitId>
                    {
                        { "Inertia", UnitId.Kilogramm_SquareMeter },
                        { "FrictionTorque", UnitId.Newton_Meter },
                    };
            Elements = new List<ITransmissionElement>();
        }
        public IDictionary<string, UnitId> Units { get; set; }

        public IList<ITransmissionElement> Elements { get; set; }
        
        public UnitId GetUnitIdForParameterName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            // ?? binds tighter than ?:, so the condition is (TryGetValue ?? false), and a null
            // Units map or a missing name falls through to the switch. For example, a map without
            // "Inertia" still returns Kilogramm_SquareMeter, and an unknown name such as "Speed"
            // returns UnitId.None.
            return Units?.TryGetValue(name, out var unitId) ?? false ? unitId : name switch
            {
                "FrictionTorque" => UnitId.Newton_Meter,
                "Inertia" => UnitId.Kilogramm_SquareMeter,
                _ => UnitId.None
            };
        }
        
        public void SetUnitIdForParameterName(string name, UnitId unitId)
        {

            // The indexer adds a new name or overwrites an existing one. Units must not be null
            // here, and the name is not checked.
            Units[name] = unitId;
        }
        
        public Transmission Clone()
        {
            return new Transmission
            {
                Units = Units.CloneDictionary(a => a, b => b),
                Elements = Elements.CloneList()
            };
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as Transmission);
        }

        public bool Equals(Transmission other)
        {
            return other != null &&
                   Units.DictionariesEqual(other.Units) &&
                   Elements.SequenceEqualSafe(other.Elements);
        }

        public override int GetHashCode()
        {
            // The null-conditional calls let a null collection hash as null instead of throwing.
            return HashCode.Combine(Elements?.GetEnumerableHashCode(), Units?.GetEnumerableHashCode());
        }
    }
}
