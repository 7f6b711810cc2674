/*
 * Turns a selected device into printable property pages for the print pipeline. GetPrintData
 * accepts only a Device and hands it to CreateDevicePrintObjects, which gathers three sources: the
 * basis page from GetBasisDeviceOptions, the property items the type-specific filter returns, and
 * the motion control and safety items from MotionControlProperties. The property items are
 * converted into print objects, placed after the basis page, and each page gets the header logo
 * bytes. When none of the sources yields anything, GetPrintData returns a null PrintData rather
 * than an empty one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.SelectionTool.Printing.ValueObjects;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using Cyravex.Talnedor.Base;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Properties;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
using Cyravex.Windows.Prism.Popup;
using Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Text;
using Cyravex.Text;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Talnedor.Product.ProjectDeviceProperties.Printing;

internal class DevicePropertiesPrintProvider(
    IEquipmentIdentifierService equipmentIdentifierService,
    ITextAppComponent textAppComponent,
    IProductService productService,
    ISolutionGraph solutionGraph,
    IConfiguration configuration,
    IMotionControlAccessorProvider motionControlAccessorProvider,
    IDevicePropertyFilterFactory devicePropertyFilterFactory)
    : ISingleContentPrintProvider
{
    /// <summary>
    /// Kept as a field because GetPrintData and CreateDevicePrintObjects take a
    /// ProviderConfiguration parameter that is also named configuration. That parameter hides the
    /// constructor parameter inside those methods, so the field is how they reach the application
    /// configuration for the template path.
    /// </summary>
    private readonly IConfiguration _configuration = configuration;

    /// <inheritdoc />
    public string DefaultReportNameTextId { get; }

    /// <inheritdoc />
    public string ProviderId => "DeviceProperties";

    /// <inheritdoc />
    public int Sorting => 2;

    /// <inheritdoc />
    public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
    {
        // Any other target, null included, gives a completed task holding null instead of an
        // exception.
        if (printTarget is not Device device)
        {
            return Task.FromResult<PrintData>(null);
        }

        // Copying into a list runs the iterator once, so the emptiness check and the PrintData see
        // the same objects.
        var devicePrintObject = new List<DevicePropertiesPrintObject>(CreateDevicePrintObjects(device, configuration));
        if (!devicePrintObject.Any())
        {
            return Task.FromResult<PrintData>(null);
        }

        var templatePath = PrintingHelper.GetTemplatePath(_configuration, "DevicePropertiesData");

        return Task.FromResult(new PrintData(devicePrintObject, "DevicePropertiesData", templatePath));
    }

    /// <summary>
    /// True as soon as one Device is among the sources, and false for an empty source set.
    /// </summary>
    public bool CanPrint(IEnumerable<object> sources)
    {
        return sources.OfType<Device>().Any();
    }

    /// <inheritdoc />
    public bool IsDefaultSelected(IEnumerable<object> sources)
    {
        // Returns true for every source set, so the device page always starts out selected when it
        // is offered.
        return true;
    }

    private IEnumerable<DevicePropertiesPrintObject> CreateDevicePrintObjects(Device currentDevice, ProviderConfiguration configuration)
    {
        // The filter is chosen by the device type, and the same DeviceTypeId also picks the device
        // family passed to it below.
        var service = devicePropertyFilterFactory.GetDevicePropertyFilter(currentDevice.DeviceTypeId);

        DeviceFamily deviceFamily = productService.GetDeviceFamily(currentDevice.DeviceTypeId);

        DevicePropertiesPrintObject deviceBasisProperties = GetBasisDeviceOptions(currentDevice, configuration);
        // ToList runs the lazy MotionControlProperties iterator here, so SetCurrentValue writes
        // the current values onto the items even if an early return follows.
        List<PropertyGridItem> dspProperties = MotionControlProperties(currentDevice).ToList();

        IList<PropertyGridItem> otherProperties = service.GetFilteredPropertyItems(deviceFamily,
                                                                                  currentDevice,
                                                                                  productService,
                                                                                  equipmentIdentifierService);

        // A null list from the filter ends the work here. Only the basis page can be printed, and
        // only when author properties filled its rows, so any motion control or safety items found
        // above are dropped.
        if (otherProperties == null)
        {
            // No other properties, not a motion control device => the device is not configurable so nothing can be printed.
            return deviceBasisProperties.DevicePropertiesObjects.Any() ? [deviceBasisProperties] : Enumerable.Empty<DevicePropertiesPrintObject>();
        }
        // There are no other properties. Nevertheless MC properties could be printed.
        if (!deviceBasisProperties.DevicePropertiesObjects.Any() && !dspProperties.Any() && !otherProperties.Any())
        {
            // Reached only when the basis rows, the motion control items and the filtered items
            // are all empty. If any one of them has content, printing goes on, for example with
            // author properties off and two safety items found.
            return Enumerable.Empty<DevicePropertiesPrintObject>();
        }

        // Motion control and safety items go after the filtered items, so they print after them.
        otherProperties = otherProperties.Concat(dspProperties).ToList();

        IEnumerable<DevicePropertiesPrintObject> devicePropertiesPrintObjects
            = PrintHelper.ConvertDeviceProperties(otherProperties, textAppComponent);

        // The basis page always comes first, even when its row list is empty, so its title and
        // device label still head the output. Union drops any later object that is equal to one
        // already taken.
        List<DevicePropertiesPrintObject> deviceProperties =
            new[] {deviceBasisProperties}.Union(devicePropertiesPrintObjects)
                                         .ToList();

        foreach (DevicePropertiesPrintObject printObject in deviceProperties)
        {
            // Every page, including the basis page, gets the same header logo bytes.
            printObject.HeaderLogoBytes = PrintObjectWithSiemensHeader.GetSiemensHeaderBytes();
        }

        return deviceProperties;
    }




    /// <summary>
    /// Yields the motion control items when MotionEnabled is truthy and then the safety items when
    /// Failsafe is truthy, both built on one shared wrapper. Items with an unprintable ValueType
    /// are skipped, and each remaining item is given the device's stored value before it is
    /// yielded. The iterator is lazy, so this work happens only when the caller enumerates it.
    /// </summary>
    private IEnumerable<PropertyGridItem> MotionControlProperties(Device currentDevice)
    {
        CpuAssistantServiceDummy serviceDummy = new CpuAssistantServiceDummy(productService, motionControlAccessorProvider);
        IEnumerable<PropertyGridItem> result = MotionControlEnabled(currentDevice)
                   ? new MotionControlProperties(currentDevice, serviceDummy).GetProperties()
                                                      .Select(i => i.PropertyInternal)
                   : Enumerable.Empty<PropertyGridItem>();
        IEnumerable<PropertyGridItem> sSafetyProperties = FailsafeEnabled(currentDevice)
                                                               ? new SafetyProperties(currentDevice, serviceDummy).GetProperties()
                                                                   .Select(i => i.PropertyInternal)
                                                               : Enumerable.Empty<PropertyGridItem>();

        var items = result.Concat(sSafetyProperties).Where(ShouldPropertyBePrinted);

        foreach (PropertyGridItem item in items)
        {
            //The CurrentValue is null in the MC, because it's designed for b2b, not for PCM
            //Therefore we need to set the CurrentValue manually
            SetCurrentValue(item, currentDevice);
            yield return item;
        }
    }

    private static bool MotionControlEnabled(Device device)
    {
        return ObjectExtension.IsTruthy(device.GetProperty("MotionEnabled"));
    }
    private static bool FailsafeEnabled(Device device)
    {
        return ObjectExtension.IsTruthy(device.GetProperty("Failsafe"));
    }

    /// <summary>
    /// Equals is called on ValueType, so it must not be null here. The match is exact and
    /// case-sensitive, so only these two spellings are excluded.
    /// </summary>
    private static bool ShouldPropertyBePrinted(PropertyGridItem property)
    {
        // the MultiHeader and Link are currently not supported by the print behavior.
        bool isMultiHeader = property.ValueType.Equals("MultiHeader");
        bool isLink = property.ValueType.Equals("TextWithHyperLink");
        return !isMultiHeader && !isLink;
    }

    private static void SetCurrentValue(PropertyGridItem ofProperty, Device forDevice)
    {
        // The item's SettingName serves as the key for the device property.
        object value = forDevice.GetProperty(ofProperty.SettingName);
        // A missing value stays null, and anything else becomes its ToString text; for example, a
        // boolean true prints as "True".
        ofProperty.CurrentValue = value == null ? null : value.ToString();
    }

    /// <summary>
    /// Builds the first page. Its title and device label are always set, while the editor, notes,
    /// creation time and last change time rows are added only when author properties are requested.
    /// With that flag off the row list stays empty, and that empty list is what the checks in
    /// CreateDevicePrintObjects test.
    /// </summary>
    private DevicePropertiesPrintObject GetBasisDeviceOptions(Device device,
                                                              ProviderConfiguration configuration)
    {
        string description = textAppComponent.GetText("DeviceOverview.Properties");
        // For example, the localized "DeviceSettings" text, a colon and the device's text from the
        // solution graph.
        string identifiableText = $"{textAppComponent.GetText("DeviceSettings")}: " + PrintingHelper.GetIdentifiableText(device, solutionGraph);

        var printObject = new DevicePropertiesPrintObject
        {
            Title = description,
            IdentifiableText = identifiableText,
        };
        if (configuration.IncludeAuthorProperties)
        {
            // The cast requires the device to be a KeyValueContainer<string, object>. A stored
            // value that is not a string gives null through the as cast.
            string editor                       = ((KeyValueContainer<string, object>)device)["Editor"]    as string;
            string notes                        = ((KeyValueContainer<string, object>)device)["ItemNotes"] as string;
            // Both times use the DateTimeFormat of the text component's current culture, so the
            // printed dates follow the chosen language.
            string createTime                   = device.CreationTime.ToString(textAppComponent.CurrentCulture.DateTimeFormat);
            string lastWriteTime                = device.LastWriteTime.ToString(textAppComponent.CurrentCulture.DateTimeFormat);
            printObject.DevicePropertiesObjects.Add(new DevicePropertiesObject(textAppComponent.GetText("PDO.OV.User"), editor));
            printObject.DevicePropertiesObjects.Add(new DevicePropertiesObject(textAppComponent.GetText("PDO.OV.Note"), notes));
            printObject.DevicePropertiesObjects.Add(new DevicePropertiesObject(textAppComponent.GetText("PDO.OV.CreateTime"), createTime));
            printObject.DevicePropertiesObjects.Add(new DevicePropertiesObject(textAppComponent.GetText("PDO.OV.LastChangeTime"), lastWriteTime));
        }
        return printObject;
    }

    // can not use interface injection. because this import is needed in the construtor
    private sealed class CpuAssistantServiceDummy(IProductService productService, IMotionControlAccessorProvider motion)
        : ICpuAssistantPropertyServiceWrapper
    {
        /// <summary>
        /// Every change is ignored, so building the motion control and safety properties for
        /// printing never writes back to the device.
        /// </summary>
        public void ChangeProperty(string propertyName, object value)
        {
            // Because we want to print only we do not need to save the changed property value
        }

        public IProductService ProductService { get; } = productService;
        /// <summary>
        /// This property and ProgramTextProvider are never assigned here; only the product service
        /// and the motion control accessor provider are passed in.
        /// </summary>
        public IPopupService PopupService { get; }
        public ITextProvider<string> ProgramTextProvider { get; }
        public IMotionControlAccessorProvider MotionControlAccessorProvider { get; } = motion;
    }
}
