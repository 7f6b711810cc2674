using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

/// <summary>
/// Information about the update.
/// </summary>
public class UpdateInformation
{
    /// <summary>
    /// Information about the changed article of the Device.
    /// Those <see cref="ArticleModification"/> objects may be removed in the update.
    /// Those objects contain information about the ups- and downgrading.
    /// </summary>
    public List<ArticleModification> ArticleModifications { get; set; } = new();

    /// <summary>
    /// Information about the replaced Device.
    /// </summary>
    public DeviceModification DeviceModification { get; set; }

    /// <summary>
    /// Denotes whether the subsystem passes the safety check after the update.
    /// </summary>
    public bool? PassesSafetyCheck { get; set; }
}
