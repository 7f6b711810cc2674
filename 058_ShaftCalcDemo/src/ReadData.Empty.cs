using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

using s_al = ShaftCalcDemo;
using HydraShaftCalcInterfaces;

namespace ShaftCalcDemo
{
    public partial class ReadData
    {

    }
}
