/*
 * Presents the sizer configurator module. On refresh it scans the uninstall registry entries for
 * an installed sizer, remembers its executable path, registry key and version, and creates the two
 * commands; reset drops the commands. The configure command runs a round trip: it ensures an
 * executable path, writes the device's stored or basis configuration into a temporary project
 * file, starts the sizer on it, then unpacks and deserializes the result and creates the devices
 * and articles in the solution. The enablement properties read the remembered path and version, so
 * they reflect the last refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.IO.Zip;
using Cyravex.Logging;
using Cyravex.Talnedor.Product.SizerConfigurator.Helpers;
using Cyravex.Talnedor.Product.SizerConfigurator.Models;
using Cyravex.Windows.Prism;
using Cyravex.Text;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Win32;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Talnedor.Product.SizerConfigurator.ViewModels
{
    public class SizerConfiguratorViewModel : ModuleViewModelBase
    {
        public const string ApplicationModuleName = "SizerConfigurator";

        private readonly SizerConfiguratorModel _sizerModel;
        /// <summary>
        /// Install location remembered from a registry entry whose name contains DATABASE;
        /// GetInstallLocation falls back to it when the product entry has none.
        /// </summary>
        private string _installLocation;
        private string _sizerConfiguration;
        private string _sizerPath;
        private string _sizerRegistryKey;
        private double _sizerVersion;


        public SizerConfiguratorViewModel(SizerConfiguratorModel sizerModel) : base(ApplicationModuleName)
        {
            _sizerModel = sizerModel;
        }

        /// <summary>
        /// False when the version check fails, and also when any start parameter contains the
        /// marker text below, even if a new enough sizer is installed.
        /// </summary>
        public bool IsSizerEnabled
        {
            get
            {
                if(_sizerModel.AppSetting.StartParameter != null)
                {
                    var isProjectIndustryPortal = _sizerModel.AppSetting.StartParameter.Any((item) => item.Contains("siemensindustryconfiguration"));
                    return IsSizerInCorrectVersion && !isProjectIndustryPortal;
                }
                return IsSizerInCorrectVersion;
            }
        }
        public bool IsSizerInCorrectVersion
        {
            get
            {
                // A missing or deleted executable makes the version irrelevant; otherwise the
                // parsed version must be at least 3.13, so 3.12 gives false and 3.13 or 4.0 gives
                // true.
                if(string.IsNullOrEmpty(_sizerPath) || !File.Exists(_sizerPath))
                {
                    return false;
                }
                return _sizerVersion >= 3.13;
            }
        }
        public bool IsSizerInstalled
        {
            get { return !string.IsNullOrEmpty(_sizerPath) && File.Exists(_sizerPath); }
        }
        public bool SizerWithNetworkConnection
        {
            get { return SizerHelper.IsSizerWithNetworkConnection(_sizerModel.SolutionGraph, _sizerModel.StateMachineClientBusiness); }
        }
        public DelegateCommand StartSizerConfigCommand { get; private set; }

        public DelegateCommand StartSizerHyperlinkCommand { get; private set; }


        private void CreateAndSetSizerBasisConfiguration(IGraphElement device, string tempFolderPath)
        {
            // A device that already carries a configuration keeps it; only a device without one
            // gets a basis configuration built from the app settings, zipped and encrypted in the
            // temporary folder.
            _sizerConfiguration = device.GetProperty("SizerConfiguration") as string;
            if (_sizerConfiguration != null)
            {
                return;
            }

            SizerHelper.CreateBasisSizerConfigurationXml(tempFolderPath, _sizerModel.AppSetting);
            SizerHelper.CreateSizerBasisConfigurationZip(tempFolderPath, _sizerModel.ZipService);
            _sizerConfiguration = SizerHelper.GetEncryptedBasisSizerConfiguration(tempFolderPath);
        }

        /// <summary>
        /// Prefers the entry's own InstallLocation and uses the remembered one only when the entry
        /// has none. With remembered X and entry Y the result is Y; with an empty entry value it is
        /// X; with x it is X, since the two differ only in case.
        /// </summary>
        private string GetInstallLocation(RegistryKey productKey)
        {
            var currentInstallLocation = Convert.ToString(productKey.GetValue("InstallLocation"));
            if (string.IsNullOrEmpty(_installLocation))
            {
                return currentInstallLocation;
            }

            if (string.IsNullOrEmpty(currentInstallLocation))
            {
                return _installLocation;
            }

            if (string.Equals(_installLocation, currentInstallLocation,
                    StringComparison.InvariantCultureIgnoreCase))
            {
                return _installLocation;
            }

            return currentInstallLocation;
        }

        private Tuple<Device, Project> GetSizerDeviceAndProject(Device sizerDevice)
        {
            var projectContainingSizer = _sizerModel.SolutionGraph.GetProject(sizerDevice);
            return new Tuple<Device, Project>(sizerDevice, projectContainingSizer);
        }

        /// <summary>
        /// The caller rejects an empty or non-existent file name, so a cancelled selection ends the
        /// command.
        /// </summary>
        private string GetSizerExePath()
        {
            var dialog = _sizerModel.DialogService.CreateOpenFileDialog("exe", string.Empty);
            dialog.ShowDialog();
            return dialog.FileName;
        }

        private void OnStartSizerConfigExecute()
        {
            // When the registry scan found no executable, or it was removed since, the user picks
            // one; the choice stays in the field for later runs.
            if (!File.Exists(_sizerPath))
            {
                _sizerPath = GetSizerExePath();
            }

            if (string.IsNullOrEmpty(_sizerPath) || !File.Exists(_sizerPath))
            {
                return;
            }

            var tempFolderPath = SizerHelper.CreateAndGetTempFolder();
            var sizerDevice = SizerHelper.GetSizerDeviceProject(_sizerModel.SolutionGraph, _sizerModel.StateMachineClientBusiness);
            if (sizerDevice == null)
            {
                return;
            }

            CreateAndSetSizerBasisConfiguration(sizerDevice, tempFolderPath);
            // The temporary project file is named after the device with the .sztst extension, and
            // this same path feeds every later step.
            var sizerProjectPath = Path.Combine(tempFolderPath, sizerDevice.Name + ".sztst");
            if (!SizerHelper.DecodeConfigurationToSizerProject(sizerProjectPath, _sizerConfiguration))
            {
                return;
            }

            // Statistics are recorded twice: with an empty article list before the sizer starts,
            // and with the articles from the returned configuration after they are created.
            SizerHelper.SetSizerStats(_sizerModel.StatisticService, true, new List<Article>());
            if (!SizerHelper.StartSizer(sizerProjectPath, _sizerPath))
            {
                return;
            }

            if (!SizerHelper.UnpackConfigurationFile(sizerProjectPath, _sizerModel.ZipService))
            {
                return;
            }

            var configuration = SizerHelper.DeserializeConfigurationFile(sizerProjectPath, _sizerModel.IndustryConfigurationService);
            if (configuration == null)
            {
                return;
            }

            var deviceProject = GetSizerDeviceAndProject(sizerDevice);
            SizerHelper.CreateDevicesAndArticlesInSolution(configuration, sizerProjectPath, deviceProject);
            if (!SizerHelper.ClearAndDeleteFolder(tempFolderPath))
            {
                GLog.Warning("Sizer could not delete directory " + tempFolderPath + " due to locked files or similar errors", this);
            }

            SizerHelper.SetSizerStats(_sizerModel.StatisticService, false, configuration.GetIdentifiables<Article>());
        }

        private void OnStartSizerHyperlinkExecute()
        {
            try
            {
                ProcessHelper.StartProcess(TextProvider.GetText("Sizer.SizerHyperLink"));
            }
            catch (Exception ex)
            {
                GLog.Warning(this, new Exception($"Could not start url", ex));
            }
        }

        /// <summary>
        /// The 32-bit view under Wow6432Node is searched first; the native uninstall key is
        /// searched only when that yields no executable path. Commands are recreated on every
        /// refresh.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            SetSizerInfoFromRegistry("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
            if (string.IsNullOrEmpty(_sizerPath))
            {
                SetSizerInfoFromRegistry("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
            }

            RaisePropertyChanged(nameof(SizerWithNetworkConnection));

            RegistCommands();
        }

        private void RegistCommands()
        {
            StartSizerConfigCommand = new DelegateCommand(OnStartSizerConfigExecute);
            StartSizerHyperlinkCommand = new DelegateCommand(OnStartSizerHyperlinkExecute);
        }

        public override void Reset()
        {
            base.Reset();
            UnregistCommands();
        }

        /// <summary>
        /// Turns null fields into empty strings before each entry is tried; values set by an
        /// earlier entry are kept.
        /// </summary>
        private void ResetPathAndRegistryKey()
        {
            if (_sizerRegistryKey == null)
            {
                _sizerRegistryKey = string.Empty;
            }

            if (_sizerPath == null)
            {
                _sizerPath = string.Empty;
            }
        }

        private void SetSizerInfoFromRegistry(string key)
        {
            var localKey = Registry.LocalMachine.OpenSubKey(key);
            if (localKey == null)
            {
                return;
            }

            GLog.Warning("Start: Reading registry.", this);
            // Subkeys that fail to open are skipped; the loop stops at the first entry
            // TryInitializeSizerFields accepts.
            var validProducts = localKey.GetSubKeyNames()
                .Select(keyName => localKey.OpenSubKey(keyName))
                .Where(productKey => productKey != null);

            foreach (var productKey in validProducts)
            {
                ResetPathAndRegistryKey();
                if (TryInitializeSizerFields(productKey))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Accepts an entry only when its display name contains SIZER in any case, it is not a
        /// DATABASE entry, it has a display version and an install location can be found. A
        /// DATABASE entry is rejected but leaves its install location behind, so the fallback
        /// applies only when it is enumerated before the main entry. Any exception is logged and
        /// counts as rejection.
        /// </summary>
        private bool TryInitializeSizerFields(RegistryKey productKey)
        {
            try
            {
                // Convert.ToString turns a missing value into an empty string, so an entry without
                // a display name is rejected instead of throwing.
                var productName = Convert.ToString(productKey.GetValue("DisplayName")).ToUpper();
                if (!productName.Contains("SIZER".ToUpper()))
                {
                    return false;
                }

                if (productName.Contains("Database".ToUpper()))
                {
                    _installLocation = Convert.ToString(productKey.GetValue("InstallLocation"));
                    return false;
                }

                var productVersion = Convert.ToString(productKey.GetValue("DisplayVersion"));
                if (string.IsNullOrEmpty(productVersion))
                {
                    GLog.Warning("Product-Version is empty", this);
                    return false;
                }

                var installLocation = GetInstallLocation(productKey);
                if (string.IsNullOrEmpty(installLocation))
                {
                    GLog.Warning("Install-Location is empty", this);
                    return false;
                }

                _sizerRegistryKey = productKey.Name;
                _sizerPath = Path.Combine(installLocation, "bin\\u7wsifax.exe");
                _sizerVersion = SizerHelper.GetSizerVersion(productVersion);

                return true;
            }
            catch (Exception exception)
            {
                GLog.Error(this, new Exception(" Sizer entry in Windows Registry is corrupted", exception));
                GLog.Warning($"Sizer found in registry under key: {_sizerRegistryKey}, Sizer.exe found under {_sizerPath}," +
                             $"Sizer-Version from registry is {_sizerVersion}", this);
            }

            return false;
        }

        private void UnregistCommands()
        {
            StartSizerConfigCommand = null;
            StartSizerHyperlinkCommand = null;
        }
    }
}
