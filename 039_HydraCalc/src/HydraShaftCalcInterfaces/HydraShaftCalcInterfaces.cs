/*
 * Serializable message pair: the request bundles the three inputs of a shaft calculation, and the
 * response carries the result along with error message and stack trace text kept as plain strings.
 */
using HydraCalc.DataModel;
using HydraShaftCalc;
using System;


namespace HydraShaftCalcInterfaces
{
    [Serializable]
    public class CalcRequestMessage
    {
        public Hydra_GearboxDescriptor GearboxData { get; set; }
        public Hydra_LoadDescriptor LoadData { get; set; }
        /// <summary>
        /// Corresponds to the oilTemperature parameter of calcShaftData.
        /// </summary>
        public double OilTemperature { get; set; }
    }

    [Serializable]
    public class CalcResponseMessage
    {
        public Hydra_ShaftCalcResults Result { get; set; }
        public string ErrorMessage { get; set; }
        public string StackTrace { get; set; }
    }
}
