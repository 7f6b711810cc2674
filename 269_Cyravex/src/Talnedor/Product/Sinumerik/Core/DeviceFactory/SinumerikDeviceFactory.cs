/*
 * Creates and populates a Sinumerik device of the type fixed at construction. CreateDeviceInternal
 * lets the base class create the device and reads the type's BasicMlfb property from the product
 * service. When that property is set, it adds the article and sets default filter properties for
 * the 828D and 808D types. Articles enter only through AddArticle(string), which accepts an Mlfb
 * only if the type's data provider lists it as a controller or Ppu, and places it in the device's
 * Ppu container. The rack, accessory and CreateArticle paths throw NotSupportedException.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using ApplicationArea = Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model.ApplicationArea;
using SoftwarePackage = Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model.SoftwarePackage;
using ArticleListItem = Cyravex.Talnedor.Product.Sinumerik.Core.Model.ArticleListItem;
using Cyravex.Talnedor.Product.Sinumerik.Core.Helper;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.DeviceFactory
{
    /// <inheritdoc />
    /// <summary>
    /// The Sinumerik device factory.
    /// </summary>
    internal class SinumerikDeviceFactory : DeviceFactoryBase
    {
        private readonly IProductService                      _productService;
        private readonly MotionControllerService              _motionControllerService;
        private readonly ISinumerikDataProviderFactory _dataProviderFactory;

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="solutionGraph">The solution graph</param>
        public SinumerikDeviceFactory(ISolutionGraph solutionGraph,
                                      string deviceType,
                                      IProductService productService,
                                      IMotionControlAccessorProvider motionControlAccessorProvider,
                                      ISinumerikDataProviderFactory sinumerikDataProviderFactory) : base(solutionGraph, false)
        {
            _productService         = productService;
            _dataProviderFactory     = sinumerikDataProviderFactory;
            // The service is created here rather than injected and is bound to the SolutionGraph
            // property inherited from the base class.
            _motionControllerService = new MotionControllerService(SolutionGraph, productService);
            DeviceType               = deviceType;
        }

        protected override string DeviceType { get; }

        /// <inheritdoc />
        /// <summary>
        /// Adds an accessory to a parent article
        /// </summary>
        /// <param name="parent">The parent article</param>
        /// <param name="mlfb">The mlfb of the accessory article</param>
        /// <param name="deviceType"></param>
        protected override void AddAccessory(Article parent, string mlfb, string deviceType)
        {
            throw new NotSupportedException();
        }


        /// <inheritdoc />
        /// <summary>
        /// Add an article to the device
        /// </summary>
        /// <param name="mlfb">Mlfb of the article to add</param>
        /// <returns></returns>
        public override Article AddArticle(string mlfb)
        {
            // A rejected Mlfb returns null instead of throwing, so callers must check the result.
            if (!CanAddArticle(mlfb))
            {
                return null;
            }

            // An existing Ppu container is reused, so repeated calls target the same container
            // instead of creating another one.
            var container1 = ArticleContainerHelper.GetOrCreateContainer(SolutionGraph, Device, "Ppu");
            return _motionControllerService.CreateOrChangePpu(container1, mlfb, Device);
        }

        /// <inheritdoc />
        public override Article AddArticle(Rack rack, string slotName, string mlfb)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public override bool CanAddArticle(string articleMlfb)
        {
            // A new data provider is built on every call; a DeviceType the provider factory does
            // not know throws ArgumentException here.
            var provider = _dataProviderFactory.CreateSinumerikDataProvider(DeviceType);

            // Matching is exact string equality against the controllers and Ppus combined.
            return provider.Controllers().Concat(provider.Ppus()).Contains(articleMlfb);
        }

        protected override Article CreateArticle(string mlfb, String deviceType)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public override Device CreateDeviceInternal(Project project, string name)
        {
            // Device must be assigned before AddArticle runs, because AddArticle and the container
            // helper read it.
            Device = base.CreateDeviceInternal(project, name);

            // A missing or empty BasicMlfb returns the bare device, with no article and no filter
            // defaults.
            var mlfb = _productService.GetArticlePropertyValue(Device.DeviceTypeId, "BasicMlfb").AsString(null);
            if (string.IsNullOrEmpty(mlfb))
            {
                return Device;
            }

            // The return value is ignored, so a BasicMlfb the provider does not list adds nothing,
            // yet the filter defaults below are still set.
            AddArticle(mlfb);
            // Only these two types get defaults: the 828D gets Turning and Sw24X, and the 808D
            // gets Milling from its own ApplicationArea enum. SinumerikOne and SinumerikMc get
            // none.
            if (DeviceType == "Sinumerik828D")
            {
                Device.SetProperty("Filter.ApplicationArea", ApplicationArea.Turning.ToString());
                Device.SetProperty("Filter.SoftwarePackage", SoftwarePackage.Sw24X.ToString());
            } 
            else if (DeviceType == "Sinumerik808DAdvanced")
            {
                Device.SetProperty("Filter.ApplicationArea", Sinumerik808DAdvanced.MotionControl.Model.ApplicationArea.Milling.ToString());
            }
            return Device;
        }
    }
}
