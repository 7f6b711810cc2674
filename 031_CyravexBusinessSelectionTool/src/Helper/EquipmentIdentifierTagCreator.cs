/*
 * Produces equipment labels for devices, articles and racks in a solution graph: a letter prefix
 * plus the lowest two-digit number not yet used. The prefix comes from the device type, or from
 * the product data of the article or rack. TagFor then scans the "EquipmentLabel" values of all
 * devices and articles in the graph for the first free number. Labels are only computed here, not
 * stored, so the caller must write a returned label to its object before asking for the next one,
 * or the same label comes back. Sub-labels for parts on a module are counted per module from "X".
 */
namespace Cyravex.Business.SelectionTool.Helper
{
    using System.Collections.Generic;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using static Cyravex.Business.SelectionTool.Model.DeviceTypes;
    using Cyravex.Business.SelectionTool.Services;

    public class EquipmentIdentifierTagCreator
    {
        #region Fields
        /// <summary>
        /// ArticleGroups starting equipment label with a K.
        /// </summary>
        private static readonly string[] ArticleGroupsWithPrefixK =
            {
                "Cpu",
                "DigitalInput",
                "DigitalOutput",
                "AnalogInput",
                "AnalogOutput",
                "S71200Module",
                "S71500Module",
                "S7300Module",
                "S7400Module",
                "ET200ALModule",
                "ET200ECOModule",
                "ET200ECOPNModule",
                "ET200ISPModule",
                "ET200MPModule",
                "ET200ProModule",
                "ET200SModule",
                "Et200SpCp",
                "ET200SPHAModule",
                "ET200SPModule"
            };


        private const string SubLabelPrefix = "X";

        private readonly IProductService _productService;

        private readonly ISolutionGraph _solutionGraph;

        #endregion

        public EquipmentIdentifierTagCreator(IProductService productService, ISolutionGraph solutionGraph)
        {
            _productService = productService;
            _solutionGraph = solutionGraph;
        }

        /// <summary>
        /// The number is padded to at least two digits, e.g. ("K", 3) gives "K03" and ("K", 100)
        /// gives "K100".
        /// </summary>
        private static string FormatLabel(string prefix, int count)
        {
            return $"{prefix}{count:D2}";
        }

        /// <summary>
        /// Values that are missing or not strings are dropped, so only string labels block a
        /// number.
        /// </summary>
        private IEnumerable<string> GetAllUsedTags()
        {
            var deviceLabels = _solutionGraph.GetIdentifiables<Device>().Select(GetEquipmentLabel);
            var articleLabels = _solutionGraph.GetIdentifiables<Article>().Select(GetEquipmentLabel);
            var allLabels = deviceLabels.Concat(articleLabels).Where(t => t != null);
            return allLabels;
        }

        private static string GetEquipmentLabel(Device device)
        {
            if (!device.ContainsKey("EquipmentLabel"))
                return null;
            return device["EquipmentLabel"] as string;
        }

        private static string GetEquipmentLabel(Article article)
        {
            if (!article.ContainsKey("EquipmentLabel"))
                return null;
            return article["EquipmentLabel"] as string;
        }

        /// <summary>
        /// A non-blank "EquipmentLabel" value in the product data wins. Otherwise an article in any
        /// listed group gets "K", and any other article gets "A".
        /// </summary>
        private string GetEquipmentLabelPrefix(Article article)
        {
            var mlfbEquipmentLabel = _productService.GetPropertyValueById(article.Mlfb, "EquipmentLabel")?.ToString();
            if (mlfbEquipmentLabel != null && !string.IsNullOrWhiteSpace(mlfbEquipmentLabel))
                return mlfbEquipmentLabel;

            var articleGroups = _productService.GetArticleGroupNames(article.Mlfb);
            var startsWithK = articleGroups.Intersect(ArticleGroupsWithPrefixK).Any();

            if (startsWithK)
                return "K";
            return "A";
        }

