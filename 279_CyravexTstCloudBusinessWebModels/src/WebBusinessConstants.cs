/*
 * Groups string names of node types in nested structs; the Web-prefixed constants hold values
 * without that prefix, such as "OrderItem".
 */
namespace Cyravex.TstCloud.Business.Web.Models
{
    public struct WebBusinessConstants
    {
        public struct SimpleNodeTypes
        {
            public const string SimpleNode = "SimpleNode";
            public const string WebOrderItem = "OrderItem";
            public const string WebOrderItemNode = "OrderItemNode";
            public const string WebOrderRoot = "OrderRoot";
        }
    }
}
