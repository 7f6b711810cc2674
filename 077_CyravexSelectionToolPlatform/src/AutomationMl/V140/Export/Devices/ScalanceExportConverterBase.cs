/*
 * Shared export logic for switch devices. It finds the device's switch article and uses it to
 * override the type identifier of the device made by the base converter. It also turns a rack's
 * visible slots into module items, each positioned by the number in its slot name. The switch
 * article is the first ordered article for NetworkSecurity devices; otherwise it is the first
 * ordered module in the Switch article group, or failing that the first unplugged rack in that
 * group. ParsePositionNumber is also used by the derived converter to match ports to slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal abstract class ScalanceExportConverterBase : ExportConverterBase
{
    protected ScalanceExportConverterBase(ISolutionGraph solutionGraph, IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    public override IDevice CreateDevice(Device device)
    {
        var result = base.CreateDevice(device);

        Article article = GetSwitchArticle(device);
        if(null == article)
        {
            return result;
        }

        // Order of precedence is the switch article's AmlDeviceTypeIdentifier, then the same
        // property for the device type id. If both are null, the base result keeps its identifier.
        var typeProperty = ProductService.GetArticlePropertyValue(article.Mlfb, "AmlDeviceTypeIdentifier");
        if (typeProperty.IsNull)
        {
            typeProperty = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "AmlDeviceTypeIdentifier");
        }
        if (!typeProperty.IsNull)
        {
            result.TypeIdentifier = typeProperty.AsString();
        }
        return result;
    }

    protected Article GetSwitchArticle(Device device)
    {
        if (device.DeviceTypeId == "NetworkSecurity")
        {
            return device.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false).FirstOrDefault();
        }
        else
        {
            Module module = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph, false)
                                  .FirstOrDefault(IsSwitch);

            if (module != null)
            {
                return module;
            }
            return device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault(IsSwitch);
        }
    }

    private bool IsSwitch(Article article)
        => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Switch"); 

    /// <summary>
    /// Returns the first run of digits as an int: "Slot 12a" gives 12. A name with no digits, or a
    /// digit run too large for int, gives -1.
    /// </summary>
    public int ParsePositionNumber(string value)
    {
        var regex = new Regex("\\d+");
        Match match = regex.Match(value);
        if (match.Success && int.TryParse(match.Value, out var result))
        {
            return result;
        }
        return -1;
    }

    protected override IEnumerable<IDeviceItem> CreateRackModuleItems(Device device, Rack rack, bool withConnectionReceiver)
    {
        if (null == rack)
        {
            return Array.Empty<IDeviceItem>();
        }

        // Hidden slots are skipped entirely, whether empty or occupied.
        var slots = rack.GetSlots(SolutionGraph, false).Where(s => s.Visible);

        var items = new List<IDeviceItem>();

        // Called before the slot loop, so anything it adds comes before the module items.
        AddActiveBackplaneBus(device, items);

        foreach (var slot in slots)
        {
            // an exception, ER200 numbering problem
            if (rack.Mlfb == "6GK5204-2AA00-2BD2")
            {
                // This renames the slot in the graph object itself. Position 1 becomes "128",
                // which ParsePositionNumber then returns as the module position.
                slot.Name = $"{(slot.SlotPositionInRack + 127)}";
            }

            Article pluggedArticle = slot.PluggedArticle(SolutionGraph);

            // Empty slots produce no item.
            if (null == pluggedArticle)
            {
                continue;
            }

            IDeviceItem module = CreateModuleItem(device, pluggedArticle, ParsePositionNumber(slot.Name));

            AddAccessories(device, pluggedArticle, module);

            items.Add(module);
        }

        return items;
    }

    /// <summary>
    /// Fills the module's attributes and sets its position. Head-module values are added only for
    /// head modules, the IO system is always added with a null last argument, and channels are
    /// added only for Module articles.
    /// </summary>
    protected IDeviceItem CreateModuleItem(Device device,
        Article article,
        int positionNumber)
    {
        IDeviceItem module = AutomationMlFactory.CreateDeviceItem(article.Name);

        AutomationMlAttributesHelper.AddModulePropertyValues(SolutionGraph, ProductService, module,
            EquipmentIdentifierService,
            article);

        module.PositionNumber = positionNumber;

        if (AutomationMlStructureHelper.IsHeadModule(ProductService, article))
        {
            AutomationMlAttributesHelper.AddHeadModulePropertyValues(ProductService, device, module, article);
        }
        
        AddModuleIoSystem(device,module, article,null);

        if (article is Module moduleArticle)
        {
            AddChannels(module, moduleArticle);
        }

        return module;
    }
}
