/*
 * Serializable pair of power factors that Newtonsoft.Json builds through the marked constructor;
 * Map turns it into an immutable PowerFactors.
 */
using Newtonsoft.Json;
using Siemens.Sizer.Significance;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects;

public class PowerFactorsStorage
{
    /// <summary>
    /// Builds a new instance with both factors set to 1 on each access.
    /// </summary>
    public static PowerFactorsStorage DefaultFactors => new PowerFactorsStorage(new SZDouble(1), new SZDouble(1));

    [JsonConstructor]
    public PowerFactorsStorage(SZDouble continuousPowerFactor, SZDouble maxPowerFactor)
    {
        ContinuousPowerFactor = continuousPowerFactor;
        MaxPowerFactor = maxPowerFactor;
    }

    public SZDouble ContinuousPowerFactor { get; set; }

    public SZDouble MaxPowerFactor { get; set; }

    internal PowerFactors Map()
    {
        return new(ContinuousPowerFactor,
                   MaxPowerFactor);
    }
}
