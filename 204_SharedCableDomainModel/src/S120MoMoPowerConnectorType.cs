/*
 * Power connector terminal options; Default aliases SpringLoadedTerminals rather than adding a
 * value.
 */
namespace Shared.Cable.DomainModel
{
    public enum S120MoMoPowerConnectorType
    {
        Undefined,
        NoPowerConnector,
        ScrewTerminals,
        SpringLoadedTerminals,

        Default = SpringLoadedTerminals
    }
}
