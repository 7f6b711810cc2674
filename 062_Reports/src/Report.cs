/*
 * Builds the data shape a Stimulsoft report reads as a tree of business objects. The root holds
 * header texts, a logo and three children: IpcData with its variants, equipment types and system
 * components, Accessories, and PreconfiguredIpcs. Each constructor creates its children, registers
 * on each child the columns that child's properties read, and adds the child to its own
 * BusinessObjects collection, so building the root builds all thirteen objects at once. Every
 * property is read-only and fetches one value by column name through the base indexer, then
 * converts it with StiReport.ChangeType. A property's name string must therefore match a column
 * registered by the parent, character for character.
 */
namespace Reports
{
    #region StiReport
    public partial class Report : Stimulsoft.Report.StiReport
    {
        #region MainDataSource
        /// <summary>
        /// Root of the business-object tree. Its public fields point to the same three child
        /// instances that the constructor adds to BusinessObjects, so code can reach a child
        /// through the field or through the collection. Its own header properties read values that
        /// no constructor in this tree registers as columns.
        /// </summary>
        public class IpcCatalogBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            /// <summary>
            /// Set once in the constructor and never reassigned here, so it stays the same instance
            /// that sits in BusinessObjects. Replacing it later would leave the field and the
            /// collection pointing at different objects.
            /// </summary>
            public IpcDataBusinessObject IpcData;
            public AccessoriesBusinessObject Accessories;
            public PreconfiguredIpcsBusinessObject PreconfiguredIpcs;
            /// <summary>
            /// Only the root passes "IpcCatalog" as the first base argument. Every nested object
            /// passes an empty string there and repeats its own name in the next two arguments. The
            /// fourth argument is a fixed identifier string, and each object in the tree passes a
            /// different one.
            /// </summary>
            public IpcCatalogBusinessObject() : 
                    base("IpcCatalog", "IpcCatalog", "IpcCatalog", "e172918107d94ff0949c77ef777f36cd", null)
            {
                // The columns for IpcData are declared here, on the parent, not in
                // IpcDataBusinessObject's own constructor. So the schema of each level is split
                // between two classes, and adding a property to IpcData needs a matching column in
                // this list.
                IpcData = new IpcDataBusinessObject();
                // These seven names are the same strings that IpcData's seven properties pass to
                // the indexer. IpcImage is the only byte[] column and carries raw image data; the
                // other six are strings.
                IpcData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IpcImage", "IpcImage", "IpcImage", typeof(byte[]), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IpcName", "IpcName", "IpcName", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("EquipmentTypesHeader", "EquipmentTypesHeader", "EquipmentTypesHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("PreferredVariantsHeader", "PreferredVariantsHeader", "PreferredVariantsHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("SystemComponentsHeader", "SystemComponentsHeader", "SystemComponentsHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IpcDescription", "IpcDescription", "IpcDescription", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IpcHyperlink", "IpcHyperlink", "IpcHyperlink", typeof(string), null)});
                // Adding IpcData to BusinessObjects is what makes the child part of this root's
                // tree. If the child were only created and assigned to the field, its columns
                // would be defined but it would never be attached under this root.
                this.BusinessObjects.Add(IpcData);
                Accessories = new AccessoriesBusinessObject();
                // The Accessories list has five columns. IsArticle is typed bool, which matches
                // the bool cast in the matching property. Price is typed string, so any number
                // formatting must already be present in the value.
                Accessories.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IsArticle", "IsArticle", "IsArticle", typeof(bool), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Price", "Price", "Price", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Hyperlink", "Hyperlink", "Hyperlink", typeof(string), null)});
                this.BusinessObjects.Add(Accessories);
                PreconfiguredIpcs = new PreconfiguredIpcsBusinessObject();
                // This list differs from the Accessories list only by the extra Description
                // column. PreconfiguredIpcsBusinessObject exposes a Description property to match
                // it.
                PreconfiguredIpcs.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IsArticle", "IsArticle", "IsArticle", typeof(bool), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Price", "Price", "Price", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Hyperlink", "Hyperlink", "Hyperlink", typeof(string), null)});
                // Registration order is IpcData, Accessories, then PreconfiguredIpcs, the same
                // order in which the fields are assigned. Code that walks BusinessObjects by index
                // sees the children in this order.
                this.BusinessObjects.Add(PreconfiguredIpcs);
            }
            
            /// <summary>
            /// Like the other header properties on the root, this looks up a column by name through
            /// the base indexer. None of the Columns.AddRange calls in this file adds
            /// AccessoriesHeader.
            /// </summary>
            public virtual string AccessoriesHeader
            {
                get
                {
                    // Every property in the tree passes true as the third argument to ChangeType,
                    // so all of them convert their column values the same way.
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["AccessoriesHeader"], typeof(string), true)));
                }
            }
            
