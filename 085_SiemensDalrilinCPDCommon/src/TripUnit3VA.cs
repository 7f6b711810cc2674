/*
 * Trip units come in two blocks. The thermal magnetic ones count up from 1 after None, so MCS110
 * is 8. The electronic ones start at 100, so ETU320 is 101 and ETU345 is 119.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum TripUnit3VA
    {
        None,

        //Thermal magnetic
        SD100,
        TM110M,
        TM120M,
        TM210,
        TM220,
        TM240,
        TM230,
        MCS110,

        //Electronic
        ETU310M = 100,
        ETU320,
        ETU330,
        ETU340,
        ETU350,
        ETU350M,
        ETU360,
        ETU550,
        ETU550M,
        ETU560,
        ETU650,
        ETU660,
        ETU850,
        ETU860,
        ETU860M,
        ETU856,
        ETU556,
        ETU820,
        ETU830,
        ETU345
    }
}
