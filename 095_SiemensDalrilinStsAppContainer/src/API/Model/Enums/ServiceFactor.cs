/*
 * Service factor choices numbered 0 to 6 as ordinals, so the int is a position, not the name's
 * figure.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums
{
    public enum ServiceFactor
    {
        SERVICEFACTOR_1000 = 0,
        SERVICEFACTOR_1050 = 1,
        SERVICEFACTOR_1100 = 2,
        SERVICEFACTOR_1125 = 3,
        SERVICEFACTOR_1150 = 4,
        SERVICEFACTOR_1200 = 5,
        SERVICEFACTOR_1250 = 6
    }
}
