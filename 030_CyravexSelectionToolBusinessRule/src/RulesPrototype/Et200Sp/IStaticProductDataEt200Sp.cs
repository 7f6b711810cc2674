/*
 * Supplies fixed MLFB strings for ET200SP base carriers: the IO adapter, the IO socket and the
 * server accessories.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;

internal interface IStaticProductDataEt200Sp
{
    string BaseCarrierIoAdapterMlfb { get; }
    string BaseCarrierIoSocketMlfb { get; }
    IEnumerable<string> BaseCarrierServerAccessories { get; }
}
