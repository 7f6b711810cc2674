/*
 * Graph keys for the load distribution of asymmetric payloads and moving loads, and for tension
 * torque. Each nameof value equals its identifier, so renaming a constant also renames its key.
 */
namespace Shared.Common.Infrastructure.PropertyNames.MechanicalSystem;

public static class LoadDistributionGraphPropertyNames
{
    public const string LoadDistributionOfAsymmetricPayload = nameof(LoadDistributionOfAsymmetricPayload);

    public const string LoadDistributionOfMovingLoad = nameof(LoadDistributionOfMovingLoad);

    public const string TensionTorque = nameof(TensionTorque);
}
