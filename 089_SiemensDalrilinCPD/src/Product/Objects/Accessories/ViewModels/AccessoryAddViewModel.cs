using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels
{
    /// <summary>
    /// Represents the view model for adding an accessory.
    /// </summary>
    public class AccessoryAddViewModel : ArticleBaseViewModel
    {
        /// <summary>
        /// Represents the name of an accessory.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Represents the AddCommand property which is used to execute a command for adding an accessory.
        /// </summary>
        public ICommand AddCommand { get; set; }

        /// <summary>
        /// Initializes a new instance of the AccessoryAddViewModel class.
        /// </summary>
        /// <param name="nameId">The ID representing the name of the accessory.</param>
        /// <param name="addCommand">The command used to add the accessory.</param>
        /// <param name="textProvider">The text provider used to retrieve localized text.</param>
        public AccessoryAddViewModel(string nameId, ICommand addCommand, ITextProvider textProvider)
        {
            // Falls back to the raw id when there is no text provider or it returns null, so Name
            // is only null when nameId is.
            Name = textProvider?.GetText(nameId) ?? nameId;
            AddCommand = addCommand;
            // The add entry shows just its localized name, while accessory entries list their type
            // and order numbers.
            PropertiesToDisplay = Name;
        }
    }
}
