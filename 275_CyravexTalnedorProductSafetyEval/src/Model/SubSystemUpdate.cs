using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

/// <summary>
/// Information about the update.
/// </summary>
public class SubSystemUpdate
{
    /// <summary>
    /// Ids of the Groups that are part of the update.
    /// Those Groups are not in the <see cref="UpdateInformation"/> object.
    /// </summary>
    public List<string>? Ids { get; set; }

    /// <summary>
    /// Information about the update.
    /// </summary>
    public UpdateInformation UpdateInformation { get; set; }
}
