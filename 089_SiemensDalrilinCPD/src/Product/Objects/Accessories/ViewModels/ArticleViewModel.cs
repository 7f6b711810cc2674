using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels
{
    /// <summary>
    /// Represents a view model for an article.
    /// </summary>
    public class ArticleViewModel : ArticleBaseViewModel
    {
        /// <summary>
        /// Gets or sets the primary MLFB (order number) of the article.
        /// </summary>
        public string PrimaryMlfb { get; set; }

        /// <summary>
        /// Gets or sets the command to open a popup for the article.
        /// </summary>
        public ICommand OpenPopupCommand { get; set; }

        /// <summary>
        /// Gets or sets the command to navigate to a device.
        /// </summary>
        public ICommand NavigateToDeviceCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the item is removable.
        /// </summary>
        public bool IsRemovable { get; set; }

        /// <summary>
        /// Gets or sets the command used to remove an item.
        /// </summary>
        public ICommand RemoveCommand { get; set; }

        /// <summary>
        /// Initializes a new instance of the ArticleViewModel class.
        /// </summary>
        /// <param name="primaryMlfb">The primary MLFB (order number) of the article.</param>
        /// <param name="openPopupAction">The action to be executed when opening a popup.</param>
        public ArticleViewModel(string primaryMlfb, Action<string> openPopupAction)
        {
            PrimaryMlfb = primaryMlfb;
            // PrimaryMlfb is read when the command runs, not when it is built, so a later change
            // to PrimaryMlfb is what the popup receives.
            OpenPopupCommand = new DelegateCommand(() =>
            {
                // openPopupAction is not checked here, so a null action only shows up when the
                // command is executed.
                openPopupAction.Invoke(PrimaryMlfb);
            });
        }
    }
}
