/*
 * IEC main switch model, serialized through the SerializableMainSwitchIec converter, whose
 * defaults select the Iec3VA switch type and a black 3LD operator.
 */
using Cyravex.Plugin;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    [JsonConverter(typeof(SerializableMainSwitchIec.JsonConverter))]
    public class MainSwitchIecModel : MainSwitchModel, IMainSwitchIec
    {

        public override MainSwitchType SwitchTypeMain { get; set; }= MainSwitchType.Iec3VA;
        public override Color3LD OperatorColor3LD { get; set; } = Color3LD.Black;
    }
}
