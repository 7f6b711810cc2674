/*
 * Disposable load detail entry with settable untyped values, text fields and a read-only title.
 */
using System;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups
{
    public interface ILoadDetailItem : IDisposable
    {
        object AdditionalValues { get; set; }
        string Description { get; set; }
        string LoadContext { get; set; }
        string LoadTitle { get; }
        object Value { get; set; }
    }
}
