using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    /// <summary>
    /// Contains extension methods for converting between domain model and persistence data models and vice versa for an entire chain of objects.
    /// </summary>
    public static class LoadPersistenceMapper
    {
        // Generic converter method
    
        /// <summary>
        /// Converts an enum without explicitly mapping values.
        /// </summary>
        /// <typeparam name="TSourceEnum"></typeparam>
        /// <typeparam name="TTargetEnum"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        /// <exception cref="UnreachableException"></exception>
        public static TTargetEnum ConvertEnum<TSourceEnum, TTargetEnum>(this TSourceEnum source) where TSourceEnum : Enum where TTargetEnum : Enum
        {
            // Works on the numeric value, not the name: for a source member numbered 3, the result
            // is whichever target member is numbered 3. The source must have int as its underlying
            // type, because unboxing to int otherwise throws InvalidCastException. Enum.IsDefined
            // only matches single defined members, so a combination of flag values is rejected.
            if (!Enum.IsDefined(typeof(TTargetEnum), (int)(object)source))
            {
                // A number with no counterpart in the target enum stops here rather than yielding
                // an undefined target value.
                throw new UnreachableException($"Unknown enum value: {source}");
            }
            // Boxing the source and unboxing it as the target enum keeps the integer unchanged.
            return ((TTargetEnum)(object)source);
        }

        /// <summary>
        /// Converts a dictionary's values.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValueFrom"></typeparam>
        /// <typeparam name="TValueTo"></typeparam>
        /// <param name="source"></param>
        /// <param name="conversion"></param>
        /// <returns></returns>
        public static Dictionary<TKey, TValueTo> ConvertValues<TKey, TValueFrom, TValueTo>(this Dictionary<TKey, TValueFrom> source, Func<TValueFrom, TValueTo> conversion) where TKey : notnull
        {
            // Both arguments are checked before anything is converted, so a null conversion throws
            // even when the dictionary is empty.
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            ArgumentNullException.ThrowIfNull(conversion, nameof(conversion));

            // Pre-sized to the source count so filling it needs no resizing; it uses the default
            // comparer for TKey, not the source dictionary's comparer, so lookups on the result
            // follow default equality.
            Dictionary<TKey, TValueTo> destination = new(source.Count);
            foreach (KeyValuePair<TKey, TValueFrom> instance in source)
            {
                // Keys are already distinct in the source, so each assignment adds a new entry;
                // conversion runs once per entry, and if it throws, the exception propagates and
                // the partly filled dictionary is never returned.
                destination[instance.Key] = conversion(instance.Value);
            }

            // The source dictionary is left untouched; the caller gets a new dictionary holding
            // the same keys.
            return destination;
        }

        // UnitId
    
        /// <summary>
        /// Converts a PersistedUnitId to a UnitId.
        /// </summary>
        public static UnitId ToDomain(this PersistedUnitId source)
        {
            // Loading fails with UnreachableException if the stored number has no UnitId member,
            // for example a value that the domain enum no longer defines.
            return (source.ConvertEnum<PersistedUnitId, UnitId>());
        }

        /// <summary>
        /// Converts a UnitId to a PersistedUnitId.
        /// </summary>
        public static PersistedUnitId ToPersisted(this UnitId source)
        {
            // Saving succeeds only for UnitId values whose numbers also exist in PersistedUnitId.
            return (source.ConvertEnum<UnitId, PersistedUnitId>());
        }

        // UnitGroupId

        /// <summary>
        /// Converts a PersistedUnitGroupId to a UnitGroupId.
        /// </summary>
        public static UnitGroupId ToDomain(this PersistedUnitGroupId source)
        {
            // Unit groups follow the same numeric mapping as unit ids; an unknown stored number
            // throws instead of loading.
            return (source.ConvertEnum<PersistedUnitGroupId, UnitGroupId>());
        }

        /// <summary>
        /// Converts a UnitGroupId to a PersistedUnitGroupId.
        /// </summary>
        public static PersistedUnitGroupId ToPersisted(this UnitGroupId source)
        {
            // Converts in the opposite direction with the same requirement that both enums define
            // the number.
            return (source.ConvertEnum<UnitGroupId, PersistedUnitGroupId>());
        }

        // PinableDouble

        /// <summary>
        /// Converts a PersistedPinableDouble to a PinableDouble.
        /// </summary>
        public static PinableDouble ToDomain(this PersistedPinableDouble source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // Copies the nine properties one to one; a null ValidationProperty stays null,
            // otherwise it is rebuilt as a new CalculationValidationProperty, so the result shares
            // no validation object with the source.
            return (new()
            {
                Value = source.Value,
                AttainedValue = source.AttainedValue,
                IsAttainedValueAccepted= source.IsAttainedValueAccepted,
                IsEditable = source.IsEditable,
                IsPinVisible = source.IsPinVisible,
                IsValid = source.IsValid,
                IsEdited = source.IsEdited,
                Significance = source.Significance,
                ValidationProperty = source.ValidationProperty?.ToDomain()
            });
        }

        // PinableBool

        /// <summary>
        /// Converts a PersistedPinableBool to a PinableBool.
        /// </summary>
        public static PinableBool ToDomain(this PersistedPinableBool source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // Only Value and IsEditable are carried, the same two that ToPersisted writes, so a
            // round trip keeps both.
            return (new()
            {
                Value = source.Value,
                IsEditable = source.IsEditable,
            });
        }

        /// <summary>
        /// Converts a PinableBool to a PersistedPinableBool.
        /// </summary>
        public static PersistedPinableBool ToPersisted(this PinableBool source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            return (new()
            {
                Value = source.Value,
                IsEditable = source.IsEditable,
            });
        }

        /// <summary>
        /// Converts a PinableDouble to a PersistedPinableDouble.
        /// </summary>
        public static PersistedPinableDouble ToPersisted(this PinableDouble source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            return (new()
            {
                Value = source.Value,
                AttainedValue = source.AttainedValue,
                IsAttainedValueAccepted = source.IsAttainedValueAccepted,
                IsEditable = source.IsEditable,
                IsPinVisible = source.IsPinVisible,
                IsValid = source.IsValid,
                IsEdited = source.IsEdited,
                Significance = source.Significance,
                ValidationProperty = source.ValidationProperty?.ToPersisted()
            });
        }

        // NullablePinnableDouble

        /// <summary>
        /// Converts a PersistedNullablePinnableDouble to a NullablePinnableDouble.
        /// </summary>
        public static NullablePinnableDouble ToDomain(this PersistedNullablePinnableDouble source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // Adds its own MinValue, MaxValue and Description to the PinableDouble set; these
            // bounds are copied independently of the optional ValidationProperty, which carries a
            // separate pair.
            return (new()
            {
                Value = source.Value,
                AttainedValue = source.AttainedValue,
                IsAttainedValueAccepted = source.IsAttainedValueAccepted,
                MinValue = source.MinValue,
                MaxValue = source.MaxValue,
                IsEditable = source.IsEditable,
                IsPinVisible = source.IsPinVisible,
                IsValid = source.IsValid,
                IsEdited = source.IsEdited,
                Significance = source.Significance,
                Description = source.Description,
                ValidationProperty = source.ValidationProperty?.ToDomain(),
            });
        }

        /// <summary>
        /// Converts a NullablePinnableDouble to a PersistedNullablePinnableDouble.
        /// </summary>
        public static PersistedNullablePinnableDouble ToPersisted(this NullablePinnableDouble source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            return (new()
            {
                Value = source.Value,
                AttainedValue = source.AttainedValue,
                IsAttainedValueAccepted = source.IsAttainedValueAccepted,
                MinValue = source.MinValue,
                MaxValue = source.MaxValue,
                IsEditable = source.IsEditable,
                IsPinVisible = source.IsPinVisible,
                IsValid = source.IsValid,
                IsEdited = source.IsEdited,
                Significance = source.Significance,
                Description = source.Description,
                ValidationProperty = source.ValidationProperty?.ToPersisted()
            });
        }

        // CalculationValidationProperty

        /// <summary>
        /// Converts a PersistedCalculationValidationProperty to a CalculationValidationProperty.
        /// </summary>
        public static CalculationValidationProperty ToDomain(this PersistedCalculationValidationProperty source)
        {
            // Callers in this class reach this only through a null-conditional call, so the null
            // check fires only when it is called directly with null.
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            return (new()
            {
                MinValue = source.MinValue,
                MaxValue = source.MaxValue,
            });
        }

        /// <summary>
        /// Converts a CalculationValidationProperty to a PersistedCalculationValidationProperty.
        /// </summary>
        public static PersistedCalculationValidationProperty ToPersisted(this CalculationValidationProperty source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            return (new()
            {
                MinValue = source.MinValue,
                MaxValue = source.MaxValue,
            });
        }

        // EditableString

        /// <summary>
        /// Converts a PersistedEditableString to a EditableString.
        /// </summary>
        public static EditableString ToDomain(this PersistedEditableString source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // Value and IsEditable are the whole of what is carried, in both directions.
            return (new()
            {
                Value = source.Value,
                IsEditable = source.IsEditable,
            });
        }

        /// <summary>
        /// Converts an EditableString to a PersistedEditableString.
        /// </summary>
        public static PersistedEditableString ToPersisted(this EditableString source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            return (new()
            {
                Value = source.Value,
                IsEditable = source.IsEditable,
            });
        }

        // LoadCycle

        /// <summary>
        /// Converts a PersistedProjectGearParameterValue to a ProjectGearParameterValue.
        /// </summary>
        public static ProjectGearParameterValue ToDomain(this PersistedProjectGearParameterValue source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // Name, Value, SigDigits and IsValid are copied as they are, with no conversion.
            return (new ProjectGearParameterValue()
            {
                Name = source.Name,
                Value = source.Value,
                SigDigits = source.SigDigits,
                IsValid = source.IsValid,
            });
        }

        /// <summary>
        /// Converts a ProjectGearParameterValue to a PersistedProjectGearParameterValue.
        /// </summary>
        public static PersistedProjectGearParameterValue ToPersisted(this ProjectGearParameterValue source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // Writes the same four properties, so a parameter reloaded after saving matches the
            // one saved in each of them.
            return (new PersistedProjectGearParameterValue
            {
                Name = source.Name,
                Value = source.Value,
                SigDigits = source.SigDigits,
                IsValid = source.IsValid,
            });
        }

        /// <summary>
        /// Converts a PersistedProjectGearParameterValues to a ProjectGearParameterValues.
        /// </summary>
        public static ProjectGearParameterValues ToDomain(this PersistedProjectGearParameterValues source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            return (new ProjectGearParameterValues()
            {
                Index = source.Index,
                Name = source.Name,
                Type = source.Type.ToDomain(),
                Parameters = source.Parameters.ConvertAll((param) => param.ToDomain()),
            });
        }

        /// <summary>
        /// Converts a ProjectGearParameterValues to a PersistedProjectGearParameterValues.
        /// </summary>
        public static PersistedProjectGearParameterValues ToPersisted(this ProjectGearParameterValues source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // Walks the same chain for saving: the transmission type goes through ConvertEnum and
            // each parameter through its own ToPersisted.
            return (new PersistedProjectGearParameterValues()
            {
                Index = source.Index,
                Name = source.Name,
                Type = source.Type.ToPersisted(),
                Parameters = source.Parameters.ConvertAll((param) => param.ToPersisted()),
            });
        }

        /// <summary>
        /// Converts a PersistedTransmissionTypes to a TransmissionTypes.
        /// </summary>
        public static TransmissionTypes ToDomain(this PersistedTransmissionTypes source)
        {
            // Transmission types are mapped by number like the unit enums, so both enums must keep
            // matching values.
            return (source.ConvertEnum<PersistedTransmissionTypes, TransmissionTypes>());
        }

        /// <summary>
        /// Converts a TransmissionTypes to a PersistedTransmissionTypes.
        /// </summary>
        public static PersistedTransmissionTypes ToPersisted(this TransmissionTypes source)
        {
            // Throws UnreachableException for a domain transmission type with no persisted member
            // of the same number.
            return (source.ConvertEnum<TransmissionTypes, PersistedTransmissionTypes>());
        }

        /// <summary>
        /// Converts a PersistedProjectGearUnit to a ProjectGearUnit.
        /// </summary>
        public static ProjectGearUnit ToDomain(this PersistedProjectGearUnit source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // The name is copied and the unit id goes through the numeric enum mapping, so an
            // unknown stored unit makes the conversion throw and nothing is returned.
            return (new()
            {
                Name = source.Name,
                UnitId = source.UnitId.ToDomain()
            });
        }

        /// <summary>
        /// Converts a ProjectGearUnit to a PersistedProjectGearUnit.
        /// </summary>
        public static PersistedProjectGearUnit ToPersisted(this ProjectGearUnit source)
        {
            ArgumentNullException.ThrowIfNull(source, nameof(source));
            // Saving converts the unit id the same way, so no persisted unit is returned if its
            // number is missing in PersistedUnitId.
            return (new()
            {
                Name = source.Name,
                UnitId = source.UnitId.ToPersisted()
            });
        }
    }
}
