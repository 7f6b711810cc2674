/*
 * Provides static helpers that selection-tool commands use to change the solution graph: making
 * names, plugging articles into slots or devices, clearing network data, reading and writing the
 * Editor and ItemNotes properties, selecting elements and stamping write times.
 * CreateArticlesToSlot places the first article into the given slot, replacing what is there. Each
 * further copy goes to the slot that GetNextFreeSlot finds, which walks successor slots and then
 * the device's other racks, or directly under the device if no free slot is left. Names are built
 * from the parent's children through ModelHelper with one shared format. The Reset methods work
 * downward from device to articles to interfaces and ports, and gather the devices that the port
 * resets report.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Plugin;
using Cyravex.Validation;
using NetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public static class BusinessCommandHelper
{
    #region Member Section

    /// <summary>
    /// The name pattern passed to ModelHelper.CreateGraphElementName by both CreateIdentifiableName
    /// and the project-based CreateDeviceName, so device names and other child names follow one
    /// scheme.
    /// </summary>
    private const string IdentifiableNameFormat = "{0}_{1}";

    #endregion

    #region Public Methods

    /// <summary>
    /// Shortens text to at most maxLength characters (for maxLength of 1 or more), preferring to
    /// end at a word boundary. Example with maxLength 10: "Hello World Foo" is cut to "Hello Worl",
    /// which is still too long after trimming, so it is cut at the last space, giving "Hello…".
    /// text must not be null. A maxLength of 0 with non-empty text ends in an out-of-range slice.
    /// </summary>
    public static string AddCharacterEllipsis(
        string text,
        int maxLength)
    {
        if (text.Length <= maxLength)
        {
            return text;
        }

        // Trailing whitespace alone may make the text too long, so trimming it can avoid an
        // ellipsis.
        var currentText = text.TrimEnd();

        if (currentText.Length <= maxLength)
        {
            return currentText;
        }

        // The ellipsis is a single character, so this is 1 and the shortened body may use
        // maxLength - 1 characters.
        var ellipsisLength = "…".Length;

        // Shorten name by trailing non-word characters and add ellipsis.
        var cut1Text = currentText[..(maxLength - ellipsisLength + 1)].TrimEnd();

        if (cut1Text.Length <= maxLength - ellipsisLength)
        {
            return cut1Text + "…";
        }

        // Shorten text after last word and add ellipsis.
        var index = cut1Text.LastIndexOf(' ');

        // The cut contains no space, so it is cut hard at maxLength - 1 characters and still fits
        // with the ellipsis.
        if (index == -1)
        {
            return cut1Text[..(maxLength - ellipsisLength)] + "…";
        }

        return cut1Text[..index] + "…";
    }

    /// <summary>
    /// Copies the Editor property of the Project that contains identifiable onto identifiable.
    /// Nothing changes when there is no parent project or its Editor is null or empty.
    /// </summary>
    public static void AddParentEditor(
        ISolutionGraph graph,
        Identifiable identifiable)
    {
        graph.NotNull(nameof(graph));
        identifiable.NotNull(nameof(identifiable));

        var project = graph.GetParent<Project>(identifiable);

        if (null == project)
        {
            return;
        }

        if (!HasEditor(project))
        {
            return;
        }

        var editor = GetEditor(project);
        SetEditor(identifiable, editor);
    }

    /// <summary>
    /// Builds a child name of parent from text that is no longer than 100 characters. Pass i
    /// shortens the text to 100 - i characters with AddCharacterEllipsis, so each rejected name
    /// leads to a one-character-shorter base. The first name of 100 characters or fewer is returned
    /// with postFix appended. The number of tries is 100 - postFix.Length, so a postFix of 100 or
    /// more characters throws at once.
    /// </summary>
    public static string AdjustDeviceName(
        ISolutionGraph solutionGraph,
        Project parent,
        string text,
        string postFix = "")
    {
        for (var i = 0;
             i < 100 - postFix.Length;
             i++)
        {
            var textCut = AddCharacterEllipsis(text, 100 - i);
            var deviceName = CreateIdentifiableName(solutionGraph, parent, textCut, false);

            if (deviceName.Length <= 100)
            {
                return deviceName + postFix;
            }
        }

        throw new CommandException("Could not create unique name.");
    }

    /// <summary>
    /// True when the article is reached from more than one slot through incoming slot links,
    /// meaning it occupies several slots.
    /// </summary>
    private static bool ArticleSpansMultipleSlots(
        ISolutionGraph graph,
        Article articleInSlot)
    {
        return articleInSlot.GetSlotsIncoming(graph).Count() > 1;
    }

    /// <summary>
    /// Creates counter articles attached directly to the device rather than to a slot. A null
    /// device, an empty type code, null properties or a counter below 1 gives an empty list instead
    /// of an exception.
    /// </summary>
    private static IEnumerable<Article> CreateArticlesToDevice(
        Device targetDevice,
        IProductService productService,
        ISolutionGraph solutionGraph,
        string moduleMlfb,
        Dictionary<string, object> properties,
        IEnumerable<string> accessories,
        int counter)
    {
        if (null == targetDevice ||
            string.IsNullOrEmpty(moduleMlfb) ||
            null == properties ||
            counter < 1)
        {
            return new List<Article>();
        }

        var list = new List<Article>();

        for (var i = 0;
             i < counter;
             i++)
        {
            var article = SolutionProductHelper.CreateArticle(moduleMlfb,
                                                              productService,
                                                              targetDevice.DeviceTypeId);
            targetDevice.Add(article, solutionGraph);

            foreach (var property in properties)
            {
                // Skipping "Id" means that copies made from one property set never all receive the
                // same Id value from it.
                if (property.Key == "Id")
                {
                    continue;
                }

                article.AddProperty(property.Key, property.Value);
            }

            // Each new article takes the device's IsOrder value.
            article.IsOrder = targetDevice.IsOrder;

            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, solutionGraph, productService);

            // Accessories are created separately for each article. For example, counter 3 with two
            // accessory codes adds six accessories.
            if (accessories is not null)
            {
                foreach (var accessoryMlfb in accessories)
                {
                    var accessory = SolutionFactory.CreateAccessory(accessoryMlfb);
                    article.Add(accessory, solutionGraph);
                    accessory.IsOrder = targetDevice.IsOrder;

                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, solutionGraph, productService);
                }
            }

            list.Add(article);
        }

        // The device is stamped once, after all copies are made.
        UpdateLastWriteTime(solutionGraph, targetDevice);

        return list;
    }

    /// <summary>
    /// Returns every article created. The first goes into targetSlot and replaces any article
    /// already plugged there. Copies 2 to multiplyCount each go into the next free slot after the
    /// one used last, or under the device when none is found. Invalid input, or a failed first
    /// placement, gives an empty list.
    /// </summary>
    public static IEnumerable<Article> CreateArticlesToSlot(
        Slot targetSlot,
        IProductService productService,
        ISolutionGraph solutionGraph,
        string articleMlfb,
        Dictionary<string, object> properties,
        IEnumerable<string> accessories,
        int multiplyCount)
    {
        if (null == targetSlot ||
            string.IsNullOrEmpty(articleMlfb) ||
            null == properties ||
            multiplyCount < 1)
        {
            return new List<Article>();
        }

        // The slot must have a Device parent, because CreateArticleToSlot rejects a null device.
        var device = solutionGraph.GetParent<Device>(targetSlot);
        var list = new List<Article>();

        var article = CreateArticleToSlot(device,
                                          productService,
                                          solutionGraph,
                                          targetSlot,
                                          articleMlfb,
                                          properties,
                                          accessories,
                                          true);

        if (null == article)
        {
            return new List<Article>();
        }

        list.Add(article);

        for (var i = 1;
             i < multiplyCount;
             i++)
        {
            // targetSlot is overwritten, so the search resumes after the slot found last. Once it
            // becomes null, later passes get null straight back from GetNextFreeSlot, and every
            // remaining copy goes to the device. Example: multiplyCount 3 from slot 2, where only
            // slot 3 is free, puts articles in slots 2 and 3 and one under the device.
            targetSlot = GetNextFreeSlot(targetSlot,
                                         productService,
                                         solutionGraph,
                                         articleMlfb,
                                         device);

            if (null == targetSlot)
            {
                list.Add(CreateArticlesToDevice(device,
                                                productService,
                                                solutionGraph,
                                                articleMlfb,
                                                properties,
                                                accessories,
                                                1).FirstOrDefault());
            }
            else
            {
                // Override is false here because the search only stops on a slot that had no
                // articles. CreateArticleToSlot returns null for a slot that is occupied.
                list.Add(CreateArticleToSlot(device,
                                             productService,
                                             solutionGraph,
                                             targetSlot,
                                             articleMlfb,
                                             properties,
                                             accessories,
                                             false));
            }
        }

        UpdateLastWriteTime(solutionGraph, device);

        return list;
    }

    /// <summary>
    /// Plugs one new article of type articleMlfb into slot. A missing type code or slot throws
    /// CommandException. With overrideExistingArticle set, an occupied slot is cleared first.
    /// Without it, an occupied slot gives null and nothing is created.
    /// </summary>
    private static Article CreateArticleToSlot(
        Device device,
        IProductService productService,
        ISolutionGraph solutionGraph,
        Slot slot,
        string articleMlfb,
        Dictionary<string, object> properties,
        IEnumerable<string> accessories,
        bool overrideExistingArticle = false)
    {
        device.NotNull(nameof(device));

        if (string.IsNullOrEmpty(articleMlfb))
        {
            throw new CommandException("mlfb not set as command property");
        }

        if (null == slot)
        {
            throw new CommandException("slot not set as command property");
        }

        var existingModule = slot.PluggedArticle(solutionGraph);

        switch (overrideExistingArticle)
        {
            case true when null != existingModule:
            {
                // An article that spans several slots is handled by slot position and is not
                // always removed. See RemoveMultipleSlotArticleFromSlot.
                if (ArticleSpansMultipleSlots(solutionGraph, existingModule))
                {
                    RemoveMultipleSlotArticleFromSlot(solutionGraph, existingModule, slot);
                }
                else
                {
                    // The old article's network links are cleared before it leaves the graph. The
                    // list of affected devices is not needed here.
                    ResetAllNetworkProperties(solutionGraph, existingModule, out _);
                    solutionGraph.Remove(existingModule);
                }

                break;
            }
            case false when null != existingModule:
                return null;
        }

        Article article = SolutionProductHelper.CreateArticle(articleMlfb,
                                                              productService,
                                                              device.DeviceTypeId);

        slot.Add(article, solutionGraph);

        foreach (var property in properties)
        {
            if (property.Key == "Id")
            {
                continue;
            }

            article.AddProperty(property.Key, property.Value);
        }

        article.IsOrder = device.IsOrder;

        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, solutionGraph, productService);

        if (null == accessories)
        {
            return article;
        }

        // Accessories get a Sorting property of 0, 1, 2… in the order the accessories sequence
        // yields them.
        var sorting = 0;

        foreach (var accessoryMlfb in accessories)
        {
            var accessory = SolutionFactory.CreateAccessory(accessoryMlfb);
            article.Add(accessory, solutionGraph);
            accessory.IsOrder = device.IsOrder;

            accessory.SetProperty("Sorting", sorting);

            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, solutionGraph, productService);

            sorting++;
        }

        return article;
    }

    /// <summary>
    /// Uses the text for optionalTextId as the base name when one is given, and otherwise the
    /// device type's short text. It then makes a name among all direct children of
    /// parentIdentifiable, with isDefaultName false.
    /// </summary>
    public static string CreateDeviceName(
        IProductService productService,
        ISolutionGraph solutionGraph,
        Identifiable parentIdentifiable,
        string deviceTypeId,
        CultureInfo culture,
        string optionalTextId = null)
    {
        var baseName = string.IsNullOrEmpty(optionalTextId)
            ? GetDeviceBaseName(productService, deviceTypeId, culture)
            : GetOptionalText(productService, culture, optionalTextId);

        return CreateIdentifiableName(solutionGraph, parentIdentifiable, baseName, false);
    }

    /// <summary>
    /// Unlike the other overload, only the project's direct devices are compared and isDefaultName
    /// is true.
    /// </summary>
    public static string CreateDeviceName(
        ISolutionGraph graph,
        Project project,
        string baseName)
    {
        graph.NotNull(nameof(graph));
        project.NotNull(nameof(project));
        baseName.NotNull(nameof(baseName));

        var devices = graph.GetDirectDevices(project, false);

        var name = ModelHelper.CreateGraphElementName(devices, IdentifiableNameFormat, baseName, true);

        return name;
    }

    /// <summary>
    /// Compares against the direct children of parentIdentifiable, so only siblings affect the name
    /// that comes back. All three arguments are checked for null.
    /// </summary>
    public static string CreateIdentifiableName(
        ISolutionGraph graph,
        Identifiable parentIdentifiable,
        string baseName,
        bool isDefaultName)
    {
        graph.NotNull(nameof(graph));
        parentIdentifiable.NotNull(nameof(parentIdentifiable));
        baseName.NotNull(nameof(baseName));

        var identifiables = graph.GetDirectChildren<Identifiable>(parentIdentifiable, false);

        var name = ModelHelper.CreateGraphElementName(identifiables, IdentifiableNameFormat, baseName, isDefaultName);

        return name;
    }

    public static string CreateProjectName(
        ITextAppComponent textAppComponent,
        ISolutionGraph solutionGraph,
        Project parent,
        string defaultProjectNameId = "NAVI.SN.12")
    {
        // Delegates to ModelHelper using the text id given, or "NAVI.SN.12" if none is passed.
        var name = ModelHelper.CreateDefaultProjectName(solutionGraph, parent, defaultProjectNameId, textAppComponent);

        return name;
    }

    /// <summary>
    /// Falls back to the raw deviceTypeId when the product service has no short text for it.
    /// </summary>
    private static string GetDeviceBaseName(IProductService productService,
                                            string deviceTypeId,
                                            CultureInfo culture)
    {
        var text = productService.GetTextShort(deviceTypeId, culture);

        return !string.IsNullOrEmpty(text)
            ? text
            : deviceTypeId;
    }

    /// <summary>
    /// Returns null when the Editor property is not set.
    /// </summary>
    public static string GetEditor(Identifiable identifiable)
    {
        return GetPropertyValue(identifiable, "Editor");
    }

    /// <summary>
    /// Returns null when the ItemNotes property is not set.
    /// </summary>
    public static string GetItemNotes(Identifiable identifiable)
    {
        return GetPropertyValue(identifiable, "ItemNotes");
    }

    /// <summary>
    /// Moves at least one slot forward from targetSlot, so the starting slot is never returned. It
    /// stops at the first slot where the product service allows articleMlfb and that holds no
    /// articles. At the end of a rack it switches to GetNextRackFreeSlot. It returns null when no
    /// slot is left.
    /// </summary>
    private static Slot GetNextFreeSlot(Slot targetSlot,
                                        IProductService productService,
                                        ISolutionGraph solutionGraph,
                                        string articleMlfb,
                                        Device device)
    {
        IEnumerable<Article> pluggedArticles = null;

        // pluggedArticles starts null to force the first pass. It is set to null again for slots
        // that are not allowed, so the search continues past them.
        while (null == pluggedArticles ||
               pluggedArticles.Any())
        {
            if (null == targetSlot)
            {
                break;
            }

            var slot = targetSlot.GetSuccessorSlot(solutionGraph);

            if (null == slot)
            {
                // The slot from another rack is already allowed and empty, so the next check ends
                // the loop there.
                targetSlot = GetNextRackFreeSlot(targetSlot, solutionGraph, productService, device, articleMlfb);

                if (null == targetSlot)
                {
                    break;
                }
            }
            else
            {
                targetSlot = slot;
            }

            if (productService.AllowToSelectSlot(targetSlot, articleMlfb, true, device.DeviceTypeId, solutionGraph))
            {
                pluggedArticles = targetSlot.GetArticlesAll(solutionGraph);
            }
            else
            {
                pluggedArticles = null;
            }
        }

        return targetSlot;
    }

    /// <summary>
    /// Scans the slots of the device's other racks, excluding the current one, in enumeration order
    /// and returns the first allowed, empty slot, or null. A device without any such racks throws
    /// CommandException.
    /// </summary>
    private static Slot GetNextRackFreeSlot(Slot slot,
                                            ISolutionGraph solutionGraph,
                                            IProductService productService,
                                            Device device,
                                            string mlfb)
    {
        var currentRack = slot.GetRack(solutionGraph);

        var racks = device.GetArticlesUnplugged<Rack>(solutionGraph).ToList();

        if (!racks.Any())
        {
            throw new CommandException("no racks available.");
        }

        racks.Remove(currentRack);

        var rackSlots = racks.SelectMany(rack => rack.GetSlots(solutionGraph));

        foreach (var allSlot in rackSlots)
        {
            if (productService.AllowToSelectSlot(allSlot, mlfb, true, device.DeviceTypeId, solutionGraph) &&
                !allSlot.GetArticlesAll(solutionGraph).Any())
            {
                return allSlot;
            }
        }

        return null;
    }

    /// <summary>
    /// Tries the short text first. The long text is used when the short text is empty or just
    /// echoes the id, and the id itself is the last fallback when the long text is null.
    /// </summary>
    private static string GetOptionalText(IProductService productService,
                                          CultureInfo culture,
                                          string optionalTextId)
    {
        var text = productService.GetTextShort(optionalTextId, culture);

        if (string.IsNullOrEmpty(text) ||
            text == optionalTextId)
        {
            text = productService.GetText(optionalTextId, culture);
        }

        return text ?? optionalTextId;
    }
    
    /// <summary>
    /// Returns null when the property is missing, and otherwise the value's string form.
    /// </summary>
    private static string GetPropertyValue(IGraphElement element,
                                           string propertyKey)
    {
        return element.GetProperty(propertyKey)?.ToString();
    }

    /// <summary>
    /// Returns the slots of the rack that holds the given slot.
    /// </summary>
    public static IEnumerable<Slot> GetSlots(ISolutionGraph solutionGraph,
                                             Slot slot)
    {
        var rack = solutionGraph.GetRack(slot);

        return solutionGraph.GetSlots(rack);
    }

    /// <summary>
    /// A null group gets the DefaultProjectTreeHandler. Otherwise the group's registered type
    /// supplies the handler, which is given a read-only accessor over the group.
    /// </summary>
    internal static IProjectTreeExecuteHandler GetTreeModifierForProject(ExtensibleGroup extensibleGroup,
                                                                         IExtensibleGroupRepository extensibleGroupRepository,
                                                                         IPluginGraphAccessorFactory pluginGraphAccessorFactory)
    {
        if (extensibleGroup == null)
        {
            return new DefaultProjectTreeHandler();
        }

        var extensibleGroupType = extensibleGroupRepository.GetGroupType(extensibleGroup);
        var plugin = pluginGraphAccessorFactory.CreateAccessor<IReadOnlyExtensibleGroup>(extensibleGroup);

        return extensibleGroupType.GetTreeExecuteHandler(plugin);
    }

    /// <summary>
    /// An empty Editor string counts the same as no editor.
    /// </summary>
    public static bool HasEditor(Identifiable identifiable)
    {
        var value = GetPropertyValue(identifiable, "Editor");

        return !string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// An empty ItemNotes string counts the same as no notes.
    /// </summary>
    public static bool HasItemNotes(Identifiable identifiable)
    {
        var value = GetPropertyValue(identifiable, "ItemNotes");

        return !string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// Frees one slot of an article held through incoming slot links. If the article has a single
    /// slot, or the slot being freed has the lowest position, the whole article is reset and
    /// removed. If it has the highest position, only that slot is unplugged. For a middle slot
    /// nothing changes. Example: an article in positions 3–5 is removed when freeing 3, slot 5 is
    /// unplugged when freeing 5, and nothing happens when freeing 4.
    /// </summary>
    private static void RemoveMultipleSlotArticleFromSlot(
        ISolutionGraph graph,
        Article articleInSlot,
        Slot slotToBeFreed)
    {
        var allSlots = articleInSlot.GetSlotsIncoming(graph).ToList();

        switch (allSlots.Count)
        {
            case 1:
            case > 1
                when (allSlots.Min(slot => slot.SlotPositionInRack) == slotToBeFreed.SlotPositionInRack):
            {
                ResetAllNetworkProperties(graph, articleInSlot, out _);
                graph.Remove(articleInSlot);

                return;
            }
            default:
            {
                if (allSlots.Max(slot => slot.SlotPositionInRack) == slotToBeFreed.SlotPositionInRack)
                {
                    slotToBeFreed.Unplug();
                }

                break;
            }
        }
    }

    /// <summary>
    /// Chooses the reset by runtime type: a Device resets itself and its articles, an Article
    /// resets its networks, and a Project resets every child device. Other types change nothing.
    /// devices receives the devices reported by the port resets and is not de-duplicated.
    /// </summary>
    public static void ResetAllNetworkProperties(ISolutionGraph graph,
                                                 Identifiable identifiable,
                                                 out List<Device> devices)
    {
        graph.NotNull(nameof(graph));
        identifiable.NotNull(nameof(identifiable));

        devices = new List<Device>();

        if (identifiable is Device device)
        {
            ResetNetworkPropertiesOnDevice(graph, device, devices);
        }

        if (identifiable is Article article)
        {
            // searchChildArticles is left at true, so the logical and DC 24 V resets here go
            // through the article's sub-articles.
            ResetLogicalNetworkingProperties(graph, article);
            ResetDc24VoltNetworkingProperties(graph, article);
            ResetPhysicalNetworkingProperties(graph, article, out var outList);
            devices.AddRange(outList);
        }

        if (identifiable is Project)
        {
            var childDevices = graph.GetChildren<Device>(identifiable, false);

            foreach (var childDevice in childDevices)
            {
                ResetNetworkPropertiesOnDevice(graph, childDevice, devices);
            }
        }
    }

    /// <summary>
    /// Runs the logical, DC 24 V and physical resets in that order and appends the devices from the
    /// physical reset to the caller's list.
    /// </summary>
    private static void ResetNetworkPropertiesOnDevice(ISolutionGraph graph, Device device, List<Device> devices)
    {
        ResetLogicalNetworkingProperties(graph, device);
        ResetDc24VoltNetworkingProperties(graph, device);
        ResetPhysicalNetworkingProperties(graph, device, out var outList);
        devices.AddRange(outList);
    }

    /// <summary>
    /// Removes the device's logical-network placement, visibility and X/Y/Z keys, then resets each
    /// article's interfaces directly, with searchChildArticles false.
    /// </summary>
    private static void ResetLogicalNetworkingProperties(ISolutionGraph solutionGraph, Device device)
    {
        device.RemoveProperty("LogicalNetworkPlacement");
        device.RemoveProperty("LogicalNetworkVisibility");
        device.RemoveProperty("LogicalNetworkX");
        device.RemoveProperty("LogicalNetworkY");
        device.RemoveProperty("LogicalNetworkZ");

        var deviceArticles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false);

        foreach (var deviceArticle in deviceArticles)
        {
            ResetLogicalNetworkingProperties(solutionGraph, deviceArticle, false);
        }
    }

    /// <summary>
    /// With searchChildArticles true, only the sub-articles are handled, each in direct mode. In
    /// direct mode, every interface whose NetworkType is not "Dc24Volt" is reset, which is the
    /// complement of the DC 24 V reset's filter.
    /// </summary>
    public static void ResetLogicalNetworkingProperties(ISolutionGraph solutionGraph,
                                                        Article article,
                                                        bool searchChildArticles = true)
    {
        article.NotNull(nameof(article));

        if (searchChildArticles)
        {
            var subArticles = article.GetSubArticles<Article>(solutionGraph, false);

            foreach (var subArticle in subArticles)
            {
                ResetLogicalNetworkingProperties(solutionGraph, subArticle, false);
            }
        }
        else
        {
            var networkInterfaces = article.GetNetworkInterfaces(solutionGraph)
                                           .Where(networkInterface =>
                                                      networkInterface.NetworkType != "Dc24Volt");

            foreach (var networkInterface in networkInterfaces)
            {
                NetworkHelper.ResetLogicalNetworkingProperties(solutionGraph, networkInterface);
            }
        }
    }

    /// <summary>
    /// Clears the device's physical-network layout keys, then resets each article's physical
    /// networking and collects the devices each one reports.
    /// </summary>
    public static void ResetPhysicalNetworkingProperties(
        ISolutionGraph graph,
        Device device,
        out List<Device> devices)
    {
        device.RemoveProperty("PhysicalNetworkPlacement");
        device.RemoveProperty("PhysicalNetworkVisibility");
        device.RemoveProperty("PhysicalNetworkX");
        device.RemoveProperty("PhysicalNetworkY");
        device.RemoveProperty("PhysicalNetworkZ");

        devices = new List<Device>();

        var deviceArticles = device.GetArticlesAllWithOrderOnly<Article>(graph, false);

        foreach (var deviceArticle in deviceArticles)
        {
            ResetPhysicalNetworkingProperties(graph, deviceArticle, out var returnList);
            devices.AddRange(returnList);
        }
    }

    // ReSharper disable once SuggestBaseTypeForParameter
    public static void ResetPhysicalNetworkingProperties(
        ISolutionGraph graph,
        Article article,
        out List<Device> devices)
    {
        // devices starts empty, so callers always get a list, even after the early return.
        devices = new List<Device>();

        // Only a result that is actually a non-empty List<NetworkInterface> is handled. Any other
        // sequence type returns with nothing reset.
        if (article.GetNetworkInterfaces(graph) is not List<NetworkInterface> networkInterfaces ||
            !networkInterfaces.Any())
        {
            return;
        }

        // Pairs each interface with its physical connection and keeps only the connections that
        // exist.
        var physicalConnections = networkInterfaces
                                  .Select(networkInterface => new
                                  {
                                      networkInterface,
                                      conneciton =
                                          NetworkHelper.GetPhysicalConnection(graph, networkInterface)
                                  }).Where(@t => null != @t.conneciton)
                                  .Select(@t => @t.conneciton).ToList();

        if (physicalConnections.Any())
        {
            foreach (var physicalConnection in physicalConnections)
            {
                if (physicalConnection.TransmissionMedium == null)
                {
                    continue;
                }

                // ToList fixes the connection list before the transmission medium is removed from
                // the graph.
                var connections = NetworkHelper.GetPhysicalConnections(graph, physicalConnection.TransmissionMedium)
                                               .ToList();

                graph.Remove(physicalConnection.TransmissionMedium);

                foreach (var connection in connections)
                {
                    // Pointing each connection's Target back to its Source leaves it without the
                    // removed medium as an endpoint.
                    connection.Target = connection.Source;
                }
            }
        }

        // The ports of all interfaces are reset after the media are handled. Each port reset adds
        // the devices it reports to the output.
        var ports = networkInterfaces.SelectMany(networkInterface =>
                                                     NetworkHelper.GetPorts(graph, networkInterface)).ToList();

        List<Device> targetDevice = default;

        foreach (var port in ports)
        {
            NetworkHelper.ResetPhysicalNetworkingProperties(graph, port, out targetDevice);
            devices.AddRange(targetDevice);
        }
    }

    /// <summary>
    /// Clears the device's DC 24 V layout keys, then resets the DC 24 V interfaces of each article
    /// directly.
    /// </summary>
    private static void ResetDc24VoltNetworkingProperties(ISolutionGraph solutionGraph, Device device)
    {
        device.RemoveProperty("Dc24VoltPlacement");
        device.RemoveProperty("Dc24VoltVisibility");
        device.RemoveProperty("Dc24VoltX");
        device.RemoveProperty("Dc24VoltY");
        device.RemoveProperty("Dc24VoltZ");

        var deviceArticles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false);

        foreach (var deviceArticle in deviceArticles)
        {
            ResetDc24VoltNetworkingProperties(solutionGraph, deviceArticle, false);
        }
    }

    /// <summary>
    /// Mirrors the logical reset, but handles only interfaces whose NetworkType is "Dc24Volt".
    /// Together the two resets cover every interface exactly once.
    /// </summary>
    private static void ResetDc24VoltNetworkingProperties(
        ISolutionGraph solutionGraph,
        Article article,
        bool searchChildArticles = true)
    {
        article.NotNull(nameof(article));

        if (searchChildArticles)
        {
            var subArticles = article.GetSubArticles<Article>(solutionGraph, false);

            foreach (var subArticle in subArticles)
            {
                ResetDc24VoltNetworkingProperties(solutionGraph, subArticle, false);
            }
        }
        else
        {
            var networkInterfaces = article.GetNetworkInterfaces(solutionGraph)
                                           .Where(networkInterface =>
                                                      networkInterface.NetworkType ==
                                                      "Dc24Volt");

            foreach (var networkInterface in networkInterfaces)
            {
                NetworkHelper.ResetDc24VoltNetworkingProperties(solutionGraph, networkInterface);
            }
        }
    }

    /// <summary>
    ///     Triggert die Selektion eines bestimmten IIdentifiables
    /// </summary>
    public static void SelectIdentifiable(
        IStateMachineClientBusiness stateMachineClientBusiness,
        BaseCommand sender,
        IIdentifiable<string> identifiable)
    {
        // The type tests run in the order Project, Device, Rack, Slot, Article. Any other element
        // sends a waiting-for-input message that carries sender.
        if (identifiable is Project)
        {
            stateMachineClientBusiness.SelectProject(identifiable as Project);
        }
        else if (identifiable is Device)
        {
            stateMachineClientBusiness.SelectDevice(identifiable as Device);
        }
        else if (identifiable is Rack)
        {
            stateMachineClientBusiness.SelectRack(identifiable as Rack);
        }
        else if (identifiable is Slot)
        {
            stateMachineClientBusiness.SelectSlot(identifiable as Slot);
        }
        else if (identifiable is Article)
        {
            stateMachineClientBusiness.SelectModule(identifiable as Module);
        }
        else
        {
            stateMachineClientBusiness.Process(new BusinessWaitingForInputMessage(sender));
        }
    }

    public static void SetEditor(
        Identifiable identifiable,
        string editor)
    {
        identifiable.SetProperty("Editor", editor);
    }

    public static void SetItemNotes(
        Identifiable identifiable,
        string itemNotes)
    {
        identifiable.SetProperty("ItemNotes", itemNotes);
    }

    /// <summary>
    /// Reads one DateTime.Now value, in local time, so every timestamp set in one call is equal.
    /// The solution is always stamped when present. A Project stamps only itself. A Network stamps
    /// nothing more. Any other element stamps its owning device and that device's project. Example:
    /// for an article in device D of project P, the solution, D and P get the same time.
    /// </summary>
    public static void UpdateLastWriteTime(ISolutionGraph graph,
                                           Identifiable identifiable)
    {
        var lastWriteTime = DateTime.Now;
        var solution = graph.GetSolution();

        if (null != solution)
        {
            solution.LastWriteTime = lastWriteTime;
        }

        if (identifiable is Project selectedProject)
        {
            selectedProject.LastWriteTime = lastWriteTime;

            return;
        }

        if (identifiable is Network)
        {
            return;
        }

        // A Device counts as its own owner. Other elements look up their device, and nothing
        // beyond the solution is stamped when none is found.
        var device = identifiable as Device ?? graph.GetDevice(identifiable);

        if (null == device)
        {
            return;
        }

        device.LastWriteTime = lastWriteTime;

        var project = graph.GetProject(device);

        if (null != project)
        {
            project.LastWriteTime = lastWriteTime;
        }
    }

    #endregion
}
