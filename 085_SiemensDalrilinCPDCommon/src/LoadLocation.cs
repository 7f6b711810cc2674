/*
 * Tells whether a load sits inside or outside the cabinet. Translated.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    using System.ComponentModel.DataAnnotations;

    [TranslatedEnum]
    public enum LoadLocation
    {
        InsideCabinet = 0,
        OutsideCabinet = 1
    }
}
