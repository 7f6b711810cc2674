/*
 * Page builder base for accessory selections. Subclasses supply pages through
 * CreateAccessoryPagesInternal, which the base page-creation hook returns unchanged, so every page
 * is an AccessorySelectionPage.
 */
using Cyravex.Base.SelectionEngine;
using System.Collections.Generic;
using Cyravex.SelectionEngine.Core.Configuration.Options;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    internal abstract class AccessorySelectionPageReferrer<T> : BasePageReferrer<T> where T : AccessorySelectionConfiguration
    {
        protected abstract IEnumerable<AccessorySelectionPage> CreateAccessoryPagesInternal(T configuration);

        #region BasePageReferrer overrides

        protected override IEnumerable<Cyravex.SelectionEngine.Core.Pages.Page> CreatePagesInternal(T configuration)
        {
            return CreateAccessoryPagesInternal(configuration);
        }

        #endregion BasePageReferrer overrides
        
        /// <summary>
        /// Every page built through this helper gets the configuration's single ShowInfoOption
        /// instance, so all pages of one configuration share the same info toggle.
        /// </summary>
        protected AccessorySelectionPage Page(string pageNameTextId, string pageDescriptionTextId, T configuration, params IConfigurationPart[] options)
        {
            return new AccessorySelectionPage(pageNameTextId, pageDescriptionTextId, configuration.ShowInfoOption, options);
        }
    }
}
