/*
 * Describes, as a tree of Stimulsoft business objects nested inside the report class, the shape of
 * the table data the report reads. Most section objects own Rows and Headers children; Rows owns a
 * Values child, and Headers owns Comparer, Keys and Values children. Each parent constructor
 * creates its children, attaches their data columns, and only then adds them to its
 * BusinessObjects collection, so a child's column layout is set by its owner, not by the child.
 * Read-only properties fetch a field by name through the object's indexer and convert it with
 * StiReport.ChangeType, so each property's string must match a column name. Several nested types
 * share names such as HeadersBusinessObject and ValuesBusinessObject, and C# binds each use to the
 * nearest enclosing declaration, so every section gets its own distinct types.
 */
namespace Reports {
    public partial class Report : Stimulsoft.Report.StiReport
    {
        public partial class MotionProfileDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            
            public partial class TableDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                
                public partial class MotionProfileDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// Builds the header node of the motion profile data. The base receives an
                        /// empty first argument, the name Headers twice and a fourth string that
                        /// differs from every other constructor in this tree. Comparer, Keys and
                        /// Values are then created in that order and each is added to
                        /// BusinessObjects. Comparer gets no columns; Keys and Values each get a
                        /// string Data column and an int Count column before they are added.
                        /// </summary>
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "8ae07cc61a494f228048b236b2ffcee7")
                        {
                            // Comparer is created and added first, so it holds the first position
                            // in BusinessObjects, ahead of Keys and Values. Code that walks the
                            // collection by index sees this order, and reordering these lines
                            // changes it.
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // Keys gets its columns here, not in KeysBusinessObject's own
                            // constructor. A KeysBusinessObject created anywhere else therefore
                            // starts with no columns. The names Data and Count must stay identical
                            // to the indexer strings in the Keys getters, or those getters will
                            // look up names that no column provides.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            // Keys is added only after AddRange, so it is already carrying both
                            // its columns when it joins the collection.
                            this.BusinessObjects.Add(this.Keys);
                            // This binds to the ValuesBusinessObject nested in this Headers type,
                            // which exposes Data and Count. It is not the Rows-level Values type
                            // used by other sections, which has only Data.
                            this.Values = new ValuesBusinessObject();
                            // Values gets the same two columns as Keys, a string Data and an int
                            // Count, in the same order. Both pairs line up with the getters
                            // declared in the nested ValuesBusinessObject below.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        
                        /// <summary>
                        /// Reads the current Key field by name and converts it to string with
                        /// ChangeType. Every getter in this tree passes true as the third argument
                        /// and casts the converted object back to the requested type.
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                // The lookup uses the literal "Key", not the property name.
                                // Renaming the property alone leaves the lookup unchanged, but
                                // changing the string breaks the match with the column of the same
                                // name.
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Same pattern as Key, keyed on the literal "Value". The converted object
                        /// is cast to string, so a non-string result from ChangeType would make the
                        /// cast throw.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Integer counterpart of the string getters. ChangeType is asked for
                        /// typeof(int), and its object result is unboxed with an (int) cast. That
                        /// unboxing succeeds only when the returned object is a boxed int.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String getter keyed on "Item". Together with Key, Value and Count it
                        /// forms this header node's four readable fields.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                            }
                        }
                        