        /// <summary>
        /// The checks run top to bottom and the first matching device type decides; types that
        /// match none get "A".
        /// </summary>
        private static string GetEquipmentLabelPrefix(Device device)
        {
            if (Controller.All.Contains(device.DeviceTypeId))
                return "K";
            if (Ipc.GetAll().Contains(device.DeviceTypeId))
                return "K";
            if (IndustrialCommunication.GetSwitches().Contains(device.DeviceTypeId))
                return "K";
            if (device.DeviceTypeId == "IWLAN")
                return "K";
            if (Panel.GetAllPanels().Contains(device.DeviceTypeId))
                return "P";
            if (PowerSupplies.GetAll().Contains(device.DeviceTypeId))
                return "T";
            if (device.DeviceTypeId == "SignalConverters")
                return "T";
            if (device.DeviceTypeId == "ElectronicOverloadRelay")
                return "F";
            if (device.DeviceTypeId == "ThermalOverloadRelay")
                return "F";
            if (device.DeviceTypeId == "Contactor")
                return "Q";
            if (device.DeviceTypeId == "MotorStarterProtector")
                return "Q";
            return "A";
        }

        /// <summary>
        /// Devices and articles share one number space per prefix, because TagFor looks at the
        /// labels of both kinds.
        /// </summary>
        public string GetTagFor(Device device)
        {
            var prefix = GetEquipmentLabelPrefix(device);
            return TagFor(prefix);
        }

        public string GetTagFor(Article article)
        {
            var prefix = GetEquipmentLabelPrefix(article);
            return TagFor(prefix);
        }

        /// <summary>
        /// The equipment label (the "EquipmentLabel" property) of a device or article; null when it has none.
        /// </summary>
        public string GetEquipmentLabel(Cyravex.Business.Model.IBusinessObject businessObject)
        {
            // Unlike the private overloads, this reads through GetProperty and returns null for a
            // null object.
            return businessObject?.GetProperty("EquipmentLabel") as string;
        }

        /// <summary>
        /// The location part of the device's equipment identifier; null when it has none.
        /// </summary>
        public string GetEquipmentLocation(Device device)
        {
            return device?.GetProperty("EquipmentLocation") as string;
        }

        /// <summary>
        /// The unit part of the device's equipment identifier; null when it has none.
        /// </summary>
        public string GetEquipmentUnit(Device device)
        {
            return device?.GetProperty("EquipmentUnit") as string;
        }

        /// <summary>
        /// A free label for a rack, with the label prefix that the rack's product defines; null when its product
        /// defines none (the rack then keeps no label).
        /// </summary>
        public string GetTagForRack(Rack rack)
        {
            var prefix = _productService.GetPropertyValueById(rack.Mlfb, "EquipmentLabel")?.ToString();
            return string.IsNullOrWhiteSpace(prefix) ? null : TagFor(prefix);
        }

        /// <summary>
        /// A sub-label for a part plugged onto the module (a bus adapter): "X" with the lowest number that none of the
        /// module's sub-articles carries yet, e.g. "X01", then "X02".
        /// </summary>
        public string GetSubLabelTagFor(Module module)
        {
            // Only this module's sub-articles count, so each module numbers its own sub-labels
            // from X01, and gaps are filled first: used {X01, X03} gives X02.
            var usedSubLabels = new HashSet<string>(module.GetSubArticles<Article>(_solutionGraph)
                .Select(article => article.GetProperty("EquipmentSubLabel") as string)
                .Where(label => label != null));
            var n = 1;
            while (usedSubLabels.Contains(FormatLabel(SubLabelPrefix, n)))
            {
                n++;
            }

            return FormatLabel(SubLabelPrefix, n);
        }

        /// <summary>
        /// Exact, case-sensitive match against the labels of every device and article in the graph;
        /// devices are checked first.
        /// </summary>
        public bool IsTagAvailable(string tag)
        {
            if (_solutionGraph.GetIdentifiables<Device>().Any(d => GetEquipmentLabel(d) == tag))
                return false;

            return _solutionGraph.GetIdentifiables<Article>().All(a => GetEquipmentLabel(a) != tag);
        }

        /// <summary>
        /// The set of used labels is rebuilt on each call, so labels written to the graph in
        /// between are seen. With "K01", "K02" and "K04" taken, prefix "K" returns "K03".
        /// </summary>
        private string TagFor(string prefix)
        {
            var n = 1;
            var tag = FormatLabel(prefix, n);
            var allUsedTags = new HashSet<string>(GetAllUsedTags());
            while (allUsedTags.Contains(tag))
            {
                n++;
                tag = FormatLabel(prefix, n);
            }

            return tag;
        }
    }
}
