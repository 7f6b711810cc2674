/*
 * Read-only header content for a feeder configuration page, meaning a fixed image plus a title and
 * description resolved from text ids.
 */
using System.Globalization;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederBase.ViewModels
{
    public class FeederConfigPropertiesViewModel : ViewModelBase
    {
        /// <summary>
        /// The image is loaded once per instance from a fixed path, resolved relative to this type.
        /// </summary>
        public object Image { get; } = ImageHelper.GetGraphic("Images/P_IC01_XX_00684J.jpg", typeof(FeederConfigPropertiesViewModel));

        public string Title { get; }

        public string Description { get; }

        public FeederConfigPropertiesViewModel(IReadOnlyGroup group, ICpdServiceContainer services, string idTitle, string idDescr)
        {
            ArgumentValidator.AssertNotNull(() => group);
            ArgumentValidator.AssertNotNull(() => services);

            // The culture is read once, so Title and Description keep the language that was
            // current at construction and do not follow later culture changes.
            CultureInfo culture = services.Backend.CultureProvider.GetCurrentCulture();

            Title = TextProvider.GetText(idTitle, culture);
            Description = TextProvider.GetText(idDescr, culture);
        }
    }
}
