/*
 * Records which property of a logical connection changed; only code in this assembly can create
 * one, and both values are fixed at construction.
 */
namespace Cyravex.Plugin
{
    [PublicAPI]
    public class LogicalConnectionChange
    {
        internal LogicalConnectionChange(ILogicalConnection logicalConnection, string propertyName)
        {
            LogicalConnection = logicalConnection;
            PropertyName = propertyName;
        }

        public ILogicalConnection LogicalConnection { get; }

        public string PropertyName { get; }
    }
}
