/*
 * Maps the service-factor enum of the motor state to the numeric multiplier that GetRatedCurrent
 * applies to the motor's rated current. Any enum value without a case throws
 * NotImplementedException.
 */
using System;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.CPD.Product
{
    public static class GetStsServiceFactorAsDouble
    {
        public static double Get(ServiceFactor usedServiceFactor)
        {
            double serviceFactor;
            // Each case assigns a fixed multiplier, such as 1.05 for SERVICEFACTOR_1050, which is
            // held in serviceFactor and returned after the switch.
            switch (usedServiceFactor)
            {
                case ServiceFactor.SERVICEFACTOR_1000:
                    serviceFactor = 1;
                    break;
                case ServiceFactor.SERVICEFACTOR_1050:
                    serviceFactor = 1.05;
                    break;
                case ServiceFactor.SERVICEFACTOR_1100:
                    serviceFactor = 1.1;
                    break;
                case ServiceFactor.SERVICEFACTOR_1125:
                    serviceFactor = 1.125;
                    break;
                case ServiceFactor.SERVICEFACTOR_1150:
                    serviceFactor = 1.115;
                    break;
                case ServiceFactor.SERVICEFACTOR_1200:
                    serviceFactor = 1.2;
                    break;
                case ServiceFactor.SERVICEFACTOR_1250:
                    serviceFactor = 1.25;
                    break;
                default:
                    throw new NotImplementedException("ServiceFactor missing switch case!");
            }

            return serviceFactor;
        }
    }
}
