namespace Reports
{
    using System;
    using System.Collections;
    using System.Drawing.Printing;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;

    /// <summary>
    /// Represents one report
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        public partial class SpindlePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public class LeftColumnLoadPointsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public RowsBusinessObject Rows;
                public HeadersBusinessObject Headers;
                
                public LeftColumnLoadPointsBusinessObject():base("", "LeftColumnLoadPoints", "LeftColumnLoadPoints", "516e611ac87e4988a76904f8bbf141af", null)
                {
                    Rows = new RowsBusinessObject();
                    Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Index", "Index", "Index", typeof(int), null)});
                    this.BusinessObjects.Add(Rows);
                    Headers = new HeadersBusinessObject();
                    Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Capacity", "Capacity", "Capacity", typeof(int), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                    this.BusinessObjects.Add(Headers);
                }	
                
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject_ Rows;
                    
                    public RowsBusinessObject():base("", "Rows", "Rows", "948e3c46038a4399b9e38f50693388ea", null)
                    {
                        Rows = new RowsBusinessObject_();
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Index", "Index", "Index", typeof(int), null)});
                        this.BusinessObjects.Add(Rows);
                    }	
                    
                    public virtual int Index
                    {
                        get
                        {
                            return (int)Stimulsoft.Report.StiReport.ChangeType(this["Index"], typeof(int), true);
                        }
                    }
                    public class RowsBusinessObject_ : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public RowsBusinessObject_():base("", "Rows", "Rows", "8d2a7b38d8d44b9989dd9c9c725bd0b0", null)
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
                        
                        public virtual int Index
                        {
                            get
                            {
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Index"], typeof(int), true);
                            }
                        }
                    }
                }
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ComparerBusinessObject Comparer;
                    public KeysBusinessObject Keys;
                    public ValuesBusinessObject Values;
                    
                    public HeadersBusinessObject():base("", "Headers", "Headers", "397300bc872b4f368f060568abb42446", null)
                    {
                        Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);
                        Keys = new KeysBusinessObject();
                        Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(Keys);
                        Values = new ValuesBusinessObject();
                        Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(Values);
                    }	
                    
                    public virtual int Count
                    {
                        get
                        {
                            return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                        }
                    }
                    
                    public virtual int Capacity
                    {
                        get
                        {
                            return (int)Stimulsoft.Report.StiReport.ChangeType(this["Capacity"], typeof(int), true);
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
                        
                        public ComparerBusinessObject():base("", "Comparer", "Comparer", "1fb319d5b9834363a3355b11a34b9571", null)
                        {
                        }
                    }
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public KeysBusinessObject():base("", "Keys", "Keys", "a72f76e44d2d4aa1a8ed05298c1e5fcb", null)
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
                        
                        public ValuesBusinessObject():base("", "Values", "Values", "ffd0984b044240faa4038c2da82cbcde", null)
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
            }
            public class RightColumnLoadPointsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public RowsBusinessObject Rows;
                public HeadersBusinessObject Headers;
                
                public RightColumnLoadPointsBusinessObject():base("", "RightColumnLoadPoints", "RightColumnLoadPoints", "4b3d036934ef4bb292bbc4a711db2700", null)
                {
                    Rows = new RowsBusinessObject();
                    Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Index", "Index", "Index", typeof(int), null)});
                    this.BusinessObjects.Add(Rows);
                    Headers = new HeadersBusinessObject();
                    Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Capacity", "Capacity", "Capacity", typeof(int), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                    this.BusinessObjects.Add(Headers);
                }	
                
                public virtual string HeaderText
                {
                    get
                    {
                        return (string)Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);
                    }
                }
                public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public RowsBusinessObject_ Rows;
                    
                    public RowsBusinessObject():base("", "Rows", "Rows", "5b26fed23be94a09a166a70659ff23f7", null)
                    {
                        Rows = new RowsBusinessObject_();
                        Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Index", "Index", "Index", typeof(int), null)});
                        this.BusinessObjects.Add(Rows);
                    }	
                    
                    public virtual int Index
                    {
                        get
                        {
                            return (int)Stimulsoft.Report.StiReport.ChangeType(this["Index"], typeof(int), true);
                        }
                    }
                    public class RowsBusinessObject_ : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public RowsBusinessObject_():base("", "Rows", "Rows", "3e765a37b5974d6a86b3c27bf92d39c7", null)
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
                        
                        public virtual int Index
                        {
                            get
                            {
                                return (int)Stimulsoft.Report.StiReport.ChangeType(this["Index"], typeof(int), true);
                            }
                        }
                    }
                }
                public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ComparerBusinessObject Comparer;
                    public KeysBusinessObject Keys;
                    public ValuesBusinessObject Values;
                    
                    public HeadersBusinessObject():base("", "Headers", "Headers", "50258b5536144ff6be46aee62cc1ed63", null)
                    {
                        Comparer = new ComparerBusinessObject();
                        this.BusinessObjects.Add(Comparer);
                        Keys = new KeysBusinessObject();
                        Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(Keys);
                        Values = new ValuesBusinessObject();
                        Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(Values);
                    }	
                    
                    public virtual int Count
                    {
                        get
                        {
                            return (int)Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true);
                        }
                    }
                    
                    public virtual int Capacity
                    {
                        get
                        {
                            return (int)Stimulsoft.Report.StiReport.ChangeType(this["Capacity"], typeof(int), true);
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
                        
                        public ComparerBusinessObject():base("", "Comparer", "Comparer", "73fccb462b5246c58b3976ce6748a592", null)
                        {
                        }
                    }
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        public KeysBusinessObject():base("", "Keys", "Keys", "4dba0acf3bf048979c9ffba88ef6d516", null)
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
                        
                        public ValuesBusinessObject():base("", "Values", "Values", "3c9a15d50b054f2e8c17e4cb74994181", null)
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
            }
        }
    }
}
