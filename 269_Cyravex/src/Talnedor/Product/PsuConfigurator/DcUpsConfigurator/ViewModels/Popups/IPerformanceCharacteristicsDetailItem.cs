/*
 * A disposable popup row with a fixed LoadTitle and settable texts; its object-typed values must
 * be cast by callers.
 */
using Cyravex.Shared.Units;
using System;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups
{
    internal interface IPerformanceCharacteristicsDetailItem : IDisposable
    {
        string LoadTitle { get; }

        string Description { get; set; }

        string LoadContext { get; set; }

        object Value { get; set; }

        object AdditionalValues { get; set; }
    }
}
