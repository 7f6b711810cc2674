/*
 * Builds the data for a cloud infeed info view: a localized title and message, that message split
 * around the cloud URL so the URL can be shown as a link, and per-Mlfb article counts under the
 * infeed group. The constructor does all the work once and passes the counts on to a details view
 * model.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Infeed.CloudInfeed
{
    public class CloudInfeedInfoViewModel : ViewModelBase
    {
        public IReadOnlyList<KeyValuePair<string, int>> Articles { get; } = new ObservableCollection<KeyValuePair<string, int>>();
        public string TstCloudUrl { get; }
        public string Title { get; }
        public string Message { get; }
        public string MessagePartBeforeLink { get; }
        public string MessagePartAfterLink { get; }
        public MultipleArticlesResultDetailsViewModel? ArticlesDetails { get; set; }

        public CloudInfeedInfoViewModel(IReadOnlyExtensibleGroup infeedGroup,
                                        ITextProvider textProvider,
                                        IReadOnlyGraph graph)
        {
            ArgumentValidator.AssertNotNull(infeedGroup, nameof(infeedGroup));
            ArgumentValidator.AssertNotNull(textProvider, nameof(textProvider));
            ArgumentValidator.AssertNotNull(graph, nameof(graph));

            Title = textProvider.GetText("Cpd_CloudInfeedInfoViewTitle");
            Message = textProvider.GetText("Cpd_CloudInfeedInfoViewMessage", Constants.TstCloudUrl);

            var tstCloudIndex = Message.IndexOf(Constants.TstCloudUrl, StringComparison.Ordinal);
            // When the URL is missing (IndexOf gives -1) or sits at index 0, the whole message
            // goes into the before-link part and the link and after-link parts stay unset.
            if (tstCloudIndex > 0)
            {
                MessagePartBeforeLink = Message.Substring(0, tstCloudIndex);
                TstCloudUrl = Constants.TstCloudUrl;
                // If the URL starts at index 4 and is 20 characters long, the after-link text
                // starts at index 24.
                MessagePartAfterLink = Message[(tstCloudIndex + TstCloudUrl.Length)..];
            }
            else
            {
                MessagePartBeforeLink = Message;
            }

            // Keeps only articles whose parent group has an ancestor, as found by
            // GetAncestorWhere, with the infeed group's Id.
            var infeedArticles = graph.GetArticles().Where(a => a.GetParentGroup().GetAncestorWhere(group => group.Id == infeedGroup.Id) != null);
            // Articles sharing an Mlfb merge into one entry, so counts 2 and 3 become 5, ordered
            // by Mlfb.
            var infeedArticlesMap = from article in infeedArticles
                                    group article by article.Mlfb into articleGroup
                                    orderby articleGroup.Key
                                    select KeyValuePair.Create(articleGroup.Key, articleGroup.Sum(a => a.Count));


            // Replaces the empty initial collection, and this same instance is handed to the
            // details view model.
            Articles = new ObservableCollection<KeyValuePair<string, int>>(infeedArticlesMap);
            ArticlesDetails = new MultipleArticlesResultDetailsViewModel(Articles);
        }
    }
}