            /// <summary>
            /// This is the root's only binary property. It is cast to byte[], which matches the
            /// IpcImage pattern lower in the tree.
            /// </summary>
            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true)));
                }
            }
            
            /// <summary>
            /// A text value that sits beside the PreconfiguredIpcs child, in the same way that
            /// AccessoriesHeader sits beside Accessories.
            /// </summary>
            public virtual string PreconfiguredIpcHeader
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["PreconfiguredIpcHeader"], typeof(string), true)));
                }
            }
            
            /// <summary>
            /// Read from the root rather than from any item. The value is therefore the same for
            /// every accessory, variant and component row under this root.
            /// </summary>
            public virtual string PriceDisclaimer
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["PriceDisclaimer"], typeof(string), true)));
                }
            }
            
            /// <summary>
            /// Typed string like the other root texts. Nothing in this file compares it or branches
            /// on it.
            /// </summary>
            public virtual string PriceType
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["PriceType"], typeof(string), true)));
                }
            }
            
            /// <summary>
            /// The last of the six root-level properties. It follows the same lookup, conversion
            /// and cast as the others.
            /// </summary>
            public virtual string HyperlinkDisclaimer
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HyperlinkDisclaimer"], typeof(string), true)));
                }
            }
            #region IpcData
            /// <summary>
            /// Holds one product's texts and image, plus four child lists. Its constructor defines
            /// the columns for all four children. This follows the same split the root uses: a
            /// parent declares the columns, and the child class declares only the properties that
            /// read them.
            /// </summary>
            public class IpcDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// All four fields are assigned once in the constructor and added to
                /// BusinessObjects in the same order as they are declared here.
                /// </summary>
                public BasicVariantBusinessObject BasicVariant;
                public EquipmentTypesBusinessObject EquipmentTypes;
                public PreferredVariantsBusinessObject PreferredVariants;
                public SystemComponentsBusinessObject SystemComponents;
                /// <summary>
                /// The empty first base argument marks this as a nested object, in contrast with
                /// the root's "IpcCatalog".
                /// </summary>
                public IpcDataBusinessObject() : 
                        base("", "IpcData", "IpcData", "7fd62269af7e447e9088d9f8e4e8c85a", null)
                {
                    BasicVariant = new BasicVariantBusinessObject();
                    // BasicVariant and PreferredVariants get the same four columns, but the order
                    // differs from the SystemComponents list: Name comes before Mlfb here.
                    BasicVariant.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Price", "Price", "Price", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Hyperlink", "Hyperlink", "Hyperlink", typeof(string), null)});
                    this.BusinessObjects.Add(BasicVariant);
                    EquipmentTypes = new EquipmentTypesBusinessObject();
                    // EquipmentTypes gets a single Name column. The nested EquipmentOptions list
                    // supplies its detail rows.
                    EquipmentTypes.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null)});
                    this.BusinessObjects.Add(EquipmentTypes);
                    PreferredVariants = new PreferredVariantsBusinessObject();
                    PreferredVariants.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Price", "Price", "Price", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Hyperlink", "Hyperlink", "Hyperlink", typeof(string), null)});
                    this.BusinessObjects.Add(PreferredVariants);
                    SystemComponents = new SystemComponentsBusinessObject();
                    // SystemComponents has an IsArticle column, while its own Children list, set
                    // up in SystemComponentsBusinessObject, uses IsAccessory. The two flags are
                    // separate columns, and each must stay paired with its own property.
                    SystemComponents.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("IsArticle", "IsArticle", "IsArticle", typeof(bool), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Price", "Price", "Price", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Hyperlink", "Hyperlink", "Hyperlink", typeof(string), null)});
                    // The last child added. IpcData ends with four children, each of which creates
                    // one further child of its own.
                    this.BusinessObjects.Add(SystemComponents);
                }
                
                /// <summary>
                /// Cast to byte[], matching the byte[] column registered for IpcImage by the root
                /// constructor. A column of any other type would depend on ChangeType being able to
                /// reach byte[].
                /// </summary>
                public virtual byte[] IpcImage
                {
                    get
                    {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["IpcImage"], typeof(byte[]), true)));
                    }
                }
                
                public virtual string IpcName
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["IpcName"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// The three header properties on IpcData are per-product texts, unlike the
                /// root-level headers, which are shared by the whole tree.
                /// </summary>
                public virtual string EquipmentTypesHeader
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["EquipmentTypesHeader"], typeof(string), true)));
                    }
                }
                
                public virtual string PreferredVariantsHeader
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["PreferredVariantsHeader"], typeof(string), true)));
                    }
                }
                
                public virtual string SystemComponentsHeader
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SystemComponentsHeader"], typeof(string), true)));
                    }
                }
                
                public virtual string IpcDescription
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["IpcDescription"], typeof(string), true)));
                    }
                }
                
                public virtual string IpcHyperlink
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["IpcHyperlink"], typeof(string), true)));
                    }
                }
                #region BasicVariant
                /// <summary>
                /// A single variant with its name, order code, price and link, plus a nested Data
                /// list. The Data columns VariantKey and VariantValue hold key/value pairs as two
                /// string columns.
                /// </summary>
                public class BasicVariantBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// This DataBusinessObject is the class nested in BasicVariantBusinessObject.
                    /// PreferredVariantsBusinessObject has a separate class with the same name, and
                    /// which one this field uses depends on the enclosing type.
                    /// </summary>
                    public DataBusinessObject Data;
                    public BasicVariantBusinessObject() : 
                            base("", "BasicVariant", "BasicVariant", "eb01c8e049aa49f08793b8d7d7c35820", null)
                    {
                        // The key/value columns are registered here, on the parent. Data's own
                        // constructor leaves its Columns untouched.
                        Data = new DataBusinessObject();
                        Data.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("VariantKey", "VariantKey", "VariantKey", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("VariantValue", "VariantValue", "VariantValue", typeof(string), null)});
                        this.BusinessObjects.Add(Data);
                    }
                    
                    public virtual string Name
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Mlfb
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Price
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Price"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Hyperlink
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Hyperlink"], typeof(string), true)));
                        }
                    }
                    #region Data
                    /// <summary>
                    /// A leaf object with two string properties. It builds no children of its own.
                    /// </summary>
                    public class DataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        /// <summary>
                        /// The base call passes an identifier string different from the one in the
                        /// PreferredVariants Data class. The two classes are otherwise the same in
                        /// shape.
                        /// </summary>
                        public DataBusinessObject() : 
                                base("", "Data", "Data", "3be04305e28c4854b07eb5cb3566f030", null)
                        {
                        }
                        
                        /// <summary>
                        /// Reads the key half of a pair. Both halves are strings, so any type
                        /// conversion of VariantValue is left to whoever displays it.
                        /// </summary>
                        public virtual string VariantKey
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["VariantKey"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string VariantValue
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["VariantValue"], typeof(string), true)));
                            }
                        }
                    }
                    #endregion

                }
                #endregion

                #region EquipmentTypes
                /// <summary>
                /// Two levels deep: each equipment type has a Name and a nested EquipmentOptions
                /// list with a single OptionName column.
                /// </summary>
                public class EquipmentTypesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public EquipmentOptionsBusinessObject EquipmentOptions;
                    public EquipmentTypesBusinessObject() : 
                            base("", "EquipmentTypes", "EquipmentTypes", "cb44a12869e34741b7c654ce86e189f7", null)
                    {
                        // The only column of EquipmentOptions is registered here. Adding another
                        // option property would also require an entry in this array.
                        EquipmentOptions = new EquipmentOptionsBusinessObject();
                        EquipmentOptions.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("OptionName", "OptionName", "OptionName", typeof(string), null)});
                        this.BusinessObjects.Add(EquipmentOptions);
                    }
                    
                    public virtual string Name
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }
                    #region EquipmentOptions
                    /// <summary>
                    /// The deepest leaf in this branch, with no children and one property.
                    /// </summary>
                    public class EquipmentOptionsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public EquipmentOptionsBusinessObject() : 
                                base("", "EquipmentOptions", "EquipmentOptions", "d9670347138e4c33bd8ffec3f216bd0f", null)
                        {
                        }
                        
                        /// <summary>
                        /// Looks up "OptionName", the single column registered for this object by
                        /// EquipmentTypesBusinessObject's constructor.
                        /// </summary>
                        public virtual string OptionName
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["OptionName"], typeof(string), true)));
                            }
                        }
                    }
                    #endregion

                }
                #endregion

                #region PreferredVariants
                /// <summary>
                /// The same layout as BasicVariantBusinessObject: four properties and a Data child
                /// with key/value columns. The code is repeated, not shared, so a change to one
                /// variant class has to be made in the other as well.
                /// </summary>
                public class PreferredVariantsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public DataBusinessObject Data;
                    public PreferredVariantsBusinessObject() : 
                            base("", "PreferredVariants", "PreferredVariants", "9c7426ac78d443009b23398cdd58f298", null)
                    {
                        // This creates PreferredVariantsBusinessObject.DataBusinessObject, not the
                        // BasicVariant class of the same name, because name lookup starts in the
                        // enclosing type.
                        Data = new DataBusinessObject();
                        Data.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("VariantKey", "VariantKey", "VariantKey", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("VariantValue", "VariantValue", "VariantValue", typeof(string), null)});
                        this.BusinessObjects.Add(Data);
                    }
                    
                    public virtual string Name
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Mlfb
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Price
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Price"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Hyperlink
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Hyperlink"], typeof(string), true)));
                        }
                    }
                    #region Data
                    /// <summary>
                    /// This copy of the key/value leaf differs from the BasicVariant one only by
                    /// its identifier string.
                    /// </summary>
                    public class DataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public DataBusinessObject() : 
                                base("", "Data", "Data", "1a160cb85d4d4a5ea47a325be5fd501a", null)
                        {
                        }
                        
                        public virtual string VariantKey
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["VariantKey"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string VariantValue
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["VariantValue"], typeof(string), true)));
                            }
                        }
                    }
                    #endregion

                }
                #endregion

                #region SystemComponents
                /// <summary>
                /// A component row with its own order code, name, article flag, price and link,
                /// plus a Children list of sub-items. The Children columns are registered in this
                /// constructor.
                /// </summary>
                public class SystemComponentsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ChildrenBusinessObject Children;
                    public SystemComponentsBusinessObject() : 
                            base("", "SystemComponents", "SystemComponents", "29c74870d4094551b80bf5cac27d3b97", null)
                    {
                        // Children here is SystemComponentsBusinessObject.ChildrenBusinessObject.
                        // Its columns replace IsArticle with IsAccessory, so the two Children
                        // classes in this file do not share a schema.
                        Children = new ChildrenBusinessObject();
                        Children.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("IsAccessory", "IsAccessory", "IsAccessory", typeof(bool), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Price", "Price", "Price", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Hyperlink", "Hyperlink", "Hyperlink", typeof(string), null)});
                        this.BusinessObjects.Add(Children);
                    }
                    
                    public virtual string Mlfb
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Name
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// The cast unboxes the converted value, so it succeeds only if ChangeType
                    /// returns a boolean. This is one of the properties backed by a bool column in
                    /// the parent's registration.
                    /// </summary>
                    public virtual bool IsArticle
                    {
                        get
                        {
                            return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsArticle"], typeof(bool), true)));
                        }
                    }
                    
                    public virtual string Price
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Price"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Hyperlink
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Hyperlink"], typeof(string), true)));
                        }
                    }
                    #region Children
                    /// <summary>
                    /// The leaf under each system component. Its IsAccessory property matches the
                    /// bool column registered by the enclosing constructor.
                    /// </summary>
                    public class ChildrenBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                    {
                        public ChildrenBusinessObject() : 
                                base("", "Children", "Children", "9bd5ae76aabc479d88d79a42d625321a", null)
                        {
                        }
                        
                        public virtual string Mlfb
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Name
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                            }
                        }
                        
                        /// <summary>
                        /// The only property in the tree that reads IsAccessory. The column and
                        /// this string must keep the same spelling.
                        /// </summary>
                        public virtual bool IsAccessory
                        {
                            get
                            {
                                return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsAccessory"], typeof(bool), true)));
                            }
                        }
                        
                        public virtual string Price
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Price"], typeof(string), true)));
                            }
                        }
                        
                        public virtual string Hyperlink
                        {
                            get
                            {
                                return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Hyperlink"], typeof(string), true)));
                            }
                        }
                    }
                    #endregion

                }
                #endregion

            }
            #endregion
            #region Accessories
            /// <summary>
            /// A list of accessory items, each of which can hold its own Children list. The parent
            /// level and the child level carry the same five columns: Mlfb, Name, IsArticle, Price
            /// and Hyperlink.
            /// </summary>
            public class AccessoriesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public ChildrenBusinessObject Children;
                public AccessoriesBusinessObject() : 
                        base("", "Accessories", "Accessories", "b8458212e0ad480cae5234ce42a12f0c", null)
                {
                    // This creates AccessoriesBusinessObject.ChildrenBusinessObject, which is
                    // distinct from the system-component class of the same name. Here the flag
                    // column is IsArticle, not IsAccessory.
                    Children = new ChildrenBusinessObject();
                    Children.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Mlfb", "Mlfb", "Mlfb", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("IsArticle", "IsArticle", "IsArticle", typeof(bool), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Price", "Price", "Price", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Hyperlink", "Hyperlink", "Hyperlink", typeof(string), null)});
                    this.BusinessObjects.Add(Children);
                }
                
                public virtual string Mlfb
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true)));
                    }
                }
                
                public virtual string Name
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// The bool is read from the IsArticle column that the root constructor registered
                /// for Accessories.
                /// </summary>
                public virtual bool IsArticle
                {
                    get
                    {
                        return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsArticle"], typeof(bool), true)));
                    }
                }
                
                public virtual string Price
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Price"], typeof(string), true)));
                    }
                }
                
                public virtual string Hyperlink
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Hyperlink"], typeof(string), true)));
                    }
                }
                #region Children
                /// <summary>
                /// The accessory sub-item leaf. Its five properties mirror its parent's, so one
                /// item row and one sub-item row have the same shape.
                /// </summary>
                public class ChildrenBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    public ChildrenBusinessObject() : 
                            base("", "Children", "Children", "ecb694e91f684713af20238ee6cdf3df", null)
                    {
                    }
                    
                    public virtual string Mlfb
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Name
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Reads the same column name as the parent's IsArticle, but from the Children
                    /// object's own columns, which this object's parent constructor registered.
                    /// </summary>
                    public virtual bool IsArticle
                    {
                        get
                        {
                            return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsArticle"], typeof(bool), true)));
                        }
                    }
                    
                    public virtual string Price
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Price"], typeof(string), true)));
                        }
                    }
                    
                    public virtual string Hyperlink
                    {
                        get
                        {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Hyperlink"], typeof(string), true)));
                        }
                    }
                }
                #endregion

            }
            #endregion
            #region PreconfiguredIpcs
            /// <summary>
            /// The only child of the root with no children of its own. Its six properties match the
            /// six columns the root constructor registers for it.
            /// </summary>
            public class PreconfiguredIpcsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                /// <summary>
                /// The constructor registers no columns. Those come from the root's AddRange call
                /// for PreconfiguredIpcs.
                /// </summary>
                public PreconfiguredIpcsBusinessObject() : 
                        base("", "PreconfiguredIpcs", "PreconfiguredIpcs", "56613ea308da40d68e57c3683deff014", null)
                {
                }
                
                public virtual string Mlfb
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Mlfb"], typeof(string), true)));
                    }
                }
                
                public virtual string Name
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
                    }
                }
                
                public virtual bool IsArticle
                {
                    get
                    {
                        return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsArticle"], typeof(bool), true)));
                    }
                }
                
                /// <summary>
                /// Description appears only on this object. It is the one column that sets
                /// PreconfiguredIpcs apart from the Accessories schema.
                /// </summary>
                public virtual string Description
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
                    }
                }
                
                public virtual string Price
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Price"], typeof(string), true)));
                    }
                }
                
                public virtual string Hyperlink
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Hyperlink"], typeof(string), true)));
                    }
                }
            }
            #endregion

        }
        #endregion

    }
    #endregion

}
