/*
 * Lists the add-on article kinds a cable can carry; Unknwon is zero, the default value.
 */
namespace Shared.Cable.DomainModel
{
    public enum CableAddArticleType
    {
        Unknwon,
        Smc10,
        Smc20,
        Smc30,
        Smc40,
        Sme20,
        Sme25,
        Sme120,
        Sme125,
        Connector,
        ConnectorPinsSocket,
        Other,
        Tm120
    }
}
