/*
 * Builds the layout and the data schema of a Stimulsoft report. InitializeComponent2 puts text and
 * image components into their bands, the bands into the page PageCPDReport, that page into the
 * report, ten styles into the style list, and the LoadFeederProperties business object into the
 * report dictionary. The nested business-object classes describe a tree of data sources below
 * LoadFeederProperties. Each node is created by its parent's constructor, given its columns there,
 * and added to the parent's BusinessObjects. Each typed property on a node reads one named column
 * of that node through the indexer and converts it with StiReport.ChangeType, so a property's
 * string must match the column name its parent declares.
 */
namespace Reports {
  using Stimulsoft.Base;
  using Stimulsoft.Base.Drawing;
  using Stimulsoft.Report;
  using Stimulsoft.Report.Dictionary;
  using Stimulsoft.Report.Engine;
  using System.ComponentModel;
  using System.Drawing.Printing;
  
  
  public partial class Report : Stimulsoft.Report.StiReport {

    #region Component Initialization
    /// <summary>
    /// Links objects that already sit in fields: components into bands, bands into the page, the
    /// page into the report, styles into the report and columns into the root business object. It
    /// creates none of the components, bands or styles it links.
    /// </summary>
    public void InitializeComponent2() {
      #region ReportTitleBand2.Components
      // The title band is not cleared first, unlike every other collection filled below, so
      // components it already holds stay ahead of Text1.
      ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text1});
      #endregion
      #region GroupHeaderBand1.Components
      // Each band is cleared before AddRange, so after the call its collection holds exactly the
      // listed components in this order. Each group header band gets a single text component:
      // Text4, Text7, Text3, Text2, Text5 and Text18.
      this.GroupHeaderBand1.Components.Clear();
      this.GroupHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text4});
      #endregion
      #region DataBand5.Components
      // DataBand5 carries Image5, the only image component linked in this method.
      this.DataBand5.Components.Clear();
      this.DataBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Image5});
      #endregion
      #region GroupHeaderBand2.Components
      this.GroupHeaderBand2.Components.Clear();
      this.GroupHeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text7});
      #endregion
      #region DataBand1.Components
      // The data bands other than DataBand5 each get a pair of text components: DataBand1
      // Text10/Text11, DataBand3 Text9/Text15, DataBand2 Text6/Text8, DataBand4 Text16/Text17 and
      // DataBand6 Text19/Text20.
      this.DataBand1.Components.Clear();
      this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text10,
      Text11});
      #endregion
      #region GroupHeaderBand4.Components
      this.GroupHeaderBand4.Components.Clear();
      this.GroupHeaderBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text3});
      #endregion
      #region DataBand3.Components
      this.DataBand3.Components.Clear();
      this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text9,
      Text15});
      #endregion
      #region GroupHeaderBand3.Components
      this.GroupHeaderBand3.Components.Clear();
      this.GroupHeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text2});
      #endregion
      #region DataBand2.Components
      this.DataBand2.Components.Clear();
      this.DataBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text6,
      Text8});
      #endregion
      #region GroupHeaderBand5.Components
      this.GroupHeaderBand5.Components.Clear();
      this.GroupHeaderBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text5});
      #endregion
      #region DataBand4.Components
      this.DataBand4.Components.Clear();
      this.DataBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text16,
      Text17});
      #endregion
      #region GroupHeaderBand6.Components
      this.GroupHeaderBand6.Components.Clear();
      this.GroupHeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text18});
      #endregion
      #region DataBand6.Components
      this.DataBand6.Components.Clear();
      this.DataBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      Text19,
      Text20});
      #endregion
      #region PageCPDReport.Components
      // The page's list sets the order of its children: page header, page footer, three table
      // cells, the title band, then six group header bands. Each group header sits directly ahead
      // of one data band: 1 before 5, 2 before 1, 4 before 3, 3 before 2, 5 before 4, 6 before 6.
      // Band numbers do not follow page order, so reorder by this list, not by the numbers.
      this.PageCPDReport.Components.Clear();
      this.PageCPDReport.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
      PageHeaderBand1,
      PageFooterBand2,
      TableCell3,
      TableCell1,
      TableCell5,
      ReportTitleBand2,
      GroupHeaderBand1,
      DataBand5,
      GroupHeaderBand2,
      DataBand1,
      GroupHeaderBand4,
      DataBand3,
      GroupHeaderBand3,
      DataBand2,
      GroupHeaderBand5,
      DataBand4,
      GroupHeaderBand6,
      DataBand6});
      #endregion
      #region Pages
      // Pages is cleared first, so PageCPDReport ends up as the report's only page.
      this.Pages.Clear();
      this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
      this.PageCPDReport});
      #endregion
      #region Styles
      // Styles is cleared and refilled with exactly these ten entries in this order.
      this.Styles.Clear();
      this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
      this.StyleTextContentStyle,
      this.StyleHeadlineStyle,
      this.StyleGrayHeaderStyle,
      this.StyleStoneLightHeaderStyle,
      this.StyleTopLeftCellStyle,
      this.StyleLeftCellStyle,
      this.StyleRightCellStyle,
      this.StylePageHeaderStyle,
      this.StylePageFooterStyle,
      this.StyleHierarchicalOrderGroupStyle});
      #endregion
      #region Dictionary Initialization
      // The root business object's own columns, Name and Bookmark, are declared here rather than
      // in its constructor, while that constructor declares the columns of its children. The Name
      // and Bookmark properties of LoadFeederPropertiesBusinessObject read these two columns by
      // name.
      this.LoadFeederProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
      new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
      new Stimulsoft.Report.Dictionary.StiDataColumn("Bookmark", "Bookmark", "Bookmark", typeof(string), null)});
      // The object is added after its columns, so it enters the dictionary with Name and Bookmark
      // already defined. Unlike the band, page and style collections above, neither the column
      // list nor the dictionary's business-object list is cleared first.
      this.Dictionary.BusinessObjects.Add(this.LoadFeederProperties);
      #endregion
    }
    #endregion

    public partial class LoadFeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
      /// <summary>
      /// The constructor creates and registers one child per field, six in all. Each field keeps a
      /// typed reference to the same instance placed in BusinessObjects, so a field and its
      /// BusinessObjects entry are one object.
      /// </summary>
      public Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject ElectricalLoadProperties;

      public Reports.Report.LoadFeederPropertiesBusinessObject.FeederPropertiesBusinessObject FeederProperties;

      /// <summary>
      /// Devices follows the same pattern as the other children, with a Name column and a nested
      /// DevicesTable, but its Rows node gets four value columns instead of two.
      /// </summary>
      public Reports.Report.LoadFeederPropertiesBusinessObject.DevicesBusinessObject Devices;

      public Reports.Report.LoadFeederPropertiesBusinessObject.DisclaimerBusinessObject Disclaimer;

      /// <summary>
      /// Infeed's only column, Name, is the one column in this tree declared with a key string
      /// instead of null.
      /// </summary>
      public Reports.Report.LoadFeederPropertiesBusinessObject.InfeedBusinessObject Infeed;

      public Reports.Report.LoadFeederPropertiesBusinessObject.MainSwitchBusinessObject MainSwitch;

      /// <summary>
      /// Builds every child in a fixed three-step pattern: create it, add its columns with
      /// AddRange, then add it to BusinessObjects. A child's columns are declared here by its
      /// parent, not in the child's own constructor, so each child class declares columns only for
      /// its own children. The root passes "LoadFeederProperties" as its first base-constructor
      /// argument, while every nested node passes an empty string.
      /// </summary>
      public LoadFeederPropertiesBusinessObject() : 
              base("LoadFeederProperties", "LoadFeederProperties", "LoadFeederProperties", "573cec2be7ea49ffb474338a9293c122", null) {
        this.ElectricalLoadProperties = new Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject();
        // LoadSymbol is declared as byte[]. The LoadSymbol property of
        // ElectricalLoadPropertiesBusinessObject converts to the same type under the same name
        // string.
        this.ElectricalLoadProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
        new Stimulsoft.Report.Dictionary.StiDataColumn("LoadSymbol", "LoadSymbol", "LoadSymbol", typeof(byte[]), null),
        new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null)});
        this.BusinessObjects.Add(this.ElectricalLoadProperties);
        this.FeederProperties = new Reports.Report.LoadFeederPropertiesBusinessObject.FeederPropertiesBusinessObject();
        // FeederProperties gets three columns: SLD as byte[] and two strings. Each is read back by
        // a property of the same name in FeederPropertiesBusinessObject.
        this.FeederProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
        new Stimulsoft.Report.Dictionary.StiDataColumn("SLD", "SLD", "SLD", typeof(byte[]), null),
        new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
        new Stimulsoft.Report.Dictionary.StiDataColumn("SingleLineDiagramSectionName", "SingleLineDiagramSectionName", "SingleLineDiagramSectionName", typeof(string), null)});
        this.BusinessObjects.Add(this.FeederProperties);
        this.Devices = new Reports.Report.LoadFeederPropertiesBusinessObject.DevicesBusinessObject();
        this.Devices.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
        new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null)});
        this.BusinessObjects.Add(this.Devices);
        this.Disclaimer = new Reports.Report.LoadFeederPropertiesBusinessObject.DisclaimerBusinessObject();
        // Disclaimer gets two string columns, Text and Name.
        this.Disclaimer.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
        new Stimulsoft.Report.Dictionary.StiDataColumn("Text", "Text", "Text", typeof(string), null),
        new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null)});
        this.BusinessObjects.Add(this.Disclaimer);
        this.Infeed = new Reports.Report.LoadFeederPropertiesBusinessObject.InfeedBusinessObject();
        this.Infeed.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
        new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), "5f5108a664544f5aa73c503055056b5d")});
        this.BusinessObjects.Add(this.Infeed);
        this.MainSwitch = new Reports.Report.LoadFeederPropertiesBusinessObject.MainSwitchBusinessObject();
        // MainSwitchImg is the only column in this tree typed object; LoadSymbol and SLD are
        // declared as byte[].
        this.MainSwitch.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
        new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
        new Stimulsoft.Report.Dictionary.StiDataColumn("MainSwitchImg", "MainSwitchImg", "MainSwitchImg", typeof(object), null)});
        this.BusinessObjects.Add(this.MainSwitch);
      }

      /// <summary>
      /// Reads the Name column declared in InitializeComponent2 through the indexer and passes it
      /// through StiReport.ChangeType with target type string before the cast. The property has no
      /// setter.
      /// </summary>
      public virtual string Name {
        get {
          return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
        }
      }

      /// <summary>
      /// Follows the same pattern as Name for the Bookmark column. A column renamed in
      /// InitializeComponent2 needs the matching string changed here too.
      /// </summary>
      public virtual string Bookmark {
        get {
          return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Bookmark"], typeof(string), true)));
        }
      }

      /// <summary>
      /// Node with three settings tables of identical shape. Each table has a SettingsName column
      /// and a Rows child with Value1 and Value2 columns.
      /// </summary>
      public class ElectricalLoadPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
        public Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.GlobalSettingsTableBusinessObject GlobalSettingsTable;

        public Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ElectricalLoadSettingsTableBusinessObject ElectricalLoadSettingsTable;

        public Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.CableCharacteristicsOutsideTableBusinessObject CableCharacteristicsOutsideTable;

        /// <summary>
        /// This node's own columns, LoadSymbol and Name, are declared by
        /// LoadFeederPropertiesBusinessObject. Here it declares SettingsName on each table and
        /// registers them in the order GlobalSettingsTable, ElectricalLoadSettingsTable,
        /// CableCharacteristicsOutsideTable.
        /// </summary>
        public ElectricalLoadPropertiesBusinessObject() : 
                base("", "ElectricalLoadProperties", "ElectricalLoadProperties", "63e15d70d8e1434c86a39406dc8ef0ec", null) {
          this.GlobalSettingsTable = new Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.GlobalSettingsTableBusinessObject();
          this.GlobalSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
          new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
          this.BusinessObjects.Add(this.GlobalSettingsTable);
          this.ElectricalLoadSettingsTable = new Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ElectricalLoadSettingsTableBusinessObject();
          this.ElectricalLoadSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
          new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
          this.BusinessObjects.Add(this.ElectricalLoadSettingsTable);
          this.CableCharacteristicsOutsideTable = new Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.CableCharacteristicsOutsideTableBusinessObject();
          this.CableCharacteristicsOutsideTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
          new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
          this.BusinessObjects.Add(this.CableCharacteristicsOutsideTable);
        }

        /// <summary>
        /// Converted to byte[] rather than string, matching the type its column is declared with in
        /// the parent constructor.
        /// </summary>
        public virtual byte[] LoadSymbol {
          get {
            return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["LoadSymbol"], typeof(byte[]), true)));
          }
        }

        public virtual string Name {
          get {
            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
          }
        }

        /// <summary>
        /// Table node whose SettingsName column is declared by
        /// ElectricalLoadPropertiesBusinessObject. Its own constructor declares the Value1 and
        /// Value2 columns of its Rows child.
        /// </summary>
        public class GlobalSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
          public Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.GlobalSettingsTableBusinessObject.RowsBusinessObject Rows;

          public GlobalSettingsTableBusinessObject() : 
                  base("", "GlobalSettingsTable", "GlobalSettingsTable", "6df292ebb4a046b5bb3685ad88348c94", null) {
            this.Rows = new Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.GlobalSettingsTableBusinessObject.RowsBusinessObject();
            this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
            this.BusinessObjects.Add(this.Rows);
          }

          /// <summary>
          /// Same indexer-and-ChangeType pattern as the other string properties, keyed by
          /// "SettingsName".
          /// </summary>
          public virtual string SettingsName {
            get {
              return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
            }
          }

          /// <summary>
          /// Leaf node: it creates no children and declares no columns itself. Value1 and Value2
          /// are declared by GlobalSettingsTableBusinessObject's constructor.
          /// </summary>
          public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

            public RowsBusinessObject() : 
                    base("", "Rows", "Rows", "7294666f761e4c63bcce48adb7eb62eb", null) {
            }

            /// <summary>
            /// Each Value getter reads its column by name, so the strings "Value1" and "Value2"
            /// must stay equal to the names declared in the enclosing table's constructor.
            /// </summary>
            public virtual string Value1 {
              get {
                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
              }
            }

            public virtual string Value2 {
              get {
                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
              }
            }
          }
        }

        /// <summary>
        /// Same shape as GlobalSettingsTableBusinessObject, including its nested Rows class; only
        /// the name and key passed to the base constructors differ.
        /// </summary>
        public class ElectricalLoadSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
          public Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ElectricalLoadSettingsTableBusinessObject.RowsBusinessObject Rows;

          public ElectricalLoadSettingsTableBusinessObject() : 
                  base("", "ElectricalLoadSettingsTable", "ElectricalLoadSettingsTable", "0c6043b905d1481c883bfa13fce1a06d", null) {
            this.Rows = new Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.ElectricalLoadSettingsTableBusinessObject.RowsBusinessObject();
            this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
            this.BusinessObjects.Add(this.Rows);
          }

          public virtual string SettingsName {
            get {
              return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
            }
          }

          /// <summary>
          /// The Rows classes in different tables share the name RowsBusinessObject but are
          /// distinct types. The fully qualified type in each Rows field decides which one is
          /// built.
          /// </summary>
          public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

            public RowsBusinessObject() : 
                    base("", "Rows", "Rows", "63b2df96d63e4405b7a22c0c8aa0cf43", null) {
            }

            public virtual string Value1 {
              get {
                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
              }
            }

            public virtual string Value2 {
              get {
                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
              }
            }
          }
        }

        /// <summary>
        /// Third table of the same shape, registered last among the ElectricalLoadProperties
        /// children.
        /// </summary>
        public class CableCharacteristicsOutsideTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
          public Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.CableCharacteristicsOutsideTableBusinessObject.RowsBusinessObject Rows;

          public CableCharacteristicsOutsideTableBusinessObject() : 
                  base("", "CableCharacteristicsOutsideTable", "CableCharacteristicsOutsideTable", "743bd25730b44eb79ed0d0240ac70df0", null) {
            this.Rows = new Reports.Report.LoadFeederPropertiesBusinessObject.ElectricalLoadPropertiesBusinessObject.CableCharacteristicsOutsideTableBusinessObject.RowsBusinessObject();
            this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
            this.BusinessObjects.Add(this.Rows);
          }

          public virtual string SettingsName {
            get {
              return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
            }
          }

          public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

            public RowsBusinessObject() : 
                    base("", "Rows", "Rows", "4142c2246b3445318f83c9f17272f74a", null) {
            }

            public virtual string Value1 {
              get {
                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
              }
            }

            public virtual string Value2 {
              get {
                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
              }
            }
          }
        }
      }

      /// <summary>
      /// Holds a single settings table, FeederSettingsTable, laid out like the electrical-load
      /// tables: a SettingsName column and a Rows child with two value columns.
      /// </summary>
      public class FeederPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
        public Reports.Report.LoadFeederPropertiesBusinessObject.FeederPropertiesBusinessObject.FeederSettingsTableBusinessObject FeederSettingsTable;

        /// <summary>
        /// Declares only FeederSettingsTable's SettingsName column. SLD, Name and
        /// SingleLineDiagramSectionName are declared on this node by
        /// LoadFeederPropertiesBusinessObject.
        /// </summary>
        public FeederPropertiesBusinessObject() : 
                base("", "FeederProperties", "FeederProperties", "3ef50c87f24148e2b95f68ef1a8e56fc", null) {
          this.FeederSettingsTable = new Reports.Report.LoadFeederPropertiesBusinessObject.FeederPropertiesBusinessObject.FeederSettingsTableBusinessObject();
          this.FeederSettingsTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
          new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
          this.BusinessObjects.Add(this.FeederSettingsTable);
        }

        /// <summary>
        /// Converted to byte[] to match its column type, while Name and
        /// SingleLineDiagramSectionName below convert to string.
        /// </summary>
        public virtual byte[] SLD {
          get {
            return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["SLD"], typeof(byte[]), true)));
          }
        }

        public virtual string Name {
          get {
            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
          }
        }

        public virtual string SingleLineDiagramSectionName {
          get {
            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SingleLineDiagramSectionName"], typeof(string), true)));
          }
        }

        public class FeederSettingsTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
          public Reports.Report.LoadFeederPropertiesBusinessObject.FeederPropertiesBusinessObject.FeederSettingsTableBusinessObject.RowsBusinessObject Rows;

          /// <summary>
          /// Declares Value1 and Value2 on its Rows child before adding it, the same order of steps
          /// as the other table constructors.
          /// </summary>
          public FeederSettingsTableBusinessObject() : 
                  base("", "FeederSettingsTable", "FeederSettingsTable", "84124abb00b94865b15a4ca848382109", null) {
            this.Rows = new Reports.Report.LoadFeederPropertiesBusinessObject.FeederPropertiesBusinessObject.FeederSettingsTableBusinessObject.RowsBusinessObject();
            this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null)});
            this.BusinessObjects.Add(this.Rows);
          }

          public virtual string SettingsName {
            get {
              return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
            }
          }

          /// <summary>
          /// Leaf node whose two columns come from FeederSettingsTableBusinessObject's constructor;
          /// the getters below read them by those names.
          /// </summary>
          public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

            public RowsBusinessObject() : 
                    base("", "Rows", "Rows", "4e8ec4f5a2834d149f0fedf1694e2919", null) {
            }

            public virtual string Value1 {
              get {
                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value1"], typeof(string), true)));
              }
            }

            public virtual string Value2 {
              get {
                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value2"], typeof(string), true)));
              }
            }
          }
        }
      }

      public partial class DevicesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
        /// <summary>
        /// Typed reference to the single table under Devices. It is the same instance the
        /// constructor adds to BusinessObjects.
        /// </summary>
        public Reports.Report.LoadFeederPropertiesBusinessObject.DevicesBusinessObject.DevicesTableBusinessObject DevicesTable;

        /// <summary>
        /// Declares SettingsName on DevicesTable and registers it. The Name column read by this
        /// node's Name property is declared by LoadFeederPropertiesBusinessObject.
        /// </summary>
        public DevicesBusinessObject() : 
                base("", "Devices", "Devices", "d233d4e8a52640478777f7917d71b052", null) {
          this.DevicesTable = new Reports.Report.LoadFeederPropertiesBusinessObject.DevicesBusinessObject.DevicesTableBusinessObject();
          this.DevicesTable.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
          new Stimulsoft.Report.Dictionary.StiDataColumn("SettingsName", "SettingsName", "SettingsName", typeof(string), null)});
          this.BusinessObjects.Add(this.DevicesTable);
        }

        public virtual string Name {
          get {
            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
          }
        }

        public partial class DevicesTableBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
          public Reports.Report.LoadFeederPropertiesBusinessObject.DevicesBusinessObject.DevicesTableBusinessObject.RowsBusinessObject Rows;

          /// <summary>
          /// Declares four value columns, Value1 through Value4, on its Rows child, where every
          /// other table in this tree declares two.
          /// </summary>
          public DevicesTableBusinessObject() : 
                  base("", "DevicesTable", "DevicesTable", "f970459578d84c6aa1068c8ff993ea27", null) {
            this.Rows = new Reports.Report.LoadFeederPropertiesBusinessObject.DevicesBusinessObject.DevicesTableBusinessObject.RowsBusinessObject();
            this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value1", "Value1", "Value1", typeof(string), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value2", "Value2", "Value2", typeof(string), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value3", "Value3", "Value3", typeof(string), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("Value4", "Value4", "Value4", typeof(string), null)});
            this.BusinessObjects.Add(this.Rows);
          }

          /// <summary>
          /// Reads the SettingsName column declared by DevicesBusinessObject's constructor.
          /// </summary>
          public virtual string SettingsName {
            get {
              return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SettingsName"], typeof(string), true)));
            }
          }

          public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {

            /// <summary>
            /// Only passes names and a key string to the base constructor; it creates no children.
            /// Its four columns are declared by DevicesTableBusinessObject.
            /// </summary>
            public RowsBusinessObject() : 
                    base("", "Rows", "Rows", "544a6133ea994712b1b47a6bc0e99c06", null) {
            }
          }
        }
      }
    }
  }
}
