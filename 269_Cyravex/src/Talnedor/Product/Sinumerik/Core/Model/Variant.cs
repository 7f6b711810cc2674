/*
 * Two variants whose Description attribute text equals each member name.
 */
using System.ComponentModel;


namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    public enum Variant
    {
        [Description("Default")]
        Default,
        [Description("Export")]
        Export
    }
}
