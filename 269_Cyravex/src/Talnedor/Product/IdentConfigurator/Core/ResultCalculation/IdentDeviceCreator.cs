/*
 * Turns a user's identification selection into concrete devices, articles and connections in the
 * result solution graph. The static Create method picks a concrete creator by identification type,
 * and each subclass implements CreatePlantDevices using the shared helpers here. Those helpers
 * create uniquely named devices, build a per-device configurator core, and copy pages,
 * compositions and list rows from the source selection model into each device's own model. They
 * also create communication devices, either one IdentCommunication device per module or modules
 * packed onto backplane devices, and then connect readers to them. CreateCore sets the
 * ModelInitializer that CopyRows later reads, so a core must be created before any page containing
 * list rows is copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoLink;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication;
using Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core.ResultCalculation
{
    public abstract class IdentDeviceCreator
    {
        /// <summary>
        /// Used as the minimum communication-module count, as the fallback
        /// modules-per-backplane-bus value, as the fallback module count when a connection type is
        /// set but no count is given, and as the count forced onto each IdentCommunication device
        /// model.
        /// </summary>
        private const int DefaultCommunicationCount = 1;
        /// <summary>
        /// Replaced on every CreateCore call and passed to UpdateCount in CopyRows; it stays null
        /// until CreateCore has run at least once.
        /// </summary>
        private CommonModelInitializer ModelInitializer { get; set; }
        protected ResultCalculator ResultCalculator { get; set; }

        protected IdentDeviceCreator(ResultCalculator resultCalculator)
        {
            ResultCalculator = resultCalculator;
        }

        /// <summary>
        /// The match on "Rfid" or "OpticalIdentification" is exact and case-sensitive; any other
        /// value, null included, raises IdentConfiguratorException.
        /// </summary>
        public static IdentDeviceCreator Create(string value, ResultCalculator resultCalculator)
        {
            return value switch
            {
                "Rfid" => new RfidCreator(resultCalculator, resultCalculator.ServiceWrapper.LocaleAppComponent),
                "OpticalIdentification" => new OpticalIdentificationCreator(resultCalculator),
                _ => throw new IdentConfiguratorException("Creator for Identification-Type not found.")
            };
        }

        public abstract void CreatePlantDevices();

        /// <summary>
        /// Adds the same MLFB through the factory count times, so a count of zero or less adds
        /// nothing.
        /// </summary>
        protected void AddArticles(int count, string mlfb, IDeviceFactory deviceFactory, Device device)
        {
            for (int i = 0; i < count; i++)
            {
				deviceFactory.AddArticle(mlfb);
			}
		}

        /// <summary>
        /// True only when the string option has a value and the int option has a value above zero;
        /// for example, a selected string with an int value of 0 gives false.
        /// </summary>
        protected static bool AreOptionSet(UserSelectionConfiguratorOptionalValueBase stringOption, UserSelectionConfiguratorOptionalInt intOption)
        {
            if (!stringOption.HasValue)
                return false;

            return !intOption.HasValue ? false : intOption.Value > 0;
        }

        /// <summary>
        /// Looks up each named child in both compositions and copies it according to its runtime
        /// type. For scalar options, an empty source clears the target value but leaves its
        /// visibility as it was; a filled source copies both value and visibility. Children of any
        /// other type are skipped.
        /// </summary>
        protected void CopyComposition(IGraph sourceModel, IGraph targetModel, UserSelectionConfiguratorComposition sourceComposition, UserSelectionConfiguratorComposition targetComposition, IEnumerable<string> optionNames, IEnumerable<string> additionalOptionsNames = null)
        {
            foreach (string optionName in optionNames)
            {
                UserSelectionConfiguratorBusinessObject sourceObject = UserSelectionConfiguratorHelper.GetChild(sourceModel, sourceComposition, optionName);
                UserSelectionConfiguratorBusinessObject targetObject = UserSelectionConfiguratorHelper.GetChild(targetModel, targetComposition, optionName);
                switch (sourceObject)
                {
                    case UserSelectionConfiguratorOptionalString sourceString:
                        UserSelectionConfiguratorOptionalString targetString = targetObject as UserSelectionConfiguratorOptionalString;
                        if (HasNoValue(sourceString))
                        {
                            targetString.ClearValue();
                            break;
                        }
                        targetString.Value = sourceString.Value;
                        targetString.Visible = sourceString.Visible;
                        break;
                    case UserSelectionConfiguratorOptionalDouble sourceDouble:
                        UserSelectionConfiguratorOptionalDouble targetDouble = targetObject as UserSelectionConfiguratorOptionalDouble;
                        if (HasNoValue(sourceDouble))
                        {
                            targetDouble.ClearValue();
                            break;
                        }
                        targetDouble.Value = sourceDouble.Value;
                        targetDouble.Visible = sourceDouble.Visible;
                        break;
                    case UserSelectionConfiguratorOptionalInt sourceInt:
                        UserSelectionConfiguratorOptionalInt targetInt = targetObject as UserSelectionConfiguratorOptionalInt;
                        if (HasNoValue(sourceInt))
                        {
                            targetInt.ClearValue();
                            break;
                        }
                        targetInt.Value = sourceInt.Value;
                        targetInt.Visible = sourceInt.Visible;
                        break;
                    case UserSelectionConfiguratorOptionalBool sourceBool:
                        UserSelectionConfiguratorOptionalBool targetBool = targetObject as UserSelectionConfiguratorOptionalBool;
                        if (HasNoValue(sourceBool))
                        {
                            targetBool.ClearValue();
                            break;
                        }
                        targetBool.Value = sourceBool.Value;
                        targetBool.Visible = sourceBool.Visible;
                        break;
                    case UserSelectionConfiguratorList sourceList:
                        UserSelectionConfiguratorList targetList = targetObject as UserSelectionConfiguratorList;
                        targetList.Visible = sourceList.Visible;
                        // Visibility is set before the rows are copied; the rows themselves are
                        // matched by position in CopyRows.
                        CopyRows(sourceList, sourceModel, targetList, targetModel);
                        break;
                    case UserSelectionConfiguratorComposition nestedSourceComposition:
                        // The target is looked up by the source composition's Name, and its
                        // children are copied from additionalOptionsNames; the nested call gets no
                        // further additional names of its own.
                        UserSelectionConfiguratorComposition nestedTargetComposition = UserSelectionConfiguratorHelper.GetChild(targetModel, targetComposition, nestedSourceComposition.Name) as UserSelectionConfiguratorComposition;
                        nestedTargetComposition.Visible = nestedSourceComposition.Visible;
                        CopyComposition(sourceModel, targetModel, nestedSourceComposition, nestedTargetComposition, additionalOptionsNames);
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the page with the same name in both models, copies the listed options into it, and
        /// only then copies the page's visibility. The filled target page is returned.
        /// </summary>
        public UserSelectionConfiguratorComposition CopyPage(string pageName, IEnumerable<string> options, IGraph sourceModel,IGraph targetModel, IEnumerable<string> additionalOptions = null)
        {
            UserSelectionConfiguratorComposition sourcePage = RfidStructureHelper.GetPage(sourceModel, pageName);
            UserSelectionConfiguratorComposition targetPage = RfidStructureHelper.GetPage(targetModel, pageName);
            CopyComposition(sourceModel, targetModel, sourcePage, targetPage, options, additionalOptions);
            targetPage.Visible = sourcePage.Visible;
            return targetPage;
        }

        /// <summary>
        /// When the source list has no rows, this returns early and the target list keeps whatever
        /// rows it had. Otherwise the target is first resized to the source row count, and then
        /// elements are paired by index in their ordered sequence.
        /// </summary>
        protected void CopyRows(UserSelectionConfiguratorList sourceList, IGraph sourceModel, UserSelectionConfiguratorList targetList, IGraph targetModel)
        {
            List<UserSelectionConfiguratorListElement> sourceElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(sourceModel, sourceList).ToList();
            if (sourceElements.Count <= 0)
                return;

            // Resizing first ensures that targetElements holds at least as many rows as are read
            // in the loop below; it relies on ModelInitializer having been set by CreateCore.
            UserSelectionConfiguratorListHelper.UpdateCount(targetModel, targetList, sourceElements.Count, ModelInitializer);
            List<UserSelectionConfiguratorListElement> targetElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(targetModel, targetList).ToList();
            for (int i = 0; i < sourceList.Count; i++)
            {
                UserSelectionConfiguratorListElement sourceElement = sourceElements[i];
                UserSelectionConfiguratorListElement targetElement = targetElements[i];

                List<UserSelectionConfiguratorBusinessObject> sourceRowElements = UserSelectionConfiguratorHelper.GetChildren(sourceModel, sourceElement).ToList();
                List<UserSelectionConfiguratorBusinessObject> targetRowElements = UserSelectionConfiguratorHelper.GetChildren(targetModel, targetElement).ToList();

                // Row children are paired by position, so both rows must expose their children in
                // the same order and with the same types.
                for (int j = 0; j < sourceRowElements.Count; j++)
                {
                    CopyUserSelectionValues(sourceRowElements[j], targetRowElements[j], sourceModel, targetModel);
                }
            }
        }

        /// <summary>
        /// Unlike CopyComposition, an empty source option leaves the target untouched instead of
        /// clearing it. A nested list is copied only when it has rows and is visible, and any other
        /// element type, compositions included, is ignored.
        /// </summary>
        private void CopyUserSelectionValues(IGraphElement source, IGraphElement target, IGraph sourceModel, IGraph targetModel)
        {
            switch (source)
            {
                case UserSelectionConfiguratorOptionalString optionalString:
                    if (HasNoValue(optionalString))
                    {
                        return;
                    }

                    (target as UserSelectionConfiguratorOptionalString).Value = optionalString.Value;
                    (target as UserSelectionConfiguratorOptionalString).Visible = optionalString.Visible;

                    break;
                case UserSelectionConfiguratorOptionalInt optionalInt:
                    if (HasNoValue(optionalInt))
                    {
                        return;
                    }

                    (target as UserSelectionConfiguratorOptionalInt).Value = optionalInt.Value;
                    (target as UserSelectionConfiguratorOptionalInt).Visible = optionalInt.Visible;
                    break;
                case UserSelectionConfiguratorOptionalDouble optionalDouble:
                    if (HasNoValue(optionalDouble))
                    {
                        return;
                    }

                    (target as UserSelectionConfiguratorOptionalDouble).Value = optionalDouble.Value;
                    (target as UserSelectionConfiguratorOptionalDouble).Visible = optionalDouble.Visible;
                    break;
                case UserSelectionConfiguratorOptionalBool optionalBool:
                    if (HasNoValue(optionalBool))
                    {
                        return;
                    }

                    (target as UserSelectionConfiguratorOptionalBool).Value = optionalBool.Value;
                    (target as UserSelectionConfiguratorOptionalBool).Visible = optionalBool.Visible;
                    break;
                case UserSelectionConfiguratorList sourceList:
                    if (sourceList.Count <= 0 || !sourceList.Visible)
                    {
                        return;
                    }
                    UserSelectionConfiguratorList targetList = target as UserSelectionConfiguratorList;
                    targetList.Visible = sourceList.Visible;
                    CopyRows(sourceList, sourceModel, targetList, targetModel);
                    break;
            }
        }

        /// <summary>
        /// Returns null when the service wrapper is not the concrete ServiceWrapper type. Each call
        /// creates a fresh ModelInitializer and stores it on the field, and picks a factory by
        /// device type. It also creates a local user-selection service over the result graph for
        /// this device, which is shared by the persistence manager and the core.
        /// </summary>
        protected UserSelectionConfiguratorCore CreateCore(Device device)
        {
            if (ResultCalculator.ServiceWrapper is not ServiceWrapper serviceWrapper)
            {
                return null;
            }

            ModelInitializer = new(serviceWrapper.ProductService);
            IUserSelectionConfiguratorFactory factory = CreateFactory(device, serviceWrapper);
            LocalGraphUserSelectionService localGraphUserSelectionService = new(ResultCalculator.ResultSolutionGraph, serviceWrapper.ProductService, device);

            return new UserSelectionConfiguratorCore(UserSelectionPersistenceManager.CreateManagerWithPersistence(device, localGraphUserSelectionService),
                serviceWrapper.ChangeTrackingService, factory, ModelInitializer, ResultCalculator.ServiceWrapper.TextAppComponent, serviceWrapper.CommercialService,
                serviceWrapper.WaitingPopUpService, ResultCalculator.ServiceWrapper.LocaleAppComponent, serviceWrapper.DialogService, localGraphUserSelectionService);
        }

        /// <summary>
        /// The device is created in the main project and named from the localized device-type text
        /// using the "{0}_{1}" pattern. Names already taken by devices of the same type in both the
        /// global and the result graph are passed in, so the new name differs from each of them.
        /// </summary>
        protected Device CreateDevice(IDeviceFactory deviceFactory, string deviceType)
        {
            string deviceTypeName = ResultCalculator.ServiceWrapper.GetDeviceTypeText(deviceType);
            Device device = deviceFactory.CreateDevice(ResultCalculator.MainProject, deviceType);
            IEnumerable<string> existingNames = GetAllDeviceNamesInSolution(deviceType);
            string name = NameHelper.CreateUniqueName(deviceTypeName, "{0}_{1}", existingNames);
            device.Name = name;

            return device;
        }

        /// <summary>
        /// "IdentCommunication" maps to the communication factory, and the three RFID-related type
        /// ids map to the RFID factory. Every other type id, including unexpected ones, falls
        /// through to the code reader factory.
        /// </summary>
        private IUserSelectionConfiguratorFactory CreateFactory(Device device, ServiceWrapper serviceWrapper)
        {
            return device.DeviceTypeId switch
            {
                "IdentCommunication" => new IdentCommunicationFactory(serviceWrapper, ResultCalculator.ResultSolutionGraph, device),
                "RfidSystems" or "IdentTransponder" or "HandheldSystems" => new RfidConfiguratorFactory(serviceWrapper, ResultCalculator.ResultSolutionGraph, device),
                _ => new CodeReaderConfiguratorFactory(serviceWrapper, ResultCalculator.ResultSolutionGraph, device),
            };
        }

        /// <summary>
        /// Returns the identifiables that readers will later connect to. When the module count is
        /// below one, nothing is created and the result is empty. For the IdentCommunication type,
        /// each module becomes its own device with its own configured model. For any other type,
        /// modules are added as articles onto as few backplane devices as needed.
        /// </summary>
        protected IEnumerable<Identifiable> CreateCommunicationDevices(IGraph model)
        {
            UserSelectionConfiguratorOptionalString communicationMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
            int nbrCommunicationModules = GetIdentCommunicationCount(model);
            string deviceType = GetPreferableDeviceType(communicationMlfbOption);
            if (nbrCommunicationModules < DefaultCommunicationCount)
            {
                return Enumerable.Empty<Identifiable>();
            }

            List<Identifiable> communicationDevices = new();
            if (deviceType == "IdentCommunication")
            {
                // A new factory and device are created for every module, so N modules give N
                // separate devices.
                for (int i = 0; i < nbrCommunicationModules; i++)
                {
                    IDeviceFactory deviceFactory = ResultCalculator.DeviceFactoryService.GetFactory(deviceType, ResultCalculator.ResultSolutionGraph);
                    var device = CreateDevice(deviceFactory, deviceType);
                    CreateIdentCommunicationModel(model, device);
                    // The list receives the device's first unplugged, order-only article that
                    // belongs to the communication-module group; when there is none, the device
                    // itself is added instead.
                    communicationDevices.Add(device.GetArticlesUnpluggedWithOrderOnly(ResultCalculator.ResultSolutionGraph).FirstOrDefault(IsCommunicationModule) is { } article ? article : device);
                }
            }
            else
            {
                // When the per-bus option has no value, each backplane device holds one module.
                // Example: 5 modules at 2 per bus gives 3 devices, holding 2, 2 and 1 modules.
                int communicationModulesPerBackplaneBus = CommonStructureHelper.GetCommunicationModuleCountPerBackplaneBusOption(model).GetValueOrDefault(DefaultCommunicationCount);
                int numbNeededDevices = GetNeededDevicesCount(nbrCommunicationModules, communicationModulesPerBackplaneBus);

                int reservedCommunicationModuleCount = 0;
                for (int i = 1; i <= numbNeededDevices; i++)
                {
                    // Together with the inner check, this stops as soon as every requested module
                    // has been placed, so the last device may be only partly filled.
                    if (reservedCommunicationModuleCount >= nbrCommunicationModules)
                    {
                        return communicationDevices;
                    }

                    IDeviceFactory deviceFactory = ResultCalculator.DeviceFactoryService.GetFactory(deviceType, ResultCalculator.ResultSolutionGraph);
                    Device device = CreateDevice(deviceFactory, deviceType);
                    for (int j = 0; j < communicationModulesPerBackplaneBus; j++)
                    {
                        if (reservedCommunicationModuleCount >= nbrCommunicationModules)
                        {
                            return communicationDevices;
                        }

                        // Each module is an article of the selected communication MLFB and
                        // receives its default accessories right after being added.
                        Article article = deviceFactory.AddArticle(communicationMlfbOption.Value);
                        communicationDevices.Add(article);
                        deviceFactory.AddDefaultAccessories(article);
                        reservedCommunicationModuleCount++;
                    }
                }
            }

            return communicationDevices;
        }

        /// <summary>
        /// A hidden MLFB option means the IdentCommunication device type is used; otherwise the
        /// type is derived from the selected MLFB, or from an empty string when no MLFB is set.
        /// </summary>
        private string GetPreferableDeviceType(UserSelectionConfiguratorOptionalString communicationMlfbOption)
        {
            if (!communicationMlfbOption.Visible)
            {
                return "IdentCommunication";
            }

            string communicationMlfb = communicationMlfbOption.GetValueOrDefault(string.Empty);
            IProductService productService = ResultCalculator.ServiceWrapper.ProductService;
            return CommunicationModuleDeviceTypeHelper.GetPreferableDeviceType(communicationMlfb, productService);
        }

        /// <summary>
        /// Membership is tested against the "CommunicationModule" article group of the product
        /// service.
        /// </summary>
        private bool IsCommunicationModule(Article article)
        {
            return ResultCalculator.ServiceWrapper.ProductService.IsMemberOfArticleGroup(article.Mlfb, "CommunicationModule");
        }

        /// <summary>
        /// The connection runs from sourceDevice to target; in this class the reader is always the
        /// source and the communication identifiable is the target.
        /// </summary>
        protected void CreateConnection(string connectionType, Identifiable target, Device sourceDevice)
        {
            Connection connection = SolutionFactory.CreateConnection();
            connection.ConnectionType = connectionType;
            ConnectionHelper.Add(ResultCalculator.ResultSolutionGraph, connection, sourceDevice, target);
        }

        /// <summary>
        /// With more readers than targets, readers are shared across targets using the per-module
        /// quota. Otherwise reader i goes to target i, and any extra targets stay unconnected.
        /// </summary>
        protected void CreateIdentCommunicationConnections(IGraph model, List<Device> readers, IReadOnlyList<Identifiable> communicationIdentifiables, int readerCountPerCommunicationModule)
        {
            if (readers.Count > communicationIdentifiables.Count)
            {
                CreateMultipleConnections(model, readers, communicationIdentifiables, readerCountPerCommunicationModule);
            }
            else
            {
                CreateSimpleConnections(model, readers, communicationIdentifiables);
            }
        }

        /// <summary>
        /// The communication page and cable-group options are copied into the new device's model.
        /// The module count is then forced to 1 and hidden, because each such device stands for a
        /// single module. Reset runs last so the core picks up these edits. CreateCore must come
        /// before CopyPage, because row copying needs the ModelInitializer it sets.
        /// </summary>
        private void CreateIdentCommunicationModel(IGraph model, Device device)
        {
            UserSelectionConfiguratorCore core = CreateCore(device);
            IGraph targetModel = core.Model;
            CopyPage("CommunicationPage", CommonStructureNames.CommunicationPage.All, model, targetModel, CommonStructureNames.CableGroup.All);
            UserSelectionConfiguratorOptionalInt identCommunicationCountOption = CommonStructureHelper.GetCommunicationModuleCountOption(targetModel);
            identCommunicationCountOption.Value = DefaultCommunicationCount;
            identCommunicationCountOption.Visible = false;
            core.Reset();
        }

        /// <summary>
        /// The first pass fills targets in order, up to readerCountPerCommunicationModule readers
        /// each. Example: 7 readers, 2 targets and 3 per module puts readers 1–3 on the first
        /// target and 4–6 on the second. Reader 7 is left for the second pass, which checks each
        /// target's remaining capacity and address space.
        /// </summary>
        private void CreateMultipleConnections(IGraph model, IReadOnlyList<Device> allSourceDevices, IReadOnlyList<Identifiable> communicationIdentifiables, int readerCountPerCommunicationModule)
        {
            List<KeyValuePair<Device, Identifiable>> communicationReaderMapping = GetReaderCommunicationModuleMappings(allSourceDevices, communicationIdentifiables, readerCountPerCommunicationModule).ToList();
            foreach (var reader in communicationReaderMapping)
            {
                Device device = reader.Key;
                Identifiable article = reader.Value;
                CreateConnection("IdentCommunication", article, device);
                ModifyForConnectionWithCommunication(model, device, article);
            }

            // Except compares Device instances, so only readers not mapped in the first pass are
            // visited here; their capacity checks see the connections already created above.
            foreach (Device device in allSourceDevices.Except(communicationReaderMapping.Select(m => m.Key)))
            {
                Identifiable target = GetAvailableTarget(communicationIdentifiables,device);
                if (target == null)
                {
                    // The first reader that finds no target ends the whole pass, so readers after
                    // it are not tried.
                    return;
                }

                CreateConnection("IdentCommunication", target, device);
                ModifyForConnectionWithCommunication(model, device, target);
            }
        }

        /// <summary>
        /// Reader i connects to target i; the caller only takes this path when there are at least
        /// as many targets as readers, so the index stays in range.
        /// </summary>
        private void CreateSimpleConnections(IGraph model, IReadOnlyList<Device> allSourceDevices, IReadOnlyList<Identifiable> communicationIdentifiables)
        {
            for (int i = 0; i < allSourceDevices.Count; i++)
            {
                Identifiable communicationIdentifiable = communicationIdentifiables[i];
                Device reader = allSourceDevices[i];
                CreateConnection("IdentCommunication", communicationIdentifiable, reader);
                ModifyForConnectionWithCommunication(model, reader, communicationIdentifiable);
            }
        }

        /// <summary>
        /// Union removes duplicate Device entries between the global and result graphs before names
        /// are projected; equal names on different devices are still returned more than once.
        /// </summary>
        protected IEnumerable<string> GetAllDeviceNamesInSolution(string deviceType)
        {
            var solutions = ResultCalculator.ServiceWrapper.GlobalSolutionGraph.GetIdentifiables<Device>().Where(device => device.DeviceTypeId == deviceType);
            var compliations = ResultCalculator.ResultSolutionGraph.GetIdentifiables<Device>().Where(device => device.DeviceTypeId == deviceType);
            return solutions.Union(compliations).Select(item => item.Name);
        }

        /// <summary>
        /// Returns the first target that can accept this reader, or null. A target that is not an
        /// Article is returned at once without any checks. For an Article, the target is skipped
        /// once its incoming IdentCommunication connections reach the maximum reader count, which
        /// depends on whether the reader carries an RF600 reader MLFB. Otherwise the target is
        /// chosen when the address space left over by the modules of already-connected devices
        /// covers the space this reader's first article needs.
        /// </summary>
        private Identifiable GetAvailableTarget(IEnumerable<Identifiable> communicationIdentifiables, Device source)
        {
            bool modulesNeeded = source.GetArticlesUnpluggedWithOrderOnly(ResultCalculator.ResultSolutionGraph).Any(article => IdentCommunicationHelper.IsRf600ReaderMlfb(ResultCalculator.ServiceWrapper.ProductService, article.Mlfb));
            Article sourceArticle = source.GetArticlesUnpluggedWithOrderOnly(ResultCalculator.ResultSolutionGraph).FirstOrDefault();
            foreach (var identifiable in communicationIdentifiables)
            {
                if (identifiable is not Article communicationArticle)
                    return identifiable;

                IEnumerable<Connection> ioLinkConnections = ConnectionHelper.GetDirectIncomingConnections(ResultCalculator.ResultSolutionGraph, identifiable, conn => conn.ConnectionType == "IdentCommunication").ToList();
                int maxReaderCount = IdentCommunicationHelper.GetMaxReaderCount(ResultCalculator.ServiceWrapper.ProductService, communicationArticle.Mlfb, modulesNeeded);
                if (maxReaderCount <= ioLinkConnections.Count())
                {
                    continue;
                }

                var connectedModules = ioLinkConnections.Select(connection => connection.Source).OfType<Device>().SelectMany(ioLinkDevice => IoLinkBusinessHelper.GetModulesInSlots(ioLinkDevice, ResultCalculator.ResultSolutionGraph));
                var availableSpace = IoLinkBusinessHelper.GetAvailableAddressSpace(ResultCalculator.ServiceWrapper.ProductService, communicationArticle, connectedModules.Select(article => article.Mlfb));
                // When the reader has no such article, a null MLFB is passed for the needed
                // address space.
                var neededSpace = IoLinkBusinessHelper.GetAddressSpace(ResultCalculator.ServiceWrapper.ProductService, sourceArticle?.Mlfb);

                if (availableSpace >= neededSpace)
                    return identifiable;
            }

            return null;
        }

        /// <summary>
        /// Returns 0 when no connection type is chosen or when the type is "Other". Otherwise it
        /// returns the module count option's value, or 1 when that option is empty. A value of 0 or
        /// less leads CreateCommunicationDevices to return nothing.
        /// </summary>
        private static int GetIdentCommunicationCount(IGraph model)
        {
            UserSelectionConfiguratorOptionalString connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);
            if (!connectionTypeOption.HasValue)
            {
                return 0;
            }

            if (!connectionTypeOption.ValueIsEqualTo("RfidConfigurator.CommunicationPage.ConnectionType.Other"))
            {
                UserSelectionConfiguratorOptionalInt communicationModulesCount = CommonStructureHelper.GetCommunicationModuleCountOption(model);
                if (communicationModulesCount.HasValue)
                {
                    return communicationModulesCount.Value;
                }
            }
            else
            {
                return 0;
            }

            return DefaultCommunicationCount;
        }

        /// <summary>
        /// Integer ceiling division. Example: 5 and 2 gives 2, and since 2*2=4 &lt; 5 the result is
        /// 3; 4 and 2 gives exactly 2.
        /// </summary>
        private static int GetNeededDevicesCount(int mainCount, int modulesInDeviceCount)
        {
            int neededDevices = mainCount / modulesInDeviceCount;
            if (neededDevices * modulesInDeviceCount < mainCount)
            {
                return neededDevices + 1;
            }
            else
            {
                return neededDevices;
            }
        }

        /// <summary>
        /// A lazy iterator over a queue of readers: each communication identifiable gets up to
        /// readerCountPerModule readers, and the sequence ends once the queue is empty. The caller
        /// materializes it with ToList, so the queue is consumed only once.
        /// </summary>
        private static IEnumerable<KeyValuePair<Device, Identifiable>> GetReaderCommunicationModuleMappings(IReadOnlyList<Device> allSourceDevices, IReadOnlyList<Identifiable> communicationIdentifiables, int readerCountPerModule)
        {
            Queue<Device> readerQueue = allSourceDevices.ToQueue();
            foreach (Identifiable communicationArticle in communicationIdentifiables)
            {
                for (int counter = 0; counter < readerCountPerModule; counter++)
                {
                    if (!readerQueue.Any())
                    {
                        yield break;
                    }

                    Device device = readerQueue.Dequeue();
                    yield return new KeyValuePair<Device, Identifiable>(device, communicationArticle);
                }
            }
        }

        private static bool HasNoValue(UserSelectionConfiguratorOptionalValueBase option)
        {
            return !option.HasValue;
        }

        /// <summary>
        /// Builds a new core for the reader and points its ident-communication-device option at the
        /// target's Id. It then copies the connection page and cable-group options from the source
        /// model into it and resets the core. Each call replaces the shared ModelInitializer.
        /// </summary>
        private void ModifyForConnectionWithCommunication(IGraph model, Device reader, Identifiable communication)
        {
            UserSelectionConfiguratorCore readerCore = CreateCore(reader);
            UserSelectionConfiguratorOptionalString identCommunicationDeviceOption = CommonStructureHelper.GetIdentCommunicationDeviceOption(readerCore.Model);
            identCommunicationDeviceOption.Value = communication.Id;
            CopyPage("ConnectionPage", CommonStructureNames.ConnectionPage.All, model, readerCore.Model, CommonStructureNames.CableGroup.All);
            readerCore.Reset();
        }
    }
}
