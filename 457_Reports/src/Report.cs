// The load characteristic page of the drive-sizing report (173 LoadCharacteristicDevicePropertiesProvider, data from its
// LoadCharacteristicDataCollectorStrategy): the device's name and state, the characteristic's type, its input
// parameters and further load points, its curve and the device's special product properties, read from the business
// object LoadCharacteristicDevicePropertiesData.
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Reports
{
    public partial class Report : StiReport
    {
        /// <summary>
        /// Filled only by InitializeComponent, with the same object that the page's texts read and
        /// that is registered in the report dictionary.
        /// </summary>
        public LoadCharacteristicDevicePropertiesDataBusinessObject LoadCharacteristicDevicePropertiesData;

        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The business object is created first, so every delegate and table below refers to it. It
        /// is added to the dictionary last. The image paths start with the constructor's name,
        /// "LoadCharacteristicDevicePropertiesData", followed by the child and column names.
        /// </summary>
        private void InitializeComponent()
        {
            var data = this.LoadCharacteristicDevicePropertiesData = new LoadCharacteristicDevicePropertiesDataBusinessObject();
            this.CreatePage();
            this.AddHeadline(() => data.GeneralLabels["DeviceNameText"], () => data.GeneralLabels["DeviceName"]);
            this.AddText("DeviceName", () => data.GeneralLabels["DeviceName"]);
            this.AddText("State", () => data.OverallState["HeaderText"]);
            this.AddImage("State", "LoadCharacteristicDevicePropertiesData.OverallState.StateIcon", LineHeight);
            this.AddText("CharacteristicType", () => data.GeneralLabels["CharacteristicTypeLabel"]);
            this.AddTable("InputParameters", data.InputParametersTable, "HeaderText", data.InputParametersTable.BusinessObjects["Rows"], "Name", "Value");
            var points = data.FurtherLoadPointsTable.BusinessObjects["Rows"];
            this.AddTable("FurtherLoadPoints", data.FurtherLoadPointsTable, "HeaderText", points, "Index");
            this.AddTable("FurtherLoadPointRows", points, null, points.BusinessObjects["Rows"], "Name", "Value");
            this.AddText("Chart", () => data.ChartData["HeaderText"]);
            this.AddImage("Chart", "LoadCharacteristicDevicePropertiesData.ChartData.Chart", 6D);
            this.AddTable("SpecialProductProperties", data.SpecialProductProperties, "HeaderText", data.SpecialProductProperties.BusinessObjects["DataDictionary"], "Key", "Value");
            this.Dictionary.BusinessObjects.Add(data);
        }

        /// <summary>
        /// Data source of the page: top-level columns, six named children, and nested "Rows" or
        /// "DataDictionary" children that hold the table rows.
        /// </summary>
        public class LoadCharacteristicDevicePropertiesDataBusinessObject : StiBusinessObject
        {
            /// <summary>
            /// Field initializers run before the constructor body, so the constructor can attach
            /// nested children to these fields.
            /// </summary>
            public StiBusinessObject GeneralLabels = Child("GeneralLabels", "d742b5c0963e495eb72847b3b7dd0bc9", "GroupName", "DeviceName", "DeviceNameText", "SpecialProductPropertiesText", "DetailedInformationText", "MessagesText", "CharacteristicTypeLabel");
            public StiBusinessObject OverallState = Child("OverallState", "241787d1fb0d4904ac1c1deadffd6678", "HeaderText", "StateIcon");
            public StiBusinessObject ChartData = Child("ChartData", "4776a2f05f03495c8b7abd9760a22195", "HeaderText", "Chart");
            public StiBusinessObject InputParametersTable = Child("InputParametersTable", "04e6e14781f5410e9c3cc7e466e2a7b3", "HeaderText");
            public StiBusinessObject FurtherLoadPointsTable = Child("FurtherLoadPointsTable", "c1d5807f1de94d66a5965d9bfed73a73", "HeaderText");
            public StiBusinessObject SpecialProductProperties = Child("SpecialProductProperties", "b45e2b894ea547dcbef1b0d372296a0c", "HeaderText");

            public LoadCharacteristicDevicePropertiesDataBusinessObject() : base("LoadCharacteristicDevicePropertiesData", "LoadCharacteristicDevicePropertiesData", "LoadCharacteristicDevicePropertiesData", "9b8db381aa5744b883467a082cd4125c", null)
            {
                this.Columns.Add(new StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool)));
                this.InputParametersTable.BusinessObjects.Add(Child("Rows", "3fae013374ef4d46a59c2de028ee9518", "ParameterGroup", "Symbol", "Name", "Value"));
                // Further load points are nested two levels deep: each point has an Index, and its
                // own "Rows" hold its Name/Value pairs. The page shows one inner table per point.
                var points = Child("Rows", "e2cb12cab7ea4b5988cd35f1f874285f", "Index");
                points.BusinessObjects.Add(Child("Rows", "9a59d4d3ca8f4fa29a638d4257e8f3ce", "ParameterGroup", "Symbol", "Name", "Value"));
                this.FurtherLoadPointsTable.BusinessObjects.Add(points);
                this.SpecialProductProperties.BusinessObjects.Add(Child("DataDictionary", "3b34a7a720ea4b0fbf0fd1b6fde72fd1", "Key", "Value"));
                // The children are attached here, after their nested objects are in place.
                foreach (var child in new[] { this.GeneralLabels, this.OverallState, this.ChartData, this.InputParametersTable, this.FurtherLoadPointsTable, this.SpecialProductProperties })
                {
                    this.BusinessObjects.Add(child);
                }
            }

            /// <summary>
            /// Builds a child with an empty category and the name as alias. Columns named StateIcon
            /// or Chart are byte[], Index is int, and all others are string. For example,
            /// ("OverallState", …, "HeaderText", "StateIcon") gives a string column and a byte[]
            /// column.
            /// </summary>
            private static StiBusinessObject Child(string name, string guid, params string[] columns)
            {
                var child = new StiBusinessObject("", name, name, guid);
                child.Columns.AddRange(columns.Select(c => new StiDataColumn(c, c, c, c is "StateIcon" or "Chart" ? typeof(byte[]) : c == "Index" ? typeof(int) : typeof(string))).ToArray());
                return child;
            }
        }
    }
}
