// IOptionViewModel, IOptionViewModelFactory: the view model of one option and the factory (the WPF side, 018) that
// produces it (missing from the first commit).
namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel
{
    public interface IOptionViewModel : IDisposable
    {
        /// <summary>The id of the option the view model shows.</summary>
        Guid OptionGuid { get; }

        /// <summary>Whether the master writes this option into the saved selection.</summary>
        bool CanBePersisted { get; set; }
    }

    public interface IOptionViewModelFactory
    {
        IOptionViewModel Produce(IConfigurationPart option);
    }
}
