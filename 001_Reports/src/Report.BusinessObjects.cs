/*
 * Describes to the Stimulsoft report engine the shape of the data this report binds to, as a tree
 * of StiBusinessObject subclasses nested inside the partial Report class. Each constructor passes
 * its name, alias and a fixed key string to the base class, then builds its children one at a
 * time: create the child, give it its StiDataColumn definitions, then add it to this object's
 * BusinessObjects collection. A child's columns are declared by its parent, while the child's own
 * typed read-only properties read those same names back through the base indexer and ChangeType.
 * Constructing the root SpindlePropertiesDataBusinessObject runs the nested constructors in turn,
 * so one call yields the spindle tree together with its column definitions.
 */
#region StiReport compiler generated code
namespace Reports {
	using Stimulsoft.Report;
	using Stimulsoft.Report.Units;
	using System.Collections;
	using System.Windows.Forms;
	using Stimulsoft.Report.Components;
	
	
	public partial class Report : Stimulsoft.Report.StiReport {
		/// <summary>
		/// A user data source whose identity comes entirely from the four strings handed to
		/// StiUserSource; it declares no columns or members of its own in this class.
		/// </summary>
		public class DataSource1DataSource : Stimulsoft.Report.Dictionary.StiUserSource {
			
			/// <summary>
			/// The first argument differs from the other three; the others repeat the same name as
			/// name and alias.
			/// </summary>
			public DataSource1DataSource() : 
					base("SpindleReportObject", "DataSource1", "DataSource1", "e202fe88f41e4f1bb45b7e7e9c6b0fb7") {
			}
		}
		/// <summary>
		/// Top-level business object with no children; unlike the nested objects below, it passes a
		/// non-empty first argument to the base constructor and null as the last one.
		/// </summary>
		public class DevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
			
			public DevicePropertiesDataBusinessObject() : 
					base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null) {
			}
			
