/*
 * Adds to the update-blocking flag a set of operations that enable or disable the software
 * articles that include, exclude or depend on a given mlfb, and that select an mlfb when its
 * combination is allowed. UpdatingRelatedArticles is a string that callers can both read and set.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software
{
    internal interface IUpdatingRelatedSoftwareArticlesViewModel
        : IUpdatingViewModel
    {
        string UpdatingRelatedArticles { get; set; }

        void DisableIncludingSoftwareArticles(string mlfb, bool disabled);
        void DisableExcludingSoftwareArticles(string mlfb, bool disabled);
        void EnableAllDependentSoftwareArticles(string mlfb, bool enabled);
        void SelectIfAllowedCombination(string mlfb, bool enabled);
    }
}
