namespace Siemens.Dalrilin.CPD.Common.Models
{
    using System.Collections.Generic;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Product.LoadFeeder;

    /// <summary>
    /// Base class for infeed models.
    /// </summary>
    public abstract class InfeedBaseModel : IInfeedModel, INavigable
    {
        /// <inheritdoc cref="IInfeedModel" />
        public abstract ElectricalStandard Standard { get; }

        /// <summary>
        /// Gets the name of the infeed group.
        /// </summary>
        public string GroupName => Group?.GetName();

        /// <summary>
        /// Gets the full path of the infeed group.
        /// </summary>
        public string FullGroupPath => Group?.GetFullGroupPath(true);

        /// <summary>
        /// Gets or sets the infeed group.
        /// </summary>
        public IReadOnlyGroup Group { get; set; }

        /// <inheritdoc />
        public void NavigateTo(INavigationService navigationService)
        {
            // A null navigation service is ignored instead of throwing.
            navigationService?.Navigate(Group);
        }

        /// <summary>
        /// The collection is created once and never replaced. Derived infeeds filter it by type, so
        /// only feeders of the matching standard show up in their LoadFeeders.
        /// </summary>
        public IList<IFeederGroup> LoadFeederGroups { get; } = [];
    }
}
