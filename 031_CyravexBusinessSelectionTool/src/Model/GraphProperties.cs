using System.Linq;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines Appkeys for IGraph Properties 
    /// </summary>
    public struct GraphProperties
    {
        #region SelectionTool

        #region SelectionTool General

        /// <summary>
        /// AutomationMlId of COMOS
        /// </summary>
        public const string AutomationMlId = "AutomationMlId";

        /// <summary>
        /// AutomationMlIoSystemId of COMOS
        /// </summary>
        public const string AutomationMlIoSystemId = "AutomationMlIoSystemId";

        /// <summary>
        /// AutomationMlNodeId of COMOS
        /// </summary>
        public const string AutomationMlNodeId = "AutomationMlNodeId";

        /// <summary>
        /// AutomationMlPortId of COMOS
        /// </summary>
        public const string AutomationMlPortId = "AutomationMlPortId";

        /// <summary>
        /// AutomationMlCommunicationInterfaceId of COMOS
        /// </summary>
        public const string AutomationMlCommunicationInterfaceId = "AutomationMlCommunicationInterfaceId";

        /// <summary>
        /// AutomationMlGsdDeviceTypeIdentifier of COMOS
        /// </summary>
        public const string AutomationMlGsdDeviceTypeIdentifier = "AutomationMlGsdDeviceTypeIdentifier";

        /// <summary>
        /// Only important wenn Articles of Rack35 are transferred to COMOS and Design
        /// </summary>
        public const string AutomationMlGsdRackTypeIdentifier = "AutomationMlGsdRackTypeIdentifier";

        /// <summary>
        /// The head module is the module that must generated to the automation ml in the form of a Source Of Information Gsd ..
        /// </summary>
        public const string AutomationMlGsdHeadModuleIdentifier = "AutomationMlGsdHeadModuleIdentifier";

        /// <summary>
        /// name corresponding with the head module identifier
        /// </summary>
        public const string AutomationMlGsdHeadModuleName = "AutomationMlGsdHeadModuleName";

        /// <summary>
        /// type name corresponding with the head module identifier
        /// </summary>
        public const string AutomationMlGsdHeadModuleTypeName = "AutomationMlGsdHeadModuleTypeName";

        /// <summary>
        /// 24 volt network has an error
        /// </summary>
        public const string Cc24VoltErrorText = Device.Dc24VoltNetworkErrorTextIds;

        /// <summary>
        /// app that edits this graph
        /// </summary>
        public const string Editor = "Editor";

        /// <summary>
        /// The application that called us last (e.g. Design, ET200pro, ...)
        /// </summary>
        public const string Application = "Application";

        /// <summary>
        /// This property is only used for comparing imported projects with original projects in our ChangeManager
        /// </summary>
        public const string ItemNotes = "ItemNotes";

        /// <summary>
        /// The stored key contains an underscore that the constant name does not, so renaming the
        /// constant is harmless, but changing the string makes graphs saved with the old key
        /// unreadable under this name.
        /// </summary>
        public const string FrontConnectorSystemCabling = "FrontConnector_SystemCabling";

        /// <summary>
        /// Topic ID
        /// </summary>
        public const string TopicId = "TopicID";

        /// <summary>
        /// Topic number
        /// </summary>
        public const string TopicRevision = "TopicRevision";

        #endregion

        #region SelectionTool Device

        /// <summary>
        /// Edited sum price
        /// </summary>
        public const string EditSumPrice = "EditSumPrice";

        #endregion

        #region SelectionTool Project

        /// <summary>
        /// Error status of the 24 volt network
        /// </summary>
        private const string Dc24VoltErrorStatus = Device.Dc24VoltNetworkErrorStatus;

        #endregion

        /// <summary>
        /// ArticleContainer
        /// </summary>
        public struct ArticleContainer
        {
            /// <summary> ContainerType(Type) </summary>
            public const string ContainerType = "ContainerType";

            /// <summary> IsOrder(Type) </summary>
            public const string IsOrder = "IsOrder";

            /// <summary> SingleArticles type </summary>
            public const string SingleArticlesType = "Single_Network_Articles";

            /// <summary>OrderCountChanges type</summary>
            public const string OrderCountChangesType = "Order_Count_Changes";

            /// <summary>OptimizedArticles type</summary>
            public const string OptimizedArticleType = "OptimizedArticles";

            /// <summary>
            /// Defines allowed types
            /// </summary>
            public struct ContainerTypes
            {
                /// <summary>
                /// NetworksArticle container of SelectionTool
                /// </summary>
                public const string NetworkArticle = "NetworkArticle";

                /// <summary>
                /// OrderCountChanges container of SelectionTool
                /// </summary>
                public const string OrderCountChanges = "OrderCountChanges";

                /// <summary>
                /// SingleArticles container of SelectionTool
                /// </summary>
                public const string SingleArticles = "SingleArticles";

                /// <summary>
                /// OptimizedArticle container of SelectionTool
                /// </summary>
                public const string OptimizedArticles = "OptimizedArticles";

                /// <summary>
                /// All property states are represented by the result of this method. Please keep the list updated if you change
                /// this struct!
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> All()
                {
                    // All() lists the four ContainerTypes values in this fixed order, and callers
                    // that enumerate it see them in this order. These are separate from the
                    // ArticleContainer *Type constants above; for example, SingleArticles is
                    // "SingleArticles" while SingleArticlesType is "Single_Network_Articles".
                    // Neither set is derived from the other.
                    yield return NetworkArticle;
                    // As an iterator, All() builds nothing in advance and re-yields the constants
                    // on every enumeration. Repeated calls are cheap and always give the same four
                    // strings.
                    yield return OrderCountChanges;
                    // Any constant added to ContainerTypes must also be yielded here, or code that
                    // checks membership against All() will not recognize the new container type.
                    yield return SingleArticles;
                    // The set has no duplicates today, so a Distinct or a set built from it has
                    // four entries. Adding a value equal to an existing one would change that.
                    yield return OptimizedArticles;
                }
            }
        }

        /// <summary>
        /// Common <see cref="IGraph"/> Properties for Racks
        /// </summary>
        public struct Rack
        {
            /// <summary>
            /// Names for the Slots
            /// setting slotNames have about same function as setting slotDistance to zero
            /// </summary>
            public const string SlotNames = "SlotNames";

            /// <summary>
            /// Indicates that the Slots will placed than with the given Distance
            /// VisibleSlotDistance was renamed to SlotDistance
            /// </summary>
            public const string SlotDistance = "SlotDistance";

            /// <summary>
            /// Defines the RackType, used to differ between central and extension rack
            /// </summary>
            public struct RackType
            {
                /// <summary>
                /// Property Name for the RackType
                /// </summary>
                public const string Key = "RackType";

                /// <summary>
                /// Value for a central rack
                /// </summary>
                public const string Central = "Central";

                /// <summary>
                /// Default gets new created whenever no RackType exists(Central is used)
                /// </summary>
                public const string Default = "Default";

                /// <summary>
                /// Value for a extension rack
                /// </summary>
                public const string Extension = "Extension";

                /// <summary>
                /// All property states are represented by the result of this method. Please keep the list updated if you change
                /// this struct!
                /// </summary>
                public static System.Collections.Generic.IEnumerable<string> GetRackTypes()
                {
                    // GetRackTypes yields only Central and Extension, in that order. Default is
                    // deliberately absent, so a membership check against this list treats
                    // "Default" as not a rack type even though it may appear as a stored RackType
                    // value.
                    yield return Central;
                    // Any new rack type value added to RackType must be yielded here as well, or
                    // validation and enumeration based on GetRackTypes will not see it.
                    yield return Extension;
                }
            }
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for AccessoryModules
        /// </summary>
        public struct AccessoryModule
        {
            /// <summary>
            /// SaveGraphPathValues
            /// </summary>
            public const string SaveGraphPathValues = nameof(SaveGraphPathValues);
        }

        /// <summary>
        /// <see cref="IGraph"/> properties for SubGroups by type <see cref="Model.CatalogItemTypes.ExtensibleGroup"/>.
        /// </summary>
        public struct AccessorySubGroup
        {
            /// <summary>
            /// str_...
            /// TextId for the Group of Accessories
            /// </summary>
            public const string CatalogText = nameof(CatalogText);

            /// <summary>
            /// IsAccessoryGroup
            /// Specifies whether a subgroup is an AccessoryGroup
            /// </summary>
            public const string IsAccessoryGroup = nameof(IsAccessoryGroup);
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for an Article
        /// </summary>
        public struct Article
        {
            /// <summary>
            /// ConfiguredMlfb => Mlfb which has been configured by a customer => mlfb of the configured model the automation system
            /// Mlfb => contains the mlfb of the configurationOption for this module (Datacontract of Webservice)
            /// </summary>
            public const string ConfiguredMlfb = "ConfiguredMlfb";

            /// <summary>
            /// Is true if there was an AdaptMlfb. Setting this, also set that the graph need an update
            /// </summary>
            public const string MlfbChanged = "MlfbChanged";

            /// <summary>
            /// The current consumption of this article
            /// </summary>
            public const string CurrentConsumption = "CurrentConsumption";

            /// <summary>
            /// The current consumption of this article
            /// </summary>
            public const string CurrentConsumptionMax = "CurrentConsumptionMax";

            /// <summary>
            /// True if this article was created automatically by the network sizer, false if it was created manually
            /// </summary>
            public const string CreatedBySizer = nameof(CreatedBySizer);
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for an Cartitem
        /// </summary>
        public struct CartItem
        {
            /// <summary>
            /// Count
            /// </summary>
            public const string Count = nameof(Count);
        }


        /// <summary>
        /// <see cref="IGraph"/> Properties for ConfigurationOptions
        /// </summary>
        public struct ConfigurationOption
        {
            /// <summary>
            /// Sort the ConfigurationOptions for UI
            /// </summary>
            public const string Sort = "Sort";

            /// <summary>
            /// Information about which option will for a configuration of an article
            /// Selected
            /// </summary>
            public const string Selected = "Selected";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for all ConnectableArticles
        /// </summary>
        public struct ConnectableArticle
        {
            /// <summary>
            /// Ports of the connectable article
            /// </summary>
            public const string Ports = "Ports";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for all Connections
        /// </summary>
        public struct Connection
        {
            /// <summary>
            /// Display name
            /// </summary>
            public const string DisplayName = "DisplayName";

            /// <summary>
            /// if AutoGenerate is false than this connection is from the user
            /// </summary>
            public const string AutoGenerate = "AutoGenerate";

            /// <summary>
            /// type of th connection
            /// </summary>
            public const string ConnectionType = "ConnectionType";

            /// <summary>
            /// the id of the sub source in <see cref="Cyravex.Graph.IEdge"/> with no subsource this should be kept as zero
            /// </summary>
            public const string SubSourceId = "SubSourceId";

            /// <summary>
            /// the id of the sub target in <see cref="Cyravex.Graph.IEdge"/> with no subtarget this should be kept as zero
            /// </summary>
            public const string SubTargetId = "SubTargetId";
        }


        /// <summary>
        /// <see cref="IGraph"/> Properties for all devices
        /// </summary>
        public struct Device
        {
            /// <summary>
            /// ID to reference other devices
            /// </summary>
            public const string ReferenceId = "ReferenceId";

            /// <summary>
            /// True if this device was created by the network sizer
            /// </summary>
            public const string CreatedBySizer = nameof(CreatedBySizer);

            /// <summary>
            /// Configuration of this article that was done by the sizer
            /// </summary>
            public const string SizerConfiguration = nameof(SizerConfiguration);

            /// <summary>
            /// Property key for <see cref="Constants.TargetStatus"/> id
            /// </summary>
            public const string Dc24VoltNetworkErrorStatus = "Dc24VoltNetworkErrorStatus";

            /// <summary>
            /// Property key for <see cref="Constants.TargetStatus"/> text id
            /// </summary>
            public const string Dc24VoltNetworkErrorTextIds = "Dc24VoltNetworkErrorText";

            /// <summary>
            /// Property key for modified peak current.
            /// </summary>
            public const string ModifiedPeakCurrent = "ModifiedPeakCurrent";

            /// <summary>
            /// Property key for locking.
            /// </summary>
            public const string Locked = "Locked";

            /// <summary>
            /// Property key for modified rated current.
            /// </summary>
            public const string ModifiedRatedCurrent = "ModifiedRatedCurrent";

            /// <summary>
            /// Id of the <see cref="Cyravex.Business.SelectionTool.Model.DeviceType"/>
            /// </summary>
            public const string DeviceTypeId = "DeviceTypeId";

            /// <summary>
            /// Property key for the order flag
            /// </summary>
            public const string IsOrder = "IsOrder";

            /// <summary>
            /// Default value for slot selection.
            /// </summary>
            public const string DefaultSlotSelection = "DefaultSlotSelection";

            /// <summary>
            /// Fallback default value for slot selection. Used when no other option could be found. Should stay &lt; 100 as it is the fallback for ET200.
            /// </summary>
            public const string FallbackDefaultSlotSelection = "FallbackDefaultSlotSelection";

            /// <summary>
            /// Property postfix for
            /// <see cref="LogicalNetworkPrefix"/>Placement
            /// </summary>
            public const string LogicalNetworkPlacement = LogicalNetworkPrefix + PlacementPostfix;

            /// <summary>
            /// Property postfix for <see cref="LogicalNetworkPrefix"/>X
            /// </summary>
            public const string LogicalNetworkX = LogicalNetworkPrefix + XPostfix;

            /// <summary>
            /// Property postfix for <see cref="LogicalNetworkPrefix"/>Y
            /// </summary>
            public const string LogicalNetworkY = LogicalNetworkPrefix + YPostfix;

            /// <summary>
            /// Property postfix for <see cref="LogicalNetworkPrefix"/>Z
            /// </summary>
            public const string LogicalNetworkZ = LogicalNetworkPrefix + ZPostfix;

            /// <summary>
            /// Property postfix for <see cref="LogicalNetworkPrefix"/>Visibility
            /// </summary>
            public const string LogicalNetworkVisibility = LogicalNetworkPrefix + VisibilityPostfix;

            /// <summary>
            /// Property postfix for <see cref="PhysicalNetworkPrefix"/>Placement
            /// </summary>
            public const string PhysicalNetworkPlacement = PhysicalNetworkPrefix + PlacementPostfix;

            /// <summary>
            /// Property postfix for <see cref="PhysicalNetworkPrefix"/>X
            /// </summary>
            public const string PhysicalNetworkX = PhysicalNetworkPrefix + XPostfix;

            /// <summary>
            /// Property postfix for <see cref="PhysicalNetworkPrefix"/>Y
            /// </summary>
            public const string PhysicalNetworkY = PhysicalNetworkPrefix + YPostfix;

            /// <summary>
            /// Property postfix for <see cref="PhysicalNetworkPrefix"/>Z
            /// </summary>
            public const string PhysicalNetworkZ = PhysicalNetworkPrefix + ZPostfix;

            /// <summary>
            /// Property postfix for <see cref="PhysicalNetworkPrefix"/>Visibility
            /// </summary>
            public const string PhysicalNetworkVisibility = PhysicalNetworkPrefix + VisibilityPostfix;

            /// <summary>
            /// Property postfix for <see cref="Dc24VoltPrefix"/>Placement
            /// </summary>
            public const string Dc24VoltNetworkPlacement = Dc24VoltPrefix + PlacementPostfix;

            /// <summary>
            /// Property postfix for <see cref="Dc24VoltPrefix"/>X
            /// </summary>
            public const string Dc24VoltNetworkX = Dc24VoltPrefix + XPostfix;

            /// <summary>
            /// Property postfix for <see cref="Dc24VoltPrefix"/>Y
            /// </summary>
            public const string Dc24VoltNetworkY = Dc24VoltPrefix + YPostfix;

            /// <summary>
            /// Property postfix for <see cref="Dc24VoltPrefix"/>Z
            /// </summary>
            public const string Dc24VoltNetworkZ = Dc24VoltPrefix + ZPostfix;

            /// <summary>
            /// Property postfix for <see cref="Dc24VoltPrefix"/>Visibility
            /// </summary>
            public const string Dc24VoltNetworkVisibility = Dc24VoltPrefix + VisibilityPostfix;

            /// <summary>
            /// Property prefix for all logical networks
            /// </summary>
            public const string LogicalNetworkPrefix = "LogicalNetwork";

            /// <summary>
            /// Property prefix for all physical networks
            /// </summary>
            public const string PhysicalNetworkPrefix = "PhysicalNetwork";

            /// <summary>
            /// Property prefix for Dc 24 Volt
            /// </summary>
            public const string Dc24VoltPrefix = "Dc24Volt";

            /// <summary>
            /// Property postfix for all types where the placement top/bottom is set.
            /// </summary>
            public const string PlacementPostfix = "Placement";

            /// <summary>
            /// Property postfix for all types where the visibility is set.
            /// </summary>
            public const string VisibilityPostfix = "Visibility";

            /// <summary>
            /// Property postfix for x-coordinate
            /// </summary>
            public const string XPostfix = "X";

            /// <summary>
            /// Property postfix for y-coordinate
            /// </summary>
            public const string YPostfix = "Y";

            /// <summary>
            /// Property postfix for z-coordinate
            /// </summary>
            public const string ZPostfix = "Z";

            /// <summary>
            /// Property postfix for the width for the device on a network
            /// </summary>
            public const string WidthPostfix = "Width";

            /// <summary>
            /// Property postfix for the height for the device on a network
            /// </summary>
            public const string HeightPostfix = "Height";
        }

        /// <summary>
        /// <see cref="Cyravex.Graph.IGraph"/> Properties for the <see cref="CatalogItemTypes.DeviceFamily"/>.
        /// </summary>
        public struct DeviceFamily
        {
            /// <summary>
            /// Constant values for <see cref="DeviceFamily"/> properties.
            /// </summary>
            public struct Keys
            {
                /// <summary>
                /// If true this deviceFamily can not be used to create devices
                /// </summary>
                public const string CanNotBeCreatedAsDevice = "CanNotBeCreatedAsDevice";

                /// <summary>
                /// Indicates that this device needs an article for creation. E.g. SwitchUnmanaged, it needs a coupling and condition module
                /// </summary>
                public const string NeedArticleForDeviceCreation = "NeedArticleForDeviceCreation";

                /// <summary>
                /// Indicates that the SelectionTool should use the first article that is usu.NoNetworkingNecessary
                /// </summary>
                public const string UseUnpluggedArticlesForNetworking = "UseUnpluggedArticlesForNetworking";

                /// <summary>
                /// Indicates the view that should be opened
                /// </summary>
                public const string ConfigurationWizardFileName = "ConfigurationWizardFileName";

                /// <summary>
                /// Indicates the folder that should be opened in the article selector
                /// </summary>
                public const string ArticleSelectorDescription = "ArticleSelectorDescription";

                /// <summary>
                /// caption to the <see cref="ArticleSelectorDescription"/>
                /// </summary>
                public const string ArticleSelectorDescriptionCaption = "ArticleSelectorDescriptionCaption";

                /// <summary>
                /// Picture of the Complete-Configuration-Wizard
                /// </summary>
                public const string AccessoryImage = "AccessoryImage";

                /// <summary>
                /// Disables the assistant for a <see cref="DeviceFamily"/> which is a parent to some other
                /// <see cref="CatalogItemTypes.Filter"/>
                /// </summary>
                public const string IsAssistantDisabled = "IsAssistantDisabled";

                /// <summary>
                /// Prefix for all filter query parameters to the webservice
                /// </summary>
                public const string FilterIdPrefix = "FilterIdPrefix";

                /// <summary>
                /// Type of the filter (e.g. String, Number)
                /// </summary>
                public const string FilterType = "FilterType";

                /// <summary>
                /// Name of the filter, typically it displays the name of the filterId
                /// </summary>
                public const string FilterName = "FilterName";

                /// <summary>
                /// Delta has to be be create in costproducts
                /// </summary>
                public const string Compareable = "Compareable";

                /// <summary>
                /// Data source for filter attribute if filter excessed the limits the dropdown
                /// </summary>
                public const string FilterDataSource = "DataSource";

                /// <summary>
                /// Value to determine the visualization of the filter as drop down or radio group
                /// </summary>
                public const string FilterVisualizationStyle = "FilterVisualizationStyle";
            }

            /// <summary>
            /// Constant value for <see cref="DeviceFamily"/> properties.
            /// </summary>
            public struct Values
            {
                /// <summary>
                /// Typical for all boolean properties
                /// </summary>
                public const string False = "False";

                /// <summary>
                /// Typical for all boolean properties
                /// </summary>
                public const string True = "True";

                /// <summary>
                /// Value for <see cref="Keys.IsAssistantDisabled"/>
                /// Shows that the assistant is disabled
                /// </summary>
                public const string Assistant = "Assistant";

                /// <summary>
                /// Value for <see cref="Keys.IsAssistantDisabled"/>
                /// Shows that the assistant one level above is disabled
                /// </summary>
                public const string DeviceType = "DeviceType";
            }
        }

        /// <summary>
        /// <see cref="IGraph"/>
        /// </summary>
        public struct Edge
        {
            /// <summary>
            /// specifies the rack position inside the device
            /// </summary>
            public const string RackPositionInDevice = "RackPositionInDevice";
        }


        /// <summary>
        /// Defines Appkeys for the IGraph Properties of an EndToConnectorConnection
        /// </summary>
        public struct EndToConnectorConnection
        {
            /// <summary>
            /// The index of the connector that is used to connect to a plug or antenna
            /// </summary>
            public const string Port = "Port";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for an ExtensibleGroup.
        /// </summary>
        public struct ExtensibleGroup
        {
            /// <summary>
            /// Identifier of the group type of the ExtensibleGroup
            /// </summary>
            public const string GroupTypeId = nameof(GroupTypeId);
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for all Identifiables
        /// </summary>
        public struct Identifiable
        {
            /// <summary>
            /// Date at which the <see cref="Cyravex.Business.SelectionTool.Model.Identifiable"/> was created
            /// </summary>
            public const string CreationTime = "CreationTime";

            /// <summary>
            /// Date at which the last write occurred for the <see cref="Cyravex.Business.SelectionTool.Model.Identifiable"/>
            /// </summary>
            public const string LastWriteTime = "LastWriteTime";

            /// <summary>
            /// the order Count
            /// </summary>
            public const string OrderCount = "OrderCount";

            /// <summary>
            /// The Id of the acknowledged ConstraintViolations
            /// </summary>
            public const string AcknowledgedKey = "AcknowledgedInfoRuleConstraintViolations";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for all Identifiables
        /// </summary>
        public struct Miscellaneous
        {
            /// <summary>
            /// Regex Pattern of the Supplement articles for the Z-Optionen which are not combinded with the W-Optionen 
            /// e.g 3RK4400-3QL55-0QJ21-0RJ33-0WW0  -> 0WW0
            /// </summary>
            public const string ZOptionTextRegexPattern = "ZOptionTextRegexPattern";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for all Identifiables
        /// </summary>
        public struct Name
        {
            /// <summary>Key for the Devicename property</summary>
            public const string PropertyKey = "Name";

            /// <summary>Max length of the allowed Devicename</summary>
            public const int MaxLength = 100;

            /// <summary>Min length of the allowed Devicename</summary>
            public const int MinLength = 1;

            /// <summary>String to show that a text has been shortened <example>Example Name</example></summary>
            public const string TextEnding = "…";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for Networks
        /// </summary>
        public struct Network
        {
            /// <summary>
            /// defines the type of a network
            /// </summary>
            public const string NetworkType = "NetworkType";

            /// <summary>
            /// prefix of the properties for the position of the network connection container
            /// </summary>
            public const string NetworkingPositionPrefix = "NetworkingPosition";

            /// <summary>
            /// Suffix of the property storing the relative y-position of the network connection container
            /// </summary>
            public const string NetworkingPositionY = NetworkingPositionPrefix + YPostfix;

            /// <summary>
            /// Suffix of the property storing the relative z-position of the network connection container
            /// </summary>
            public const string NetworkingPositionZ = NetworkingPositionPrefix + ZPostfix;

            /// <summary>
            /// property storing the visibility of the network connection container
            /// </summary>
            public const string NetworkingVisibility = "NetworkingVisibility";

            /// <summary>
            /// Suffix of the property storing the relative y-position inside a device
            /// </summary>
            public const string YPostfix = "Y";

            /// <summary>
            /// Suffix of the property storing the relative z-position inside a device
            /// </summary>
            public const string ZPostfix = "Z";

            /// <summary>
            /// A 24 volt network has an error
            /// </summary>
            public const string Dc24VoltNetworkErrorStatus = Device.Dc24VoltNetworkErrorStatus;

            /// <summary>
            /// Property key for <see cref="Constants.TargetStatus"/> text id
            /// </summary>
            public const string Dc24VoltNetworkErrorTextIds = Device.Dc24VoltNetworkErrorTextIds;
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for a NetworkInterface
        /// </summary>
        public struct NetworkInterface
        {
            /// <summary>
            /// Can contain some additional Information about a network
            /// </summary>
            public const string AdditionalNetworkInformation = nameof(AdditionalNetworkInformation);

            /// <summary>
            /// The most common Address of the network Interface
            /// </summary>
            public const string Address = "Address";

            /// <summary>
            /// True if the <see cref="Model.NetworkInterface"/> is virtual, e.g. an integrate switch in an automation device.
            /// </summary>
            public const string IsVirtual = "IsVirtual";

            /// <summary>
            /// True if the <see cref="Model.NetworkInterface"/> is an I/O device, e.g. an integrate switch in an ET200.
            /// </summary>
            public const string IsIoDevice = "IsIoDevice";

            /// <summary>
            /// The top-bottom placement of a network interface
            /// </summary>
            public const string NetworkingPlacement = "NetworkingPlacement";

            /// <summary>
            /// The left-right placement of a network interface
            /// </summary>
            public const string NetworkingPositionX = "NetworkingPositionX";

            /// <summary>
            /// The top-bottom placement of a network interface
            /// </summary>
            public const string NetworkingPositionY = "NetworkingPositionY";

            /// <summary>
            /// The front-back placement of a network interface
            /// </summary>
            public const string NetworkingPositionZ = "NetworkingPositionZ";

            /// <summary>
            /// The visibility of a network interface
            /// </summary>
            public const string NetworkingVisibility = "NetworkingVisibility";

            /// <summary>
            /// The position of the port in the article that belong to this interface => <see cref="Cyravex.Graph.INode.Id"/>
            /// </summary>
            public const string PositionInArticle = "PositionInArticle";

            /// <summary>
            /// The most common Running mode of an Interface
            /// </summary>
            public const string RunningMode = "RunningMode";

            /// <summary>
            /// The most common Subnet mask of an Interface
            /// </summary>
            public const string SubnetMask = "SubnetMask";

            /// <summary>
            /// if true this modules was created by an AutoRuleProvider (ET200eco)
            /// </summary>
            public const string CreatedByAutoRule = "CreatedByAutoRule";

            /// <summary>
            /// The count of an Ports, the article should have
            /// </summary>
            public const string UndefinedPortsCount = "UndefinedPortsCount";

            /// <summary>
            /// Meant to be used in combination with the wireless LAN interface type
            /// </summary>
            public const string CanBeMaster = "CanBeMaster";

            /// <summary>
            /// Used to identify the kind of 24 volt interface added to a device.
            /// </summary>
            public const string Dc24VoltInterfaceType = "Dc24VoltInterfaceType";
              
            /// <summary>
            /// Values for specific typed network interfaces
            /// </summary>
            public struct Values
            {
                /// <summary>
                /// The interface is part of a 1L zone (Power-Feed-Through-Modul).
                /// </summary>
                public const string Dc24Volt1L = "Dc24Volt1L";

                /// <summary>
                /// The interface is part of a 2L zone (Power Supply without Power-FeedThrough-Modul).
                /// </summary>
                public const string Dc24Volt2L = "Dc24Volt2L";

                /// <summary>
                /// The interface is asigned to a Power-Supply-Modul.
                /// </summary>
                public const string Dc24VoltPowerSupply = "Dc24VoltPowerSupply";

                /// <summary>
                /// The interface has Redundancy-Modul included.
                /// </summary>
                public const string Dc24VoltRedundancy = "Dc24VoltRedundancy";
            }
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for <see cref="Cyravex.Graph.INode"/>s.
        /// </summary>
        public struct Node
        {
            /// <summary>
            /// The user selections of the <see cref="Cyravex.Graph.INode"/>
            /// </summary>
            public const string UserSelections = "UserSelections";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for Devices (Inherits from <see cref="Constants.Identifiable_PropertyConstants"/>)
        /// </summary>
        public struct OrderDelta
        {
            /// <summary>
            /// If true, this OrderDelta is a new added Device to an existing project
            /// </summary>
            public const string IsOrder = "IsOrder";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for Projects
        /// </summary>
        public struct Project
        {
            /// <summary>
            /// Determines whether a project is locked for editing. SelectionTool &lt;-&gt; Design communication sets it to "locked".
            /// </summary>
            public const string Locked = "Locked";

            /// <summary>Summary of all devices of this project that were a result of a Sizer configuration</summary>
            public const string SizerDevicesCount = "SizerDevicesCount";

            /// <summary>
            /// If last calculationStatus of the sizer was complete this property will be set to complete,
            /// otherwise it will stay empty
            /// </summary>
            public const string SizerStatus = "SizerStatus";

            /// <summary>
            /// Mappings of all DalrilinDevsices with their VendorDeviceTypes, which is their MLFB
            /// </summary>
            public const string DalrilinDeviceTypeMlfbMappings = "DalrilinDeviceTypeMlfbMappings";

            /// <summary>Certificate number of the project (only Germany)</summary>
            public const string DalrilinCertificateNumber = "DalrilinCertificateNumber";

            /// <summary>
            /// sorting of navigation bar
            /// </summary>
            public const string NavigationSorting = "NavigationSorting";

            /// <summary>
            /// Indicates setting for protective Fuse .-Af
            /// </summary>
            public const string ProtectionGg = "ProtectionGg";

            /// <summary>
            /// Indicates setting for protective Fuse .-Af
            /// </summary>
            public const string ProtectionAm = "ProtectionAm";

            /// <summary>
            /// Indicated setting for protective Fuse dimension
            /// </summary>
            public const string ProtectionBs88 = "ProtectionBs88";

            /// <summary>
            /// Constants for <see cref="Project"/> Properties
            /// </summary>
            public struct Values
            {
                /// <summary>
                /// Every time a configuration changed the <see cref="Project"/> goes in this <see cref="Project.SizerStatus"/>
                /// Recalculation can't no longer done.
                /// </summary>
                public const string SizerStatusCompleted = "complete";
            }
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for <see cref="Model.SelectionOption"/>
        /// </summary>
        public struct SelectionOption
        {
            /// <summary>
            /// Search keyword for value part of MLFB
            /// </summary>
            public const string Value = "Value";

            /// <summary>
            /// Specific property for value like "-"
            /// </summary>
            public const string MlfbValue = "MlfbValue";

            /// <summary>
            /// Search keyword for position in MLFB
            /// </summary>
            public const string MlfbPosition = "MlfbPosition";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for <see cref="Model.Sketch"/>
        /// </summary>
        public struct Sketch
        {
            /// <summary>
            /// Position of item in a container
            /// </summary>
            public const string PositionInContainer = "PositionInContainer";

            /// <summary>
            /// Sketch TextId for SketchContainer or universal elements
            /// </summary>
            public const string SketchTextId = "Sketches.Sketch.BaseName";

            /// <summary>
            /// Parameter to show if an item must be filled up with items from previously container to match number of sketches
            /// </summary>
            public const string ShouldBeFilledUp = "ShouldBeFilledUp";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for <see cref="Model.SketchItem"/> Generated by ToolSketchItemWriter
        /// </summary>
        public struct SketchItem
        {
            /// <summary>
            /// Comment from toolSelection in SketchItem
            /// </summary>
            public const string Comment = "Comment";

            /// <summary>
            /// Rotation from toolSelection in SketchItem. Rotation only works with factor of 90°
            /// </summary>
            public const string Rotation = "Rotation";

            /// <summary>
            /// Height from toolSelection in SketchItem in mm. Height is aligned to the top left position
            /// </summary>
            public const string Height = "Height";

            /// <summary>
            /// Width from toolSelection in SketchItem in mm. Width is aligned to the top left position
            /// </summary>
            public const string Width = "Width";

            /// <summary>
            /// X-Position from toolSelection in SketchItem or PositionInContainer in mm. Position is aligned to the top left corner of a selected element 
            /// </summary>
            public const string X = "X";

            /// <summary>
            /// Y-Position from toolSelection in SketchItem in mm. Position is aligned to the top left position
            /// </summary>
            public const string Y = "Y";

            #region Constants for all sketches

            /// <summary>
            /// TextId for SketchBox calculated sketches
            /// </summary>
            public const string SketchBoxTextId = "Sketches.SketchBox.BaseName";

            /// <summary>
            /// TextId for SketchRack calculated sketches
            /// </summary>
            public const string SketchRackTextId = "Sketches.SketchRack.BaseName";

            /// <summary>
            /// TextId for SketchPlaceholder created sketches
            /// </summary>
            public const string SketchPlaceholderTextId = "Sketches.SketchPlaceholder.BaseName";

            /// <summary>
            /// Default height of SketchPlaceholder in mm
            /// </summary>
            public const double SketchPlaceholderDefaultHeight = 100;

            /// <summary>
            /// Default width of SketchPlaceholder in mm
            /// </summary>
            public const double SketchPlaceholderDefaultWidth = 500;

            /// <summary>
            /// TextId for SketchDevice calculated sketches
            /// </summary>
            public const string SketchDeviceTextId = "Sketches.SketchDevice.BaseName";

            #endregion

            #region Constants for SketchBox

            /// <summary>
            /// Default height of SketchBox in mm
            /// </summary>
            public const double SketchBoxDefaultHeight = 2000;

            /// <summary>
            /// Default width of SketchBox in mm
            /// </summary>
            public const double SketchBoxDefaultWidth = 600;
            #endregion

            #region Constants for Racks

            /// <summary>
            /// Default width of SketchRack in mm
            /// </summary>
            public const double SketchRackDefaultWidth = 483;

            /// <summary>
            /// Default height of SketchRack in mm
            /// </summary>
            public const double SketchRackDefaultHeight = 35;

            #endregion

            /// <summary>
            /// Property for all sketchItems which can represent more than a rectangle
            /// <example>Shape = Rectangle</example>
            /// <example>Shape = Ellipse</example>
            /// </summary>
            public const string Shape = "Shape";

            /// <summary>
            /// Constants to define Values for
            /// <see cref="Shape"/>
            /// </summary>
            public struct Shapes
            {
                /// <summary>
                /// SketchItem should be visualized with a rectangle
                /// </summary>
                public const string Rectangle = "Rectangle";

                /// <summary>
                /// SketchItem should be visualized with a ellipse
                /// </summary>
                public const string Ellipse = "Ellipse";
            }
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for Slots
        /// </summary>
        public struct Slot
        {
            /// <summary>
            /// Position of an article inside the rack
            /// </summary>
            public const string SlotPositionInRack = "SlotPositionInRack";

            /// <summary>
            /// The SlotTypeId is automatically set in the AutoRuleProvider for SwitchDevice
            /// </summary>
            public const string SlotTypeId = "SlotTypeId";

            /// <summary>
            /// Visibility of the slot
            /// </summary>
            public const string Visible = "Visible";

            /// <summary>
            /// Boolean. If true, the AutoRule for SWITCH Devices will set the slot to hidden, because it is not possible to plug a phaoenix module in the slot
            /// <example><code>IgraphProperties.Slot.Dummy = "true"; or IgraphProperties.Slot.Dummy = "1";</code></example>
            /// </summary>
            public const string DummySlot = "Dummy";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for slot information
        /// </summary>
        public struct SlotInfo
        {
            /// <summary>
            /// Id of the slot
            /// </summary>
            public const string SlotId = "SlotId";

            /// <summary>
            /// Name of the slot
            /// </summary>
            public const string SlotName = "SlotName";

            /// <summary>
            /// Position of the slot inside the rack
            /// </summary>
            public const string SlotPositionInRack = "SlotPositionInRack";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for SolutionGraph
        /// </summary>
        public struct Solution
        {
            /// <summary>
            /// The version of the Solution
            /// </summary>
            public const string Version = "Version";

            /// <summary>
            /// The JSON string of the custom discounts.
            /// </summary>
            public const string PriceDiscounts = "PriceDiscounts";

            /// <summary>
            /// The manufacturer filter selection.
            /// </summary>
            public const string ManufacturerSelection = "ManufacturerSelection";

            /// <summary>
            /// The equipment identifier unit selection.
            /// </summary>
            public const string EquipmentIdentifierUnits = "EquipmentIdentifierUnits";

            /// <summary>
            /// The equipment identifier location selection.
            /// </summary>
            public const string EquipmentIdentifierLocations = "EquipmentIdentifierLocations";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for Wireless Networks
        /// </summary>
        public struct Wireless
        {
            /// <summary>
            /// Service set identifier
            /// </summary>
            public const string Ssid = "Ssid";
        }

        /// <summary>
        /// <see cref="IGraph"/> Properties for Wizard Creation
        /// </summary>
        public struct WizardCreationMode
        {
            /// <summary>
            /// The key of the property
            /// </summary>
            public const string Key = "WizardCreationMode";

            /// <summary>
            /// only plugged Modules will be created by the wizard 
            /// </summary>
            public const string PluggedModules = "PluggedModules";

            /// <summary>
            /// Configuration with Accessories will be created by the Wizard
            /// </summary>
            public const string ConfigurationWithArticles = "ConfigurationWithArticles";
        }

        #endregion
    }
}
