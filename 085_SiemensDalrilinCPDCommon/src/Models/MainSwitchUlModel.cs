/*
 * UL main switch model, serialized through the SerializableMainSwitchUl converter; its defaults
 * pick the Ul3VA_ITCB type, floor mounting with door coupling and the Standard 3LD operator
 * colour.
 */
using Cyravex.Plugin;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    [JsonConverter(typeof(SerializableMainSwitchUl.JsonConverter))]
    public class MainSwitchUlModel : MainSwitchModel, IMainSwitchUl
    {
        public override MainSwitchType SwitchTypeMain { get; set; } = MainSwitchType.Ul3VA_ITCB;
        public override SwitchType3LD SwitchType3LD { get; set; } = SwitchType3LD.FloorMountingDoorCoupling;
        public override Color3LD OperatorColor3LD { get; set; } = Color3LD.Standard;
    }
}
