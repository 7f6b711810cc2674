/*
 * Checks the configurator meta information and then builds the presenter from it. CheckMetaInfos
 * throws an IpcConfiguratorPresenterException when the meta infos, product service, locale app
 * component or ipc type is missing, and returns true otherwise. GetIpcConfiguratorPresenter runs
 * that check first and then constructs a MasterViewModel. If the constructor throws, the error is
 * logged and null is returned.
 */
using System;

using Cyravex.Logging;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter
{
  internal class IpcConfiguratorPresenterFactory
  {
    private static bool CheckMetaInfos(IpcConfiguratorMetaInfos metaInfos)
    {
      if (metaInfos == null) throw new IpcConfiguratorPresenterException("Could not load ipc configurator.", new ArgumentNullException(nameof(metaInfos)));
      if (metaInfos.ProductService == null) throw new IpcConfiguratorPresenterException("Could not load ipc configurator.", new Exception("product service not set."));
      if (metaInfos.LocaleAppComponent == null) throw new IpcConfiguratorPresenterException("Could not load ipc configurator.", new Exception("locale app component not set."));
      if (metaInfos.IpcType == null) throw new IpcConfiguratorPresenterException("Could not load ipc configurator.", new Exception("ipc service not set."));
      return true;
    }

    public static IIpcConfiguratorPresenter GetIpcConfiguratorPresenter(IpcConfiguratorMetaInfos metaInfos)
    {
      // CheckMetaInfos throws instead of returning false, so validation errors reach the caller
      // unlogged; only constructor failures below are logged and turned into null.
      if (!CheckMetaInfos(metaInfos)) return null;
      try
      {
        return new MasterViewModel(metaInfos);
      }
      catch (Exception ex)
      {
        // The method is static, so a new factory instance is created just to be the first argument
        // to GLog.Error.
        GLog.Error(new IpcConfiguratorPresenterFactory(), new IpcConfiguratorPresenterException("Could not create IPC configurator. See at inner exception.", ex));
        return null;
      }
    }
  }
}
