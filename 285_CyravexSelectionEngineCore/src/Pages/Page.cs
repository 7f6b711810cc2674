// Page, InfoPage, IPageCollection, PageCollection: the pages of a selection master, each with the options it shows
// (missing from the first commit; the accessory selection builds them through its page referrer).
using System.Collections.ObjectModel;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;

namespace Cyravex.SelectionEngine.Core.Pages
{
    public class Page
    {
        public Page(string nameTextId, params IConfigurationPart[] options)
        {
            NameTextId = nameTextId;
            Options = options.Where(option => option != null).ToList();
        }

        public string NameTextId { get; }

        public IReadOnlyList<IConfigurationPart> Options { get; }
    }

    /// <summary>A page with a description text that is shown while the info option is on.</summary>
    public class InfoPage : Page
    {
        public InfoPage(string nameTextId, BaseBoolOption showInfoOption, string descriptionTextId, params IConfigurationPart[] options)
            : base(nameTextId, options)
        {
            ShowInfoOption = showInfoOption;
            DescriptionTextId = descriptionTextId;
        }

        public BaseBoolOption ShowInfoOption { get; }

        public string DescriptionTextId { get; }
    }

    public interface IPageCollection
    {
        ObservableCollection<Page> Pages { get; }

        Page SelectedPage { get; set; }
    }

    public class PageCollection : IPageCollection
    {
        private Page _selectedPage;

        public ObservableCollection<Page> Pages { get; } = new();

        /// <summary>The shown page; the first page while none was chosen.</summary>
        public Page SelectedPage
        {
            get => _selectedPage ?? Pages.FirstOrDefault();
            set => _selectedPage = value;
        }
    }
}
