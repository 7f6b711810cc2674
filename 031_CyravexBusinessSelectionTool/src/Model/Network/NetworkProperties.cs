/*
 * Holds eight string constants in the nested Keys struct, referenced as
 * NetworkProperties.Keys.Name; each value is exactly the member name as a literal, so renaming a
 * member does not change the stored key text.
 */
namespace Cyravex.Business.SelectionTool.Model.Network
{
    public struct NetworkProperties
    {
        public struct Keys
        {
            public const string HwKonfigSubSlot = "HwKonfigSubSlot";

            public const string Counter = "Counter";

            public const string NetworkType = "NetworkType";

            public const string RunningModeMaster = "RunningModeMaster";

            public const string RunningModeSlave = "RunningModeSlave";

            public const string Slaves = "Slaves";

            public const string Sort = "Sort";

            public const string SubnetMask = "SubnetMask";
        }
    }
}
