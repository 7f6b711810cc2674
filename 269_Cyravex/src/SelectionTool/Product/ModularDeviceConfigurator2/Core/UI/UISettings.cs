/*
 * Keeps layout and display settings as static values shared by the whole application, with
 * defaults set in the field initializers. Most setters only store the value, while ZoomFactor also
 * clamps it and notifies listeners. Because a static setter cannot raise an instance event on its
 * own, it raises ZoomFactorChanged through the single Default instance.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Cyravex.Annotations;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.UI {
    public class UISettings : INotifyPropertyChanged {
        public const string MaxArticleCount = "99";
        public const string MaxConnectionPointCount = "999";

        private static GridLength _hardwareCatalogHeightDefault = new(1, GridUnitType.Star);
        private static GridLength _masterCatalogWidthDefault = new(300, GridUnitType.Star);
        /// <summary>
        /// Shared instance through which ZoomFactor raises its event, so listeners must subscribe
        /// on Default.
        /// </summary>
        private static readonly UISettings DefaultInstance = new UISettings();

         static bool _showUnplugArticles = false;

        public event Action<double>? ZoomFactorChanged;

        public static UISettings Default => DefaultInstance;

        private static bool _saveAccessoryChoice = true;
        private static double _deviceDetailsHeight = 200;
        private static double _zoomFactor = 0.9;

        public static double DeviceDetailsHeight {
            get { return _deviceDetailsHeight; }
            set { _deviceDetailsHeight = value; }
        }

        public static GridLength HardwareCatalogHeight {
            get { return _hardwareCatalogHeightDefault; }
            // Only the number is kept, and new GridLength(double) gives a pixel length, so 2*
            // becomes 2 pixels; the 300* default stays star-sized until first set.
            set { _hardwareCatalogHeightDefault = new GridLength(value.Value); }
        }

        public static GridLength MasterCatalogWidth {
            get { return _masterCatalogWidthDefault; }
            set { _masterCatalogWidthDefault = new GridLength(value.Value); }
        }

        public static bool SaveAccessoryChoice {
            get { return _saveAccessoryChoice; }
            set { _saveAccessoryChoice = value; }
        }

        public static bool ShowUnplugArticles {
            get { return _showUnplugArticles; }
            set { _showUnplugArticles = value; }
        }

        public static double ZoomFactor {
            get { return _zoomFactor; }
            set
            {
                // Values at or below 0.1 are raised to 0.1, so 0 or -1 become 0.1 while 0.5 is
                // kept.
                _zoomFactor = value <= 0.1 ? 0.1 : value;
                // Listeners receive the clamped value, not the raw input.
                Default.ZoomFactorChanged?.Invoke(_zoomFactor);
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