                        public partial class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Comparer has only a constructor and defines no properties. Neither
                            /// this constructor nor its owner adds columns to it, so it is added to
                            /// the collection as an empty node.
                            /// </summary>
                            public ComparerBusinessObject() : 
                                    base("", "Comparer", "Comparer", "670ecb1dc6254016888aa6f770481e1e")
                            {
                            }
                        }
                        
                        public partial class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Forwards only its identity strings to the base. The Data and Count
                            /// columns this object reads are attached by the Headers constructor
                            /// above.
                            /// </summary>
                            public KeysBusinessObject() : 
                                    base("", "Keys", "Keys", "58b5d6f02e2a4e89a09e989ee2eb0dd6")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Reads this object's Data field as a string. "Data" is one of the two
                            /// column names the owning Headers constructor attaches to Keys.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                            
                            /// <summary>
                            /// Reads Count and unboxes it as int. It pairs with the int-typed Count
                            /// column the owner adds, so the declared column type and the cast
                            /// agree.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                        
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Mirrors KeysBusinessObject: an empty body, with both of its columns
                            /// supplied by the owning Headers constructor.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "b6fffef7754e410a9063d13ec17ee2c6")
                            {
                                
                            }
                            
                            /// <summary>
                            /// String read of the Data field. It is identical in form to Keys.Data
                            /// but belongs to the Values node.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                            
                            /// <summary>
                            /// Int read of Count, matching the typeof(int) column the owner
                            /// declares for Values.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                    }
                    
                    public partial class SubHeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// Unlike the other children in this tree, SubHeaders creates no child
                        /// objects, and no columns are added to it here. It still exposes four
                        /// getters: SectionId and SequenceCount as int, HeaderText and Key as
                        /// string.
                        /// </summary>
                        public SubHeadersBusinessObject() : 
                                base("", "SubHeaders", "SubHeaders", "415343def115448da6a19240917d0e71")
                        {
                            
                        }
                        
                        /// <summary>
                        /// Converted and unboxed as int, the same way as every Count getter. The
                        /// stored value must therefore come back from ChangeType as an int.
                        /// </summary>
                        public virtual int SectionId
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["SectionId"], typeof(int), true)));
                            }
                        }
                        
                        /// <summary>
                        /// A second integer field read by name. Its conversion path is the same as
                        /// SectionId's.
                        /// </summary>
                        public virtual int SequenceCount
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["SequenceCount"], typeof(int), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of HeaderText on the SubHeaders node. It is separate from
                        /// the HeaderText getters on the section objects further down.
                        /// </summary>
                        public virtual string HeaderText
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read keyed on "Key". Its text matches the Key getter on the
                        /// Headers node above, but it reads this object's own field.
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
                            }
                        }
                    }
                }
                
                public partial class AdditionalDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// These public fields hold the same object references that the constructor
                    /// adds to BusinessObjects. A column added through a field is therefore visible
                    /// on the collection entry too.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    /// <summary>
                    /// Inside AdditionalDataBusinessObject this name binds to the nested
                    /// AdditionalDataBusinessObject.HeadersBusinessObject, not to the motion
                    /// profile header type of the same name.
                    /// </summary>
                    public HeadersBusinessObject Headers;
                    
                    /// <summary>
                    /// Builds the AdditionalData section. It creates Rows with four string columns
                    /// (Id, Description, Symbol, Unit), then Headers with string Key, Value and
                    /// Item columns and an int Count column. Each child is added to BusinessObjects
                    /// right after its columns are set, so Rows comes before Headers in the
                    /// collection.
                    /// </summary>
                    public AdditionalDataBusinessObject() : 
                            base("", "AdditionalData", "AdditionalData", "07087e2681284bf6a735a0ea77106b0e")
                    {
                        // Rows builds its own Values child in its constructor. After this line,
                        // Rows already holds that child but still has none of the four columns
                        // added next.
                        this.Rows = new RowsBusinessObject();
                        // These four names must match the literals in the Rows getters Id,
                        // Description, Symbol and Unit. Every column here is typed as string, in
                        // line with those getters.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Id", "Id", "Id", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                        // The Headers column list here differs from the MechanicsLoadData and
                        // MotorLoadData sections. This one has Key, Value, Count and Item; those
                        // have only Item, Count and Data.
                        this.Headers = new HeadersBusinessObject();
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
                        this.BusinessObjects.Add(this.Headers);
                    }
                    
                    /// <summary>
                    /// Reads HeaderText from this section object itself, not from Rows or Headers,
                    /// and converts it to string.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }
                    
                    public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// Within RowsBusinessObject this type binds to the nested
                        /// RowsBusinessObject.ValuesBusinessObject. That type has only a Data
                        /// getter, unlike the Headers-level Values.
                        /// </summary>
                        public ValuesBusinessObject Values;
                        
                        /// <summary>
                        /// Creates one Values child, gives it a single string Data column, and adds
                        /// it. This is the only column that Rows-level Values objects receive
                        /// anywhere in this tree.
                        /// </summary>
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "34b79b46bc314977a9214aa669de85aa")
                        {
                            this.Values = new ValuesBusinessObject();
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        
                        /// <summary>
                        /// Reads the Id field as a string, matching the first column the section
                        /// constructor attaches to Rows.
                        /// </summary>
                        public virtual string Id
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Id"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Description, the second of the four Rows columns.
                        /// </summary>
                        public virtual string Description
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Symbol, matching the third Rows column.
                        /// </summary>
                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Unit, the last Rows column.
                        /// </summary>
                        public virtual string Unit
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(string), true)));
                            }
                        }
                        
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Empty body. The single Data column is attached by
                            /// RowsBusinessObject's constructor, not here.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "450fbbaa0cab470fbd2e76a7a98f5abb")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Reads Data as a string. It is the only property on the Rows-level
                            /// Values node.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                        }
                    }
                    
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// Comparer, Keys and Values refer to the same objects the constructor adds
                        /// to BusinessObjects, in the same order as the fields.
                        /// </summary>
                        public ComparerBusinessObject Comparer;

                        public KeysBusinessObject Keys;

                        public ValuesBusinessObject Values;

                        /// <summary>
                        /// Same construction order and column layout as the motion profile Headers
                        /// node: an empty Comparer, then Keys and Values each given string Data and
                        /// int Count. Only the identity string passed to the base differs.
                        /// </summary>
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "7cb70e7dc6c146c0b9ae2a896c47aa83")
                        {
                            // Adding Comparer first keeps it ahead of Keys and Values in the
                            // collection, matching the motion profile Headers node.
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // Data is a string column and Count an int column. The Keys getters
                            // below convert to those same types.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new ValuesBusinessObject();
                            // Values gets the same pair of columns as Keys, so both children can
                            // be read through identically named getters.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Values);
                        }

                        /// <summary>
                        /// String read keyed on "Key". It matches the first column the section
                        /// constructor attaches to this Headers node.
                        /// </summary>
                        public virtual string Key
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// String read keyed on "Value", the second attached column.
                        /// </summary>
                        public virtual string Value
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
                            }
                        }

                        /// <summary>
                        /// Int read of Count. Its cast matches the typeof(int) column the section
                        /// constructor declares.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }

                        /// <summary>
                        /// String read keyed on "Item", the last of this node's four columns.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                            }
                        }
                        
                        public partial class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Another empty Comparer with no properties and no columns, mirroring
                            /// the one in the motion profile Headers node.
                            /// </summary>
                            public ComparerBusinessObject() : 
                                    base("", "Comparer", "Comparer", "fde664fbb27b4e7d996cb17e3e90672a")
                            {
                            }
                        }
                        
                        public partial class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Relies on the owning Headers constructor for its Data and Count
                            /// columns.
                            /// </summary>
                            public KeysBusinessObject() : 
                                    base("", "Keys", "Keys", "7209ad84bca24b639643cad219c4ce95")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Reads Data as a string from this Keys node.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                            
                            /// <summary>
                            /// Reads Count, unboxed as int.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                        
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Its columns come from the owner, as with Keys.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "8fceed752ba44a0fa9e38b4a158ceba2")
                            {
                                
                            }
                            
                            /// <summary>
                            /// String read of Data on the Values node.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                            
                            /// <summary>
                            /// Int read of Count on the Values node.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                    }
                }
                
                public partial class MechanicsLoadDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// Inside MechanicsLoadDataBusinessObject these types bind to its own nested
                    /// Rows and Headers classes, which differ in layout from the AdditionalData
                    /// ones.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    public HeadersBusinessObject Headers;
                    
                    /// <summary>
                    /// Same Rows layout as AdditionalData (Id, Description, Symbol, Unit as
                    /// strings). Headers here gets Item and Data as strings and Count as int. Each
                    /// child is added after its columns are attached.
                    /// </summary>
                    public MechanicsLoadDataBusinessObject() : 
                            base("", "MechanicsLoadData", "MechanicsLoadData", "4cbbefbf521c4162a7f3ffdf343d314b")
                    {
                        // Rows creates its one-column Values child during this call, before the
                        // section adds Rows' own columns.
                        this.Rows = new RowsBusinessObject();
                        // The four Rows column names must match the getters of
                        // MechanicsLoadDataBusinessObject.RowsBusinessObject one for one.
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Id", "Id", "Id", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                        // This header node has no Key or Value column. Its getters read only Item,
                        // Count and Data.
                        this.Headers = new HeadersBusinessObject();
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                        this.BusinessObjects.Add(this.Headers);
                    }
                    
                    /// <summary>
                    /// Reads the section-level HeaderText from this object's own indexer, not from
                    /// a child.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }
                    
                    public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// Binds to RowsBusinessObject.ValuesBusinessObject nested below, which has
                        /// a single Data property.
                        /// </summary>
                        public ValuesBusinessObject Values;
                        
                        /// <summary>
                        /// Values gets one string Data column and is then added to BusinessObjects.
                        /// This matches the Rows constructor in the other sections.
                        /// </summary>
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "8f630bb24bfa436e8eb2251d9ee45406")
                        {
                            this.Values = new ValuesBusinessObject();
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        
                        /// <summary>
                        /// String read of Id.
                        /// </summary>
                        public virtual string Id
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Id"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Description.
                        /// </summary>
                        public virtual string Description
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Symbol.
                        /// </summary>
                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Unit.
                        /// </summary>
                        public virtual string Unit
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(string), true)));
                            }
                        }
                        
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Empty body. Its Data column is attached by the Rows constructor
                            /// above.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "896289f59fb6438199b86ac70815c481")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Reads Data as a string, the only field this node exposes.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                        }
                    }
                    
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// These three fields hold the children this Headers constructor creates,
                        /// in the same order it adds them.
                        /// </summary>
                        public ComparerBusinessObject Comparer;
                        
                        public KeysBusinessObject Keys;
                        
                        public ValuesBusinessObject Values;
                        
                        /// <summary>
                        /// Unlike the header nodes in the motion profile and additional data
                        /// sections, Keys and Values here each get only an int Count column and no
                        /// Data column. The nested Keys and Values types match this: each has only
                        /// a Count getter.
                        /// </summary>
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "ee53b0d6e42543edb30819737c48d668")
                        {
                            // Comparer again comes first in the collection and receives no
                            // columns.
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // A single Count column of type int. It matches the only getter on
                            // this section's KeysBusinessObject.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new ValuesBusinessObject();
                            // Values receives the same single int Count column as Keys.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        
                        /// <summary>
                        /// String read of Item, the first column the section constructor attaches
                        /// to this Headers node.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Int read of Count, unboxed after ChangeType.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Data. Here Data sits on the Headers node itself, while
                        /// its Keys and Values children carry only Count.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                            }
                        }
                        
                        public partial class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Empty Comparer with no columns or properties, as in the other header
                            /// nodes.
                            /// </summary>
                            public ComparerBusinessObject() : 
                                    base("", "Comparer", "Comparer", "818e3fde15c94d5188183dd1b40d2c34")
                            {
                            }
                        }
                        
                        public partial class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Its single Count column is attached by the owning Headers
                            /// constructor.
                            /// </summary>
                            public KeysBusinessObject() : 
                                    base("", "Keys", "Keys", "35f8a6795cc147d4935d0a38d390b8dc")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Int read of Count, the only property on this Keys type.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                        
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Empty body. The owner supplies the Count column.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "efeb18a3670149f6b62a1a58c03d006e")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Int read of Count, the only property on this Values type.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                    }
                }
                
                public partial class MotorLoadDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// These fields bind to MotorLoadDataBusinessObject's own nested Rows and
                    /// Headers types.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    public HeadersBusinessObject Headers;
                    
                    /// <summary>
                    /// Column layout matches MechanicsLoadData exactly. Rows gets Id, Description,
                    /// Symbol and Unit; Headers gets Item, Count and Data. Only the type identities
                    /// and base strings differ.
                    /// </summary>
                    public MotorLoadDataBusinessObject() : 
                            base("", "MotorLoadData", "MotorLoadData", "f3df120e672d405f82bf825e756ed6b3")
                    {
                        // Creating Rows first puts it ahead of Headers in this section's
                        // BusinessObjects collection.
                        this.Rows = new RowsBusinessObject();
                        this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Id", "Id", "Id", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string))});
                        this.BusinessObjects.Add(this.Rows);
                        this.Headers = new HeadersBusinessObject();
                        // Item and Data are strings and Count is an int. The casts in this
                        // section's Headers getters rely on those types.
                        this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                                    new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                        this.BusinessObjects.Add(this.Headers);
                    }
                    
                    /// <summary>
                    /// String read of HeaderText from the section object itself.
                    /// </summary>
                    public virtual string HeaderText
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                        }
                    }
                    
                    public partial class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// Binds to the nested Rows-level ValuesBusinessObject, which exposes only
                        /// Data.
                        /// </summary>
                        public ValuesBusinessObject Values;
                        
                        /// <summary>
                        /// Builds the one-column Values child and adds it, the same way the other
                        /// Rows constructors do.
                        /// </summary>
                        public RowsBusinessObject() : 
                                base("", "Rows", "Rows", "5f97052952184ef7a9d5f1fdeff1256d")
                        {
                            this.Values = new ValuesBusinessObject();
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        
                        /// <summary>
                        /// String read of Id, matching the first Rows column.
                        /// </summary>
                        public virtual string Id
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Id"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Description.
                        /// </summary>
                        public virtual string Description
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Symbol.
                        /// </summary>
                        public virtual string Symbol
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Unit.
                        /// </summary>
                        public virtual string Unit
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(string), true)));
                            }
                        }
                        
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Empty body. The Data column comes from the Rows constructor.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "6ca048483048492bad63733f568c4659")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Reads Data as a string.
                            /// </summary>
                            public virtual string Data
                            {
                                get
                                {
                                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                                }
                            }
                        }
                    }
                    
                    public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        
                        /// <summary>
                        /// These fields reference the Comparer, Keys and Values children added by
                        /// the constructor below.
                        /// </summary>
                        public ComparerBusinessObject Comparer;
                        
                        public KeysBusinessObject Keys;
                        
                        public ValuesBusinessObject Values;
                        
                        /// <summary>
                        /// Same shape as the MechanicsLoadData header node: an empty Comparer, then
                        /// Keys and Values each given only an int Count column.
                        /// </summary>
                        public HeadersBusinessObject() : 
                                base("", "Headers", "Headers", "9d596c61f4e94c79bf4b69c356acbd4c")
                        {
                            this.Comparer = new ComparerBusinessObject();
                            this.BusinessObjects.Add(this.Comparer);
                            this.Keys = new KeysBusinessObject();
                            // A single int Count column, matching the only getter on this Keys
                            // type.
                            this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Keys);
                            this.Values = new ValuesBusinessObject();
                            // Values gets the same single Count column as Keys.
                            this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
                            this.BusinessObjects.Add(this.Values);
                        }
                        
                        /// <summary>
                        /// String read of Item.
                        /// </summary>
                        public virtual string Item
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// Int read of Count, unboxed after conversion.
                        /// </summary>
                        public virtual int Count
                        {
                            get
                            {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                        
                        /// <summary>
                        /// String read of Data on the header node itself.
                        /// </summary>
                        public virtual string Data
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
                            }
                        }
                        
                        public partial class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Empty Comparer, added with no columns.
                            /// </summary>
                            public ComparerBusinessObject() : 
                                    base("", "Comparer", "Comparer", "c30cbc9c7e2640e487d94c039345bf58")
                            {
                            }
                        }
                        
                        public partial class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Relies on the owner for its Count column.
                            /// </summary>
                            public KeysBusinessObject() : 
                                    base("", "Keys", "Keys", "c7bc13bf7aa6460f8793b08423ee5a85")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Int read of Count, the only property here.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                        
                        public partial class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                        {
                            
                            /// <summary>
                            /// Its Count column is supplied by the owning Headers constructor.
                            /// </summary>
                            public ValuesBusinessObject() : 
                                    base("", "Values", "Values", "404770b98c8742e3a0c63b73781c9f99")
                            {
                                
                            }
                            
                            /// <summary>
                            /// Int read of Count, the only property on this Values type.
                            /// </summary>
                            public virtual int Count
                            {
                                get
                                {
                                    return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                                }
                            }
                        }
                    }
                }
                
                public partial class GearedLoadDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    
                    /// <summary>
                    /// Unlike the other sections, no constructor here creates these two fields or
                    /// adds them to BusinessObjects. They keep their default null until something
                    /// assigns them.
                    /// </summary>
                    public RowsBusinessObject Rows;
                    
                    public HeadersBusinessObject Headers;
                }
            }
        }
    }
}
