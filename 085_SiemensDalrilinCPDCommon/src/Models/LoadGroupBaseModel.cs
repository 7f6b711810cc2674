namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin;

    /// <summary>
    /// Base model class for Load Groups.
    /// </summary>
    public class LoadGroupBaseModel : INavigable, IFeederGroup
    {
        /// <inheritdoc />
        public void NavigateTo(INavigationService navigationService)
        {
            // Navigation without a service does nothing.
            navigationService?.Navigate(Group);
        }

        /// <inheritdoc />
        public string GroupName => Group?.GetName();

        /// <inheritdoc />
        public IReadOnlyGroup Group { get; set; }
    }
}
