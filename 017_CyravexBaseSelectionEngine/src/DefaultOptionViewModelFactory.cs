// DefaultOptionViewModelFactory: the view models of a selection that runs without a screen (its result is read, its
// pages are not shown): the engine's own view models for the kinds of option it knows (missing from the first commit).
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;

namespace Cyravex.Base.SelectionEngine;

public class DefaultOptionViewModelFactory : IOptionViewModelFactory
{
    /// <summary>The view model of the option; null for a kind that needs none to run (the master skips it).</summary>
    public IOptionViewModel Produce(IConfigurationPart option)
    {
        return option switch
        {
            ICollectionOption collection => new ListOptionViewModel(collection, this),
            IValueOption<int> number => new IntOptionViewModel(number),
            IValueOption<string> text => new StringOptionViewModel(text),
            _ => null
        };
    }
}
