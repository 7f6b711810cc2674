/*
 * Represents one combi assignment slot as an immutable value of slot type, optional series id and
 * optional pulse frequency; equality and hashing use all three.
 */
using System;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.PlugIn.Types.LineModule;

public class CombiAssignmentSlotPersistence : EqualityComparerBase<CombiAssignmentSlotPersistence>
{
    public CombiSlotType Type { get; }
    
    public int? SeriesId { get; }

    public int? SelectedPulseFrequency { get; }

    /// <summary>
    /// Json.NET builds the object through this constructor, since the properties have no setters.
    /// </summary>
    [JsonConstructor]
    public CombiAssignmentSlotPersistence(CombiSlotType type, int? seriesId, int? selectedPulseFrequency)
    {
        Type = type;
        SeriesId = seriesId;
        SelectedPulseFrequency = selectedPulseFrequency;
    }
            
    public override bool Equals(object obj)
    {
        // An object of another type becomes null here, so the private overload returns false.
        return Equals(obj as CombiAssignmentSlotPersistence);
    }

    private bool Equals(CombiAssignmentSlotPersistence other)
    {
        // Two null values compare equal, but null and a number do not.
        return other is not null && 
               Type == other.Type && 
               SeriesId == other.SeriesId && 
               SelectedPulseFrequency == other.SelectedPulseFrequency;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Type, SeriesId, SelectedPulseFrequency);
    }
}
