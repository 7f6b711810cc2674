/*
 * Keeps one device and its collaborators and builds a persistence object for a device-type string.
 * CreatePersistence maps four exact type names to the typed create methods, and each call returns
 * a new instance. Any other string throws ArgumentException, including one that differs only in
 * letter case. The nullable collaborators are forwarded as null when absent; PersistenceMc hands
 * them to PersistenceBase, which resolves them from the service locator.
 */
using System;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class PersistenceFactory : IPersistenceFactory
    {
        private readonly Device                            _device;
        private readonly ISolutionGraph                    _solutionGraph;
        /// <summary>
        /// In this class only CreatePersistence808D uses _dataProviderFactory. The other create
        /// methods do not pass it on.
        /// </summary>
        private readonly ISinumerikDataProviderFactory     _dataProviderFactory;
        private readonly ILocalizationService              _localizationService;
        private readonly IMotionControlAccessorProvider     _motionControlAccessorProvider;
        /// <summary>
        /// These three may be null and are passed through unchanged. This class does not resolve
        /// them.
        /// </summary>
        private readonly ISolutionGraphAppComponent?       _solutionGraphAppComponent;
        private readonly IProductService?                  _productService;
        private readonly IMessenger?                       _messenger;

        public PersistenceFactory
            (Device device, ISolutionGraph solutionGraph, IMotionControlAccessorProvider motionControlAccessorProvider, ISinumerikDataProviderFactory dataProviderFactory, ILocalizationService localizationService,
             ISolutionGraphAppComponent? solutionGraphAppComponent = null, IProductService? productService = null, IMessenger? messenger = null)
        {
            _device = device;
            _solutionGraph = solutionGraph;
            _motionControlAccessorProvider = motionControlAccessorProvider;
            _dataProviderFactory = dataProviderFactory;
            _localizationService = localizationService;
            _solutionGraphAppComponent = solutionGraphAppComponent;
            _productService = productService;
            _messenger = messenger;
        }


        /// <summary>
        /// For example, "SinumerikMc" returns a new PersistenceMc, while "sinumerikmc" or an empty
        /// string reaches the default arm and throws.
        /// </summary>
        public IPersistence CreatePersistence(string deviceType)
        {
            return deviceType switch
                   {
                       "Sinumerik808DAdvanced" => CreatePersistence808D(),
                       "Sinumerik828D"         => CreatePersistence828D(),
                       "SinumerikOne"          => CreatePersistenceOne(),
                       "SinumerikMc"           => CreatePersistenceMc(),
                       _                       => throw new ArgumentException(),
                   };
        }

        public IPersistence808D CreatePersistence808D()
        {
            // A fresh 808 data provider is created from the injected factory on every call, in
            // addition to the collaborators the other create methods pass.
            return new Persistence808D(_device, _solutionGraph, _dataProviderFactory.CreateSinumerik808DataProvider(), _motionControlAccessorProvider, _localizationService, _solutionGraphAppComponent, _productService, _messenger);
        }

        public IPersistence828D CreatePersistence828D()
        {
            return new Persistence828D(_device, _solutionGraph, _motionControlAccessorProvider, _localizationService, _solutionGraphAppComponent, _productService, _messenger);
        }

        public IPersistenceMc CreatePersistenceMc()
        {
            // PersistenceMc and PersistenceOne take the localization service before the accessor
            // provider, the reverse of the 828D constructor. Check the argument order when
            // changing these calls.
            return new PersistenceMc(_device, _solutionGraph, _localizationService, _motionControlAccessorProvider, _solutionGraphAppComponent, _productService, _messenger);
        }

        public IPersistenceOne CreatePersistenceOne()
        {
            return new PersistenceOne(_device, _solutionGraph, _localizationService, _motionControlAccessorProvider, _solutionGraphAppComponent, _productService, _messenger);
        }
    }
}
