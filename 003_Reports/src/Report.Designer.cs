namespace Reports
{
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.Table;
    using Stimulsoft.Report.Components.TextFormats;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Export;
    using System.Collections;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;

    public partial class Report : Stimulsoft.Report.StiReport
    {
        public partial class LoadCycleDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public partial class MechanicsDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public partial class TransmissionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public TransmissionBusinessObject() : 
                            base("", "Transmission", "Transmission", "a60c02eac46543048eba76d45868d37f")
                    {
                        this.Headers = new HeadersBusinessObject();
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                        this.BusinessObjects.Add(this.Headers);
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Ratio", "Ratio", "Ratio", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Inertia", "Inertia", "Inertia", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Efficiency", "Efficiency", "Efficiency", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("FrictionTorque", "FrictionTorque", "FrictionTorque", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                    }

                    public virtual string HeaderText
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                        }
                    }

                    public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "6a39752e9c0e41588910bd1d9eee2f9c")
                        {
                        }

                        public virtual string Key
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true);
                            }
                        }

                        public virtual string Value
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                            }
                        }
                    }

                    public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "d1f44c78bff14ea5971ba365bc57199e")
                        {
                        }

                        public virtual string HeaderText
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                            }
                        }

                        public virtual string Ratio
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Ratio"], typeof(string), true);
                            }
                        }

                        public virtual string Inertia
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Inertia"], typeof(string), true);
                            }
                        }

                        public virtual string Efficiency
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["Efficiency"], typeof(string), true);
                            }
                        }

                        public virtual string FrictionTorque
                        {
                            get
                            {
                                return (string)Stimulsoft.Report.StiReport.ChangeType(this["FrictionTorque"], typeof(string), true);
                            }
                        }
                    }
                }
            }

            public class ConstantLoadValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public HeadersBusinessObject Headers;

                public RowsBusinessObject Rows;

                public ConstantLoadValuesBusinessObject() : 
                        base("", "ConstantLoadValues", "ConstantLoadValues", "0d3078ffdde24293a929b24f181f07d1")
                {
                    this.Headers = new HeadersBusinessObject();
                    this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
                    this.BusinessObjects.Add(this.Headers);
                    this.Rows = new RowsBusinessObject();
                    this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
                    this.BusinessObjects.Add(this.Rows);
                }

                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }

                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ComparerBusinessObject Comparer;

                    public KeysBusinessObject Keys;

                    public ValuesBusinessObject Values;

                    public HeadersBusinessObject() : 
                            base("", "Headers", "Headers", "a4122e55400a43ce8c00aef8223250b7")
                    {
                        this.Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new KeysBusinessObject();
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new ValuesBusinessObject();
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                        this.BusinessObjects.Add(this.Values);
                    }

                    public virtual int Count
                    {
                        get
                        {
                            return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                        }
                    }

                    public virtual string Item
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true);
                        }
                    }

                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "0e34be9b5fec48b68219be8ce6f32cfa")
                        {
                        }
                    }

                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "58c1b04d24994189ab412082dba054cd")
                        {
                        }

                        public virtual int Count
                        {
                            get
                            {
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                    }

                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "e1f6c27ce7ac45c6a946b1cabeb0da7e")
                        {
                        }

                        public virtual int Count
                        {
                            get
                            {
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                            }
                        }
                    }
                }

                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject() : 
                            base("", "Rows", "Rows", "e9e428dd33404b449e91a6113344140c")
                    {
                    }

                    public virtual string ParameterGroup
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["ParameterGroup"], typeof(string), true);
                        }
                    }

                    public virtual string Symbol
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true);
                        }
                    }

                    public virtual string Name
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true);
                        }
                    }

                    public virtual string Value
                    {
                        get
                        {
                            return (string)Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true);
                        }
                    }
                }
            }
        }
    }
}
