using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.ViewModels
{
    /// <summary>
    /// Represents the view model for an accessory.
    /// </summary>
    public class AccessoryViewModel : ArticleViewModel
    {
        /// <summary>
        /// Gets the type of the accessory.
        /// </summary>
        public string AccessoryType { get; }

        /// <summary>
        /// Gets the MLFBs (order numbers) of the accessory.
        /// </summary>
        public IEnumerable<string> Mlfbs { get; }

        /// <summary>
        /// Initializes a new instance of the AccessoryViewModel class.
        /// </summary>
        public AccessoryViewModel(IEnumerable<string> mlfbs, string accessoryTypeId, Action<string> openPopupAction, ITextProvider textProvider) : base(mlfbs.FirstOrDefault(), openPopupAction)
        {
            Mlfbs = mlfbs;
            PrimaryMlfb = Mlfbs?.FirstOrDefault();
            AccessoryType = textProvider?.GetText(accessoryTypeId);

            var articleName = textProvider?.GetArticleName(PrimaryMlfb);
            var list = new List<string> { AccessoryType };
            list.AddRange(Mlfbs);
            // The article name is added only when it differs from the primary order number, so a
            // lookup that returns the number itself is not shown twice.
            if (articleName != PrimaryMlfb)
                list.Add(articleName);

            // One entry per line. For example, type "T" with order numbers A and B and article
            // name N gives "T", "A", "B", "N".
            PropertiesToDisplay = string.Join(Environment.NewLine, list);
        }
    }
}
