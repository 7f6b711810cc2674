/*
 * Holds a terminal module's id, type, name, optional performance level, the levels it offers with
 * their text, the module types it lists as supported, and a support flag, all in get-only
 * properties set once by the constructor. Clone builds a new instance from the current values, and
 * Equals and GetHashCode compare and hash the same seven members, the two collections through the
 * shared sequence helpers.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.TerminalModules;

public sealed class TerminalModuleModel : IEquatable<TerminalModuleModel>, ICloneable<TerminalModuleModel>
{
    public int TerminalModuleId { get; }
    public TerminalModule TerminalModuleType { get; }
    public IEnumerable<TerminalModule> SupportedTerminalModules { get; }
    public string TerminalModuleName { get; }
    /// <summary>
    /// Null is a valid value here, and Equals treats two null levels as equal because == on
    /// nullable enums matches null with null.
    /// </summary>
    public PerformanceLevel? PerformanceLevelType { get; }
    public IReadOnlyDictionary<PerformanceLevel, string> AvailablePerformances { get; }
    public bool IsSupported { get; }


    /// <summary>
    /// Each argument is stored as given with no checks, so the collections kept are the caller's
    /// own instances.
    /// </summary>
    public TerminalModuleModel(int terminalModuleId, TerminalModule terminalModuleType, IEnumerable<TerminalModule> supportedTerminalModules, string terminalModuleName, PerformanceLevel? performanceLevelType, IReadOnlyDictionary<PerformanceLevel, string> availablePerformances, bool isSupported)
    {
        TerminalModuleId = terminalModuleId;
        TerminalModuleType = terminalModuleType;
        SupportedTerminalModules = supportedTerminalModules;
        TerminalModuleName = terminalModuleName;
        PerformanceLevelType = performanceLevelType;
        AvailablePerformances = availablePerformances;
        IsSupported = isSupported;
    }

    public TerminalModuleModel Clone()
    {
        // The selectors passed are identities, so each element, key and value goes into the new
        // collections unchanged.
        return new(TerminalModuleId, TerminalModuleType, SupportedTerminalModules.CloneEnumerable(x => x), TerminalModuleName, PerformanceLevelType, AvailablePerformances.CloneReadOnlyDictionary(key => key, value => value), IsSupported);
    }

    public override bool Equals(object? obj)
    {
        // The as cast turns null or an object of another type into null, which the typed overload
        // then rejects.
        return Equals(obj as TerminalModuleModel);
    }

    public bool Equals(TerminalModuleModel? other)
    {
        // The static string.Equals is ordinal and accepts nulls, so two null names compare equal.
        return other is not null &&
               TerminalModuleId == other.TerminalModuleId &&
               TerminalModuleType == other.TerminalModuleType &&
               SupportedTerminalModules.SequenceEqualSafe(other.SupportedTerminalModules) &&
               string.Equals(TerminalModuleName, other.TerminalModuleName) &&
               PerformanceLevelType == other.PerformanceLevelType &&
               AvailablePerformances.SequenceEqualSafe(other.AvailablePerformances) &&
               IsSupported == other.IsSupported;
    }

    public override int GetHashCode()
    {
        // This must combine exactly the members that Equals compares, using the same helpers for
        // the collections, so that equal models hash alike; add any new member to both.
        return HashCode.Combine(TerminalModuleId, TerminalModuleType, SupportedTerminalModules.GetEnumerableHashCode(), TerminalModuleName, PerformanceLevelType, AvailablePerformances.GetEnumerableHashCode(), IsSupported);
    }

}
