/*
 * Price entry that ties an amount, held in whole cents as a long, to a business object id. Both
 * values are persistent and are set through SetPropertyValue, also from the internal constructor.
 */
using System.Diagnostics;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Services.ChangeSetStructure.Structure;

[DebuggerDisplay("Type={Type}, TargetBusinessObjectId={TargetBusinessObjectId}, PriceCents={PriceCents}")]

internal class SinglePrice : InputElement
{
    /// <summary>
    /// Amount in cents: a price of 12.50 is held as 1250.
    /// </summary>
    private long _priceCents;
    private string _targetBusinessObjectId;

    public SinglePrice()
    {
    }

    internal SinglePrice(long priceCents, string businessObjectId)
    {
        PriceCents = priceCents;
        TargetBusinessObjectId = businessObjectId;
    }

    [Persistent]
    public long PriceCents
    {
        get { return _priceCents; }
        set { SetPropertyValue(nameof(PriceCents), value, ref _priceCents); }
    }


    [Persistent]
    public string TargetBusinessObjectId
    {
        get { return _targetBusinessObjectId; }
        set { SetPropertyValue(nameof(TargetBusinessObjectId), value, ref _targetBusinessObjectId); }
    }
}
