/*
 * Adds fuse indicator design and mounting type to the starter text values. The 3NA helper fills
 * both and reads them back to build the entry's second line.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    public class StarterListEntryTextArgs3NA : StarterListEntryTextArgs
    {
        public FuseIndicatorDesign FuseIndicatorDesign { get; internal set; }

        public FuseMountingType FuseMountingType { get; internal set; }
    }
}
