/*
 * Answers 808D Advanced catalog questions by reading article properties from the product service.
 * These cover PPU application area, layout, mounting position and axis limits, the PPU and
 * software group members, and how many of each CNC software license a PPU may take. The two
 * license order numbers drive the license methods, which add license counts to a PPU's basic axis
 * count and pick which license to remove first. Several interface members return fixed values such
 * as zero or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data
{
    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    internal class Sinumerik808DataProvider : ISinumerik808DataProvider, ISinumerikDataProvider, ISinumerikSearchTextProvider
    {
        /// <summary>
        /// Only these two order numbers count as CNC software licenses for axis totals, upper
        /// limits and removal priority.
        /// </summary>
        private const string SoftwareK80 = "6FC5800-0AK80-0YB0";
        private const string SoftwareK70 = "6FC5800-0AK70-0YB0";
        private readonly ILocalizationService _localizationService;
        private readonly IProductService _productService;

        public Sinumerik808DataProvider(IProductService productService, ILocalizationService localizationService)
        {
            _productService = productService;
            _localizationService = localizationService;
        }

        private bool IsSoftwareLicense(string mlfb)
        {
            return mlfb == SoftwareK70 || mlfb == SoftwareK80;
        }

        /// <summary>
        /// This is the upper limit for SoftwareK70 by PPU. Turning gives 1 when Is15X3 holds and 3
        /// when Is16X3 holds, and Milling gives 0 and 2. An area of None gives 0, and any other
        /// combination throws ArgumentOutOfRangeException.
        /// </summary>
        private int MaxSoftware(string selectedPpu)
        {
            switch (PpuApplicationArea(selectedPpu))
            {
                case Model.ApplicationArea.Turning:
                    if (Is15X3(selectedPpu))
                    {
                        return 1;
                    }

                    if (Is16X3(selectedPpu))
                    {
                        return 3;
                    }

                    break;
                case Model.ApplicationArea.Milling:
                    if (Is15X3(selectedPpu))
                    {
                        return 0;
                    }

                    if (Is16X3(selectedPpu))
                    {
                        return 2;
                    }

                    break;
                case Model.ApplicationArea.None:
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// A null or empty PPU gives 0; otherwise Milling yields 4, Turning 3 and any other area 0.
        /// </summary>
        public int BasicAxisCount(string ppu)
        {
            if (string.IsNullOrEmpty(ppu))
            {
                return 0;
            }

            switch (PpuApplicationArea(ppu))
            {
                case ApplicationArea.Milling:
                    return 4;
                case ApplicationArea.Turning:
                    return 3;
                default:
                    return 0;
            }
        }

        public string GetSearchTexts(string mcu)
        {
            ArticleText text = _localizationService.GetArticleText(mcu);
            var name = text.Name.ToLowerInvariant();
            var description = text.Description.ToLowerInvariant();
            var mlfb = mcu.ToLowerInvariant();
            // The lower-cased name, description and order number are joined without separators, so
            // "ab", "cd" and "X" give "abcdx".
            return name + description + mlfb;
        }

        public int MaximumPanelCount(string selectedPpu)
        {
            // int.MaxValue means the PPU never limits the panel count.
            return int.MaxValue;
        }

        /// <summary>
        /// Only the character at index 8 is examined, so the PPU string needs at least nine
        /// characters or indexing throws.
        /// </summary>
        public bool Is15X3(string ppu)
        {
            return ppu[8] == '3';
        }

        public bool Is16X3(string ppu)
        {
            return ppu[8] == '2';
        }

        public int MaximumAxisCount(string ppu)
        {
            return _productService.GetPropertyValueById(ppu, "MaximumAxisCount").AsInt();
        }

        /// <summary>
        /// The result is the basic axis count plus the summed counts of the license entries only.
        /// For example, a Milling PPU (4) with SoftwareK70 count 2 and SoftwareK80 count 1 gives 7.
        /// Other selected software is ignored, and an empty PPU gives 0.
        /// </summary>
        public int MaximumTotalAxisCount(FilterSoftwareModel808DA model)
        {
            if (string.IsNullOrEmpty(model.SelectedPpu))
            {
                return 0; // invalid case for softwares
            }

            var defaultModeGroup = BasicAxisCount(model.SelectedPpu);
            var cncSoftwareCount = model.SelectedSoftwareWithCount.Where(kvp => IsSoftwareLicense(kvp.Key)).Sum(kvp => kvp.Value);
            return defaultModeGroup + cncSoftwareCount;
        }

        public int ConnectedAxesCount(Device device, IEnumerable<AxisType> axisTypes,
            IMotionControlAccessorProvider motionControlAccessorProvider)
        {
            // Each axis type is first mapped to its device property key, then every accessor
            // provider's count for that key is added, so the result sums over all types and all
            // providers.
            return axisTypes.Select(AxisTypes.GetDevicePropertyKey)
                .Sum(axisType =>
                    motionControlAccessorProvider.Providers.Sum(p => p.GetConnectedAxesCount(device, axisType)));
        }

        /// <summary>
        /// SoftwareK80 is limited to one, SoftwareK70 follows the PPU table of the private
        /// overload, and any other order number allows none.
        /// </summary>
        public int MaxSoftware(string selectedPpu, string mlfb)
        {
            switch (mlfb)
            {
                case SoftwareK80:
                    return 1;
                case SoftwareK70:
                    return MaxSoftware(selectedPpu);
                default:
                    return 0;
            }
        }

        public ApplicationArea PpuApplicationArea(string ppu)
        {
            // A property value that does not parse as an ApplicationArea name maps to None, which
            // yields 0 in BasicAxisCount and MaxSoftware.
            return Enum.TryParse(_productService.GetPropertyValueById(ppu, "ApplicationArea").AsString(), out ApplicationArea applicationArea)
                ? applicationArea
                : ApplicationArea.None;
        }

        public Layout PpuLayout(string ppu)
        {
            // As with the application area, a value that does not parse falls back to None.
            return Enum.TryParse(_productService.GetPropertyValueById(ppu, "Layout").AsString(), out Layout layout)
                ? layout
                : Layout.None;
        }

        public MountingPosition PpuMountingPosition(string ppu)
        {
            return Enum.TryParse(_productService.GetPropertyValueById(ppu, "MountingPosition").AsString(), out MountingPosition mountingPosition)
                ? mountingPosition
                : MountingPosition.None;
        }

        /// <summary>
        /// Ppus and Software read two different member groups of the same article group, with
        /// edition filtering in use.
        /// </summary>
        public IEnumerable<string> Ppus()
        {
            return _productService.GetArticleGroupMembers("Sinumerik808DAdvanced", EditionsFilterMode.Use, "PhysicsProcessingUnit");
        }

        public IEnumerable<string> Software()
        {
            return _productService.GetArticleGroupMembers("Sinumerik808DAdvanced", EditionsFilterMode.Use, "Software");
        }

        public int BaseModeGroups()
        {
            // 0? because 808d adv doesn't know this concept at all.
            return 0;
        }

        public int BaseMachiningChannels()
        {
            // 0? because 808d adv doesn't know this concept at all.
            return 0;
        }

        public IEnumerable<string> CncSoftware()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<string> Controllers()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// SoftwareK80 is checked before SoftwareK70, and only entries with a count above zero
        /// qualify; when neither qualifies the result is an empty string.
        /// </summary>
        public string SoftwareWithHighestRemovePriority(SoftwareList softwareList)
        {
            string[] priorityProvider = {SoftwareK80, SoftwareK70};
            foreach (var mlfb in priorityProvider)
            {
                if (softwareList.ValuesWithCount.Any(v => v.Mlfb == mlfb  && v.Count > 0))
                {
                    return mlfb;
                }
            }

            return string.Empty;
        }

        public List<SoftwareGrouping> GetSoftwareGroupings(string selectedMotionController)
        {
            // A new empty list is created on each call, so callers never share one instance.
            return new List<SoftwareGrouping>();
        }

        public List<MachineControlPanelFilter> GetAvailableControlPanels(string selectedMotionControllerMlfb)
        {
            return new List<MachineControlPanelFilter>();
        }

        public decimal SoftwarePrice(string selectedPpu, string mlfb)
        {
            return decimal.Zero;
        }
    }
}
