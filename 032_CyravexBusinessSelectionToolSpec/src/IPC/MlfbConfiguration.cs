using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.IPC;

/// <summary>
/// One rule that sets a single MLFB position to a value when its conditions hold. When several
/// rules target the same position, the one with the lower Priority number wins.
/// </summary>
public class MlfbConfiguration
{
    /// <summary>
    /// The arguments are stored as given without checks, and the conditions sequence is kept by
    /// reference.
    /// </summary>
    public MlfbConfiguration(int priority, string mlfbValue, int mlfbPosition, IEnumerable<MlfbConfigurationCondition> mlfbConditions)
    {
        Priority = priority;
        MlfbValue = mlfbValue;
        MlfbPosition = mlfbPosition;
        MlfbConditions = mlfbConditions;
    }

    /// <summary>
    /// The priority lower priority value have higher priority. 
    /// </summary>
    public int Priority { get; private set; }

    /// <summary>
    /// The value the MLFB position should have.
    /// </summary>
    public string MlfbValue { get; private set; }

    /// <summary>
    /// The position of letter at MLFB.
    /// </summary>
    public int MlfbPosition { get; private set; }

    /// <summary>
    /// A list of conditions to active this configuration.
    /// </summary>
    public IEnumerable<MlfbConfigurationCondition> MlfbConditions { get; set; }
}
