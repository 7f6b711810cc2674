/*
 * Groups three string constants, Error, Warning and Ok, each equal to its own name.
 */
namespace Cyravex.Business.SelectionTool.Model.Helper
{
    public struct Dc24VoltNetworkStatusType
    {
        public const string Error = "Error";
        public const string Warning = "Warning";
        public const string Ok = "Ok";
    }
}
