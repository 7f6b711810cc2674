/*
 * Maps each of the seven listed connection types to an ID string for its dialog header. Callers
 * get a text identifier back, not display text.
 */
using Shared.Cable.DomainModel;
using System;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    public static class CableConnectionTypeExtensions
    {
        public static string GetDialogTitle(this CableConnectionType cableConnectionType)
        {
            switch (cableConnectionType)
            {
                case CableConnectionType.Power:
                    return "ID_DialgHeader_PowerConnection";
                case CableConnectionType.Brake:
                    return "ID_DialgHeader_BrakeConnection";
                case CableConnectionType.Signal:
                    return "ID_DialgHeader_SignalConnection";
                case CableConnectionType.Temperature:
                    return "ID_DialgHeader_TemperatureConnection";
                case CableConnectionType.DriveCLiQ:
                    return "ID_DialgHeader_DqConnection";
                case CableConnectionType.DirectMeasurementSystem1:
                    return "ID_DialgHeader_Dms1Connection";
                case CableConnectionType.DirectMeasurementSystem2:
                    return "ID_DialgHeader_Dms2Connection";
                // Any enum member or cast integer not listed above throws
                // InvalidOperationException. The message names the method, the enum type and the
                // value.
                default:
                    throw new InvalidOperationException($"{nameof(GetDialogTitle)} unknown {nameof(CableConnectionType)}: {cableConnectionType}");
            }
        }
    }
}
