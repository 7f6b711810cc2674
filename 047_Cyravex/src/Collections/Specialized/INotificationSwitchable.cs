namespace Cyravex.Collections.Specialized
{
    /// <summary>
    /// Provides some methods and eventhandlers to receive an object's changes made via NotifyPropertyChanged(string) to control receivers behavior.
    /// </summary>
    public interface INotificationSwitchable
    {
        /// <summary>
        /// Gets or sets wether an object will send notifications to anybody who is interested or not.
        /// </summary>
        bool NotificationEnabled { get; set; }
    }
}