			/// <summary>
			/// Looks up the current value under the "HeaderLogoBytes" key and converts it to byte[]
			/// through the base ChangeType before casting. The key string has to stay identical to
			/// the name the value is stored under, so renaming the property alone leaves the lookup
			/// unchanged.
			/// </summary>
			public virtual byte[] HeaderLogoBytes {
				get {
					return ((byte[])(ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true)));
				}
			}
			
			/// <summary>
			/// Same lookup-and-convert pattern as HeaderLogoBytes, converting to string; the result
			/// is cast with a reference cast, so a null from ChangeType passes through as null.
			/// </summary>
			public virtual string IdentifiableText {
				get {
					return ((string)(ChangeType(this["IdentifiableText"], typeof(string), true)));
				}
			}
		}
		/// <summary>
		/// Second top-level business object with no children and a single byte[] value.
		/// </summary>
		public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
			
			public LogoDataBusinessObject() : 
					base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null) {
			}
			
			/// <summary>
			/// Reads the "Logo" key and converts it to byte[]; the key string and the property name
			/// are kept the same.
			/// </summary>
			public virtual byte[] Logo {
				get {
					return ((byte[])(ChangeType(this["Logo"], typeof(byte[]), true)));
				}
			}
		}
		public partial class SpindlePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
			
			/// <summary>
			/// Builds eight children in a fixed order, each with the same three steps. Each field
			/// must be assigned before its Columns.AddRange call, because AddRange is reached
			/// through that field; adding to BusinessObjects comes last, after the columns are in
			/// place. Unlike the nested objects, this one passes a second key string as the last
			/// base argument instead of null.
			/// </summary>
			public SpindlePropertiesDataBusinessObject() : 
					base("SpindlePropertiesData", "SpindlePropertiesData", "SpindlePropertiesData", "70c7e401654b4d90a50fa823611b3673", "17449aaad24d494880e3502d3a62644c") {
				// MechanicsData gets a single byte[] column, MechanicsImage, which its own
				// MechanicsImage property reads back by that exact name.
				this.MechanicsData = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject();
				this.MechanicsData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicsImage", "MechanicsImage", "MechanicsImage", typeof(byte[]), null)});
				this.BusinessObjects.Add(this.MechanicsData);
				// MechanicsState gets a StateIcon byte[] column and a HeaderText string column,
				// the same pair given to OverallState further down.
				this.MechanicsState = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsStateBusinessObject();
				this.MechanicsState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[]), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
				this.BusinessObjects.Add(this.MechanicsState);
				// DeviceStatusMessages gets one string column, DetailsLabel; its class declares no
				// property for it in this file.
				this.DeviceStatusMessages = new Reports.Report.SpindlePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject();
				this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string), null)});
				this.BusinessObjects.Add(this.DeviceStatusMessages);
				// GeneralLabels gets eight string columns, all label texts; the order in this
				// array is the order the columns are added.
				this.GeneralLabels = new Reports.Report.SpindlePropertiesDataBusinessObject.GeneralLabelsBusinessObject();
				this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string), null)});
				this.BusinessObjects.Add(this.GeneralLabels);
				// SpecialProductProperties gets only a HeaderText column.
				this.SpecialProductProperties = new Reports.Report.SpindlePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject();
				this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
				this.BusinessObjects.Add(this.SpecialProductProperties);
				// OverallState mirrors MechanicsState: a byte[] StateIcon followed by a string
				// HeaderText.
				this.OverallState = new Reports.Report.SpindlePropertiesDataBusinessObject.OverallStateBusinessObject();
				this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[]), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
				this.BusinessObjects.Add(this.OverallState);
				// LeftColumnLoadPoints is built the same way as RightColumnLoadPoints below,
				// except for the last argument of its HeaderText column.
				this.LeftColumnLoadPoints = new Reports.Report.SpindlePropertiesDataBusinessObject.LeftColumnLoadPointsBusinessObject();
				// Unlike every other column in this file, this one passes a key string as its last
				// argument instead of null.
				this.LeftColumnLoadPoints.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), "f2201405a8054fa29fb638b8a5509843")});
				this.BusinessObjects.Add(this.LeftColumnLoadPoints);
				// RightColumnLoadPoints gets a plain HeaderText column with null as the last
				// argument.
				this.RightColumnLoadPoints = new Reports.Report.SpindlePropertiesDataBusinessObject.RightColumnLoadPointsBusinessObject();
				this.RightColumnLoadPoints.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
				this.BusinessObjects.Add(this.RightColumnLoadPoints);
			}
			
			/// <summary>
			/// Public fields, not properties, each assigned once in the constructor before being
			/// added to BusinessObjects; code outside the constructor reaches the child tree
			/// through them.
			/// </summary>
			public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject MechanicsData;
			
			public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsStateBusinessObject MechanicsState;
			
			public Reports.Report.SpindlePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject DeviceStatusMessages;
			
			public Reports.Report.SpindlePropertiesDataBusinessObject.GeneralLabelsBusinessObject GeneralLabels;
			
			public Reports.Report.SpindlePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject SpecialProductProperties;
			
			public Reports.Report.SpindlePropertiesDataBusinessObject.OverallStateBusinessObject OverallState;
			
			public Reports.Report.SpindlePropertiesDataBusinessObject.LeftColumnLoadPointsBusinessObject LeftColumnLoadPoints;
			
			public Reports.Report.SpindlePropertiesDataBusinessObject.RightColumnLoadPointsBusinessObject RightColumnLoadPoints;
			
			/// <summary>
			/// Reads "IsFilled" and unboxes it with a (bool) cast; if ChangeType were to return
			/// null, that unboxing cast would throw instead of yielding false.
			/// </summary>
			public virtual bool IsFilled {
				get {
					return ((bool)(ChangeType(this["IsFilled"], typeof(bool), true)));
				}
			}
			public partial class MechanicsDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
				
				/// <summary>
				/// Nested objects pass an empty first argument to the base constructor, unlike the
				/// top-level ones. The constructor builds four children, each given only a
				/// HeaderText column here, and adds them in the order ParameterList, Gears,
				/// ObjectsEditor, Transmission.
				/// </summary>
				public MechanicsDataBusinessObject() : 
						base("", "MechanicsData", "MechanicsData", "c6e412d61eb34f35b38861078eb9ee90", null) {
					// ParameterList's HeaderText column is defined here; the class's HeaderText
					// property reads it by the same name.
					this.ParameterList = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ParameterListBusinessObject();
					this.ParameterList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
								new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
					this.BusinessObjects.Add(this.ParameterList);
					// Gears gets the same single HeaderText column as ParameterList; its deeper
					// Headers and Rows columns are added by its own constructor.
					this.Gears = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject();
					this.Gears.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
								new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
					this.BusinessObjects.Add(this.Gears);
					// ObjectsEditor likewise gets only HeaderText here; its Headers and Rows are
					// configured in its own constructor.
					this.ObjectsEditor = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject();
					this.ObjectsEditor.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
								new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
					this.BusinessObjects.Add(this.ObjectsEditor);
					// Transmission gets the same single HeaderText column as its three siblings.
					this.Transmission = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.TransmissionBusinessObject();
					this.Transmission.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
								new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
					this.BusinessObjects.Add(this.Transmission);
				}
				
				/// <summary>
				/// Reads the MechanicsImage column that the parent constructor registered on this
				/// object.
				/// </summary>
				public virtual byte[] MechanicsImage {
					get {
						return ((byte[])(ChangeType(this["MechanicsImage"], typeof(byte[]), true)));
					}
				}
				
				/// <summary>
				/// Child references assigned in the constructor above, one per registered child.
				/// </summary>
				public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ParameterListBusinessObject ParameterList;
				
				public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject Gears;
				
				public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject ObjectsEditor;
				
				public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.TransmissionBusinessObject Transmission;
				
				/// <summary>
				/// Holds one HeaderText value and a DataRows child that carries the parameter rows.
				/// </summary>
				public class ParameterListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
					
					public ParameterListBusinessObject() : 
							base("", "ParameterList", "ParameterList", "bb5e028c277247708677cd8fc181ec7d", null) {
						// DataRows gets four string columns: ParameterGroup, Symbol, Name and
						// Value. Each name matches a property key in DataRowsBusinessObject, so a
						// rename has to change both places.
						this.DataRows = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ParameterListBusinessObject.DataRowsBusinessObject();
						this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
									new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
						this.BusinessObjects.Add(this.DataRows);
					}
					
					/// <summary>
					/// Assigned in the constructor before its columns are added and it is
					/// registered as a child.
					/// </summary>
					public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ParameterListBusinessObject.DataRowsBusinessObject DataRows;
					
					/// <summary>
					/// Reads the HeaderText column that MechanicsDataBusinessObject registered on
					/// this object.
					/// </summary>
					public virtual string HeaderText {
						get {
							return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
						}
					}
					/// <summary>
					/// Leaf object with no children; each property reads the column of the same
					/// name that ParameterListBusinessObject registered, all as strings.
					/// </summary>
					public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
						
						public DataRowsBusinessObject() : 
								base("", "DataRows", "DataRows", "15e5fc8c9b7e47e08fa56faa9033ac76", null) {
						}
						
						/// <summary>
						/// Reference cast of the converted value, so a null result stays null
						/// rather than throwing.
						/// </summary>
						public virtual string ParameterGroup {
							get {
								return ((string)(ChangeType(this["ParameterGroup"], typeof(string), true)));
							}
						}
						
						public virtual string Symbol {
							get {
								return ((string)(ChangeType(this["Symbol"], typeof(string), true)));
							}
						}
						
						public virtual string Name {
							get {
								return ((string)(ChangeType(this["Name"], typeof(string), true)));
							}
						}
						
						public virtual string Value {
							get {
								return ((string)(ChangeType(this["Value"], typeof(string), true)));
							}
						}
					}
				}
				/// <summary>
				/// Gears passes a second key string as its last base argument, unlike
				/// ParameterList, and builds two children, Headers and Rows.
				/// </summary>
				public class GearsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
					
					public GearsBusinessObject() : 
							base("", "Gears", "Gears", "5ed42f361ace437c82b7c75677034b4e", "3f8e2bc05b24446fab1af2bc2a9886a7") {
						// Headers gets eight columns; Count is the only int among them, the other
						// seven are strings. The int type here matches the (int) cast in
						// HeadersBusinessObject.Count.
						this.Headers = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.HeadersBusinessObject();
						this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
									new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("NearLoad", "NearLoad", "NearLoad", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("NearMotor", "NearMotor", "NearMotor", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
						this.BusinessObjects.Add(this.Headers);
						// Rows gets five string columns; ValueSecond comes first, followed by the
						// same four columns as ParameterList's DataRows.
						this.Rows = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.RowsBusinessObject();
						this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
									new Stimulsoft.Report.Dictionary.StiDataColumn("ValueSecond", "ValueSecond", "ValueSecond", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
						this.BusinessObjects.Add(this.Rows);
					}
					
					/// <summary>
					/// Assigned in the constructor before its columns are added.
					/// </summary>
					public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.HeadersBusinessObject Headers;
					
					/// <summary>
					/// Assigned in the constructor before its columns are added.
					/// </summary>
					public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.RowsBusinessObject Rows;
					
					/// <summary>
					/// Reads the HeaderText column registered by MechanicsDataBusinessObject.
					/// </summary>
					public virtual string HeaderText {
						get {
							return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
						}
					}
					/// <summary>
					/// Builds three children of its own: Comparer with no columns, then Keys and
					/// Values, each with a string Data column and an int Count column.
					/// </summary>
					public class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
						
						public HeadersBusinessObject() : 
								base("", "Headers", "Headers", "d8e1618faa79412ea1382f364747a126", "1e4998c7597e45169d60ff98e629b6e1") {
							// Comparer is added to BusinessObjects without any AddRange call, so
							// it is registered with no columns.
							this.Comparer = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.HeadersBusinessObject.ComparerBusinessObject();
							this.BusinessObjects.Add(this.Comparer);
							// Keys gets Data as a string and Count as an int, matching the casts
							// in KeysBusinessObject.
							this.Keys = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.HeadersBusinessObject.KeysBusinessObject();
							this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
										new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
										new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
							this.BusinessObjects.Add(this.Keys);
							// Values gets the same two columns as Keys, in the same order.
							this.Values = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.HeadersBusinessObject.ValuesBusinessObject();
							this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
										new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
										new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
							this.BusinessObjects.Add(this.Values);
						}
						
						/// <summary>
						/// Child references set in the constructor above.
						/// </summary>
						public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;
						
						public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;
						
						public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.GearsBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;
						
						/// <summary>
						/// Each property here reads the column of the same name that
						/// GearsBusinessObject registered on Headers.
						/// </summary>
						public virtual string Symbol {
							get {
								return ((string)(ChangeType(this["Symbol"], typeof(string), true)));
							}
						}
						
						public virtual string Description {
							get {
								return ((string)(ChangeType(this["Description"], typeof(string), true)));
							}
						}
						
						public virtual string NearLoad {
							get {
								return ((string)(ChangeType(this["NearLoad"], typeof(string), true)));
							}
						}
						
						public virtual string NearMotor {
							get {
								return ((string)(ChangeType(this["NearMotor"], typeof(string), true)));
							}
						}
						
						public virtual string Key {
							get {
								return ((string)(ChangeType(this["Key"], typeof(string), true)));
							}
						}
						
						public virtual string Value {
							get {
								return ((string)(ChangeType(this["Value"], typeof(string), true)));
							}
						}
						
						/// <summary>
						/// Unboxes the converted value with an (int) cast; a null from ChangeType
						/// would make this cast throw rather than return 0.
						/// </summary>
						public virtual int Count {
							get {
								return ((int)(ChangeType(this["Count"], typeof(int), true)));
							}
						}
						
						/// <summary>
						/// Reads the string "Item" column, the last of the eight registered for
						/// Headers.
						/// </summary>
						public virtual string Item {
							get {
								return ((string)(ChangeType(this["Item"], typeof(string), true)));
							}
						}
						/// <summary>
						/// Has no columns and no properties; it takes part in the tree only through
						/// its name and key string.
						/// </summary>
						public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
							
							public ComparerBusinessObject() : 
									base("", "Comparer", "Comparer", "e8a4aa922d604fffb3643fb3cd82afa8", null) {
							}
						}
						/// <summary>
						/// Passes a second key string as its last base argument, while
						/// ValuesBusinessObject passes null; otherwise the two classes are the
						/// same.
						/// </summary>
						public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
							
							public KeysBusinessObject() : 
									base("", "Keys", "Keys", "afec30071c9b4ae9a016ad4cbb60ba68", "8aa9085479c04328ae243b1d43f8bab2") {
							}
							
							/// <summary>
							/// Reads the string Data column registered by HeadersBusinessObject.
							/// </summary>
							public virtual string Data {
								get {
									return ((string)(ChangeType(this["Data"], typeof(string), true)));
								}
							}
							
							/// <summary>
							/// (int) unboxing cast; a null from ChangeType would throw here.
							/// </summary>
							public virtual int Count {
								get {
									return ((int)(ChangeType(this["Count"], typeof(int), true)));
								}
							}
						}
						/// <summary>
						/// Same two properties as KeysBusinessObject, read from the columns
						/// registered in the Headers constructor.
						/// </summary>
						public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
							
							public ValuesBusinessObject() : 
									base("", "Values", "Values", "8c5160cf67584876884989d0c9a7444f", null) {
							}
							
							public virtual string Data {
								get {
									return ((string)(ChangeType(this["Data"], typeof(string), true)));
								}
							}
							
							/// <summary>
							/// (int) unboxing cast, as in KeysBusinessObject.Count.
							/// </summary>
							public virtual int Count {
								get {
									return ((int)(ChangeType(this["Count"], typeof(int), true)));
								}
							}
						}
					}
					/// <summary>
					/// Leaf object whose five string properties match the five columns
					/// GearsBusinessObject registered on Rows.
					/// </summary>
					public class RowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
						
						public RowsBusinessObject() : 
								base("", "Rows", "Rows", "afed7835565b4226953c2e84889bd553", null) {
						}
						
						/// <summary>
						/// ValueSecond exists only on Gears rows, not on ParameterList's DataRows.
						/// </summary>
						public virtual string ValueSecond {
							get {
								return ((string)(ChangeType(this["ValueSecond"], typeof(string), true)));
							}
						}
						
						public virtual string ParameterGroup {
							get {
								return ((string)(ChangeType(this["ParameterGroup"], typeof(string), true)));
							}
						}
						
						public virtual string Symbol {
							get {
								return ((string)(ChangeType(this["Symbol"], typeof(string), true)));
							}
						}
						
						public virtual string Name {
							get {
								return ((string)(ChangeType(this["Name"], typeof(string), true)));
							}
						}
						
						public virtual string Value {
							get {
								return ((string)(ChangeType(this["Value"], typeof(string), true)));
							}
						}
					}
				}
				public partial class ObjectsEditorBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
					
					/// <summary>
					/// Builds two children, Headers and Rows, and passes a second key string as its
					/// last base argument.
					/// </summary>
					public ObjectsEditorBusinessObject() : 
							base("", "ObjectsEditor", "ObjectsEditor", "7b22dfe556444631bfec3b8e91187082", "34049f949f1e43b7a45421a91ae093e7") {
						// Headers gets twenty-seven columns: twelve quantities from ObjectName to
						// MomentOfInertia, eleven "_Symbol" companions, one for each quantity
						// after ObjectName, then Item, Count, Key and Value. Count is the only
						// int; every other column is a string.
						this.Headers = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.HeadersBusinessObject();
						this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
									new Stimulsoft.Report.Dictionary.StiDataColumn("ObjectName", "ObjectName", "ObjectName", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("PolarDistance", "PolarDistance", "PolarDistance", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("PolarAngle", "PolarAngle", "PolarAngle", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Mass", "Mass", "Mass", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("MHole", "MHole", "MHole", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Outerradius", "Outerradius", "Outerradius", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Innerradius", "Innerradius", "Innerradius", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Length", "Length", "Length", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Width", "Width", "Width", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaOwn", "InertiaOwn", "InertiaOwn", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaParallel", "InertiaParallel", "InertiaParallel", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("MomentOfInertia", "MomentOfInertia", "MomentOfInertia", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("PolarDistance_Symbol", "PolarDistance_Symbol", "PolarDistance_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("PolarAngle_Symbol", "PolarAngle_Symbol", "PolarAngle_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Mass_Symbol", "Mass_Symbol", "Mass_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("MHole_Symbol", "MHole_Symbol", "MHole_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Outerradius_Symbol", "Outerradius_Symbol", "Outerradius_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Innerradius_Symbol", "Innerradius_Symbol", "Innerradius_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Length_Symbol", "Length_Symbol", "Length_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Width_Symbol", "Width_Symbol", "Width_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaOwn_Symbol", "InertiaOwn_Symbol", "InertiaOwn_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaParallel_Symbol", "InertiaParallel_Symbol", "InertiaParallel_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("MomentOfInertia_Symbol", "MomentOfInertia_Symbol", "MomentOfInertia_Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)});
						this.BusinessObjects.Add(this.Headers);
						// Rows gets twelve string columns. Its names differ from Headers: Name
						// instead of ObjectName, InnerRadius and OuterRadius with a capital R
						// instead of Innerradius and Outerradius, and InertiaJ and MassOfMissing
						// instead of MomentOfInertia and MHole, so each must be looked up by its
						// own spelling.
						this.Rows = new Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.RowsBusinessObject();
						this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
									new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("PolarDistance", "PolarDistance", "PolarDistance", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("PolarAngle", "PolarAngle", "PolarAngle", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Mass", "Mass", "Mass", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaOwn", "InertiaOwn", "InertiaOwn", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaParallel", "InertiaParallel", "InertiaParallel", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("InertiaJ", "InertiaJ", "InertiaJ", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Length", "Length", "Length", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("MassOfMissing", "MassOfMissing", "MassOfMissing", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("InnerRadius", "InnerRadius", "InnerRadius", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("OuterRadius", "OuterRadius", "OuterRadius", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Width", "Width", "Width", typeof(string), null)});
						this.BusinessObjects.Add(this.Rows);
					}
					
					/// <summary>
					/// Assigned in the constructor before its columns are added.
					/// </summary>
					public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.HeadersBusinessObject Headers;
					
					/// <summary>
					/// Assigned in the constructor before its columns are added.
					/// </summary>
					public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.RowsBusinessObject Rows;
					
					/// <summary>
					/// Reads the HeaderText column registered by MechanicsDataBusinessObject.
					/// </summary>
					public virtual string HeaderText {
						get {
							return ((string)(ChangeType(this["HeaderText"], typeof(string), true)));
						}
					}
					public partial class HeadersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
						
						/// <summary>
						/// Public references to nested Comparer, Keys and Values objects, declared
						/// with the same names as in the Gears Headers class but typed to this
						/// class's own nested types.
						/// </summary>
						public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.HeadersBusinessObject.ComparerBusinessObject Comparer;
						
						public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.HeadersBusinessObject.KeysBusinessObject Keys;
						
						public Reports.Report.SpindlePropertiesDataBusinessObject.MechanicsDataBusinessObject.ObjectsEditorBusinessObject.HeadersBusinessObject.ValuesBusinessObject Values;
					}
				}
			}
		}
	}
}
#endregion StiReport compiler generated code
