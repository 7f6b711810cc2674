/*
 * Declares an empty abstract view-model base that adds no members to ViewModelBase beyond a
 * protected parameterless constructor for subclasses.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederBase.ViewModels
{
    public abstract class FeederCalculationAndResultsViewModel : ViewModelBase
    {
        protected FeederCalculationAndResultsViewModel()
        {}
    }
}
