/*
 * Ie1 and Ie2 share the label "IE1/IE2", Ie3 and Ie4 get their own labels, and any other class
 * gives an empty string.
 */
using Cyravex.Plugin.Product.ElectricalSettings;

namespace Siemens.Dalrilin.CPD.Common
{
    public static class MotorEfficiencyExtensions
    {
        public static string GetEfficiencyText(this MotorEfficiencyClass motorEfficiency)
        {
            return motorEfficiency switch
            {
                MotorEfficiencyClass.Ie1 or MotorEfficiencyClass.Ie2 => "IE1/IE2",
                MotorEfficiencyClass.Ie3 => "IE3",
                MotorEfficiencyClass.Ie4 => "IE4",
                _ => ""
            };
        }
    }
}
