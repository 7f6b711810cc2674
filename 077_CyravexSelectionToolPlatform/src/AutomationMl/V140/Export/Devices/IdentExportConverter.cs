/*
 * Exports devices containing an article from one of eight article groups as a single rack that
 * holds one module item. CreateDevice and GetRackDeviceItems both look up that article through
 * GetSupportedArticle. Without one, no device is created and no rack items are returned.
 */
#region Used namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

#endregion

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices
{
    internal class IdentExportConverter : ExportConverterBase
    {
        /// <summary>
        /// Name and rack number shared by every rack item this converter creates.
        /// </summary>
        private const string CentralRackName = "Rack";
        private const int CentralRackNumber = 0;

        #region CTORs

        public IdentExportConverter(
            ISolutionGraph solutionGraph,
            IProductService productService,
            IEquipmentIdentifierService equipmentIdentifierService,
            ExportState state)
            : base(solutionGraph, productService, equipmentIdentifierService, state)
        {
        }

        #endregion

        #region Idnt200 Specific

        /// <returns>
        /// An IDevice or NULL if this should not be created.
        /// </returns>
        public override IDevice CreateDevice(Device device)
        {
            // Only devices with a supported article are handed to the base implementation.
            var art = GetSupportedArticle(device);

            return null != art
                ? base.CreateDevice(device)
                : null;
        }

        private IDeviceItem CreateRackItem(IArticle article)
        {
            // AutomationML 1.4.0 - §16.2.4: A rack is described by a DeviceItem in every case
            var rackItem = AutomationMlFactory.CreateDeviceItem(CentralRackName);

            // AutomationML 1.4.0 - §7.5.5: "PositionNumber" describes the position (order) in a rack!
            // A constant rack number is used.
            AutomationMlAttributesHelper.AddRackPropertyValues(ProductService, article.Mlfb, CentralRackNumber, rackItem);
            // The type identifier is only set when one can be derived for the Mlfb; otherwise the
            // item keeps what the factory and attribute helper gave it.
            var typeIdentifier = AutomationMlStructureHelper.GetAmlRackTypeIdentifier(article.Mlfb, ProductService);
            if (!string.IsNullOrEmpty(typeIdentifier))
            {
                rackItem.TypeIdentifier = typeIdentifier;
            }

            return rackItem;
        }

        /// <summary>
        /// Builds one rack at number 0 with the supported article as its only module, accessories
        /// included. The same article lookup as in CreateDevice is repeated here, so a device
        /// without such an article yields an empty sequence.
        /// </summary>
        protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
        {
            var article = GetSupportedArticle(device);
            if (null == article)
                return Array.Empty<IDeviceItem>();

            var rackItem = CreateRackItem(article);
            var moduleItem = CreateModuleItem(device, article);

            AddAccessories(device, article, moduleItem);
            rackItem.AddElement(moduleItem);

            return rackItem.Yield<IDeviceItem>();
        }

        /// <summary>
        /// Picks the first of the device's articles, in the order the solution graph returns them,
        /// that belongs to any of the listed groups; null when none does.
        /// </summary>
        private Article GetSupportedArticle(Device device) =>
            SolutionGraph.GetArticles(device).FirstOrDefault(art =>
                              ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderMv440")
                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderMv420")
                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "CommunicationModuleAsm456")
                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf680")
                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf685")
                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf200")
                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf300")
                              || ProductService.IsMemberOfArticleGroup(art.Mlfb, "ReaderRf600"));

        #endregion
    }
}
