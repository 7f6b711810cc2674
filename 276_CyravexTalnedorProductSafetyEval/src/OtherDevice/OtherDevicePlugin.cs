/*
 * Plugs safety values for a device into a host that asks for its articles, an expanded state and
 * detail or summary views. The four injected services are kept only to pass them to a new
 * SafetyValuesViewModel on every ShowDetails or ShowSummary call, so no view state is shared
 * between calls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.OtherDevice.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.OtherDevice
{
    public class OtherDevicePlugin : IOtherDevicePlugin
    {
        private readonly SafetyValuesDialogService _safetyValuesDialog;
        private readonly ICultureProvider _cultureProvider;
        private readonly ITranslatorFactory _translatorFactory;
        private readonly VdmaCollection _vdmaCollection;

        public OtherDevicePlugin(SafetyValuesDialogService safetyValuesDialog, ICultureProvider cultureProvider, ITranslatorFactory translatorFactory, VdmaCollection vdmaCollection)
        {
            _vdmaCollection = vdmaCollection;
            _safetyValuesDialog = safetyValuesDialog;
            _cultureProvider = cultureProvider;
            _translatorFactory = translatorFactory;
        }

        public IEnumerable<IReadOnlyArticle> ConfiguredArticles(IReadOnlyDevice device)
        {
            // Keeps only the device's articles that OtherDeviceAdapter.IsSafetyArticle accepts;
            // the result is lazy, so the filter runs when the caller enumerates it.
            return device.GetAllArticles().Where(OtherDeviceAdapter.IsSafetyArticle);
        }

        /// <summary>
        /// Nothing is released or stored when a view is hidden, since each view model is created
        /// anew.
        /// </summary>
        public void Hide(INotifyPropertyChanged content)
        {
        }

        public bool IsExpanded(IReadOnlyDevice device)
        {
            return true;
        }

        public INotifyPropertyChanged ShowDetails(IReadOnlyDevice device)
        {
            // Details and summary differ only in the ShowDetails flag set on the new view model.
            return new SafetyValuesViewModel(device, _translatorFactory, _safetyValuesDialog, _cultureProvider, _vdmaCollection) { ShowDetails = true };
        }

        public INotifyPropertyChanged ShowSummary(IReadOnlyDevice device)
        {
            return new SafetyValuesViewModel(device, _translatorFactory, _safetyValuesDialog, _cultureProvider, _vdmaCollection) { ShowDetails = false };
        }
    }
}
