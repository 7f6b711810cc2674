/*
 * Declares, inside the partial StiReport subclass Report, a tree of Stimulsoft business-object
 * classes describing the data a report reads: device properties, a logo, and a
 * mechanics-properties root with nested groups. A constructor that owns children creates each
 * child, gives it a list of StiDataColumn entries, and adds it to its own BusinessObjects
 * collection. It also keeps each child in a typed field, so the same instance is reachable by
 * field or by walking the collection. Each typed property reads a value by key through the
 * business object's indexer and converts it with StiReport.ChangeType. A child's columns are
 * declared by its parent's constructor, not its own, so keep the column name there identical to
 * the key in the child's getter.
 */
using System.Collections;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;

namespace Reports
{
	#region reports.cs

	#region Report
	
	public partial class Report : 
		StiReport
	{
		#region Dictionary       
		/// <summary>
		/// Business object with two values, a header logo as bytes and an identifiable text. Its
		/// constructor adds no columns or children; the getters only read by key.
		/// </summary>
		public class DevicePropertiesDataBusinessObject: StiBusinessObject
		{
			/// <summary>
			/// Passes the name three times, a fixed identifier literal, and null as the fifth
			/// argument. MechanicsPropertiesData, Gears, its Headers, Keys and ObjectsEditor pass a
			/// second identifier literal there instead.
			/// </summary>
			public DevicePropertiesDataBusinessObject(): 
				base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null)
			{
			}


			/// <summary>
			/// Reads the "HeaderLogoBytes" entry and casts the ChangeType result to byte[]. Every
			/// getter in this file passes true as ChangeType's third argument. The array is
			/// returned as ChangeType gives it.
			/// </summary>
			public virtual byte[] HeaderLogoBytes  
			{
				get
				{
										return (byte[])StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);
				}
			}

			/// <summary>
			/// The string cast is a reference conversion, so a null result passes through as null
			/// rather than throwing.
			/// </summary>
			public virtual string IdentifiableText  
			{
				get
				{
										return (string)StiReport.ChangeType(this["IdentifiableText"], typeof(string), true);
				}
			}
		}

		/// <summary>
		/// Business object holding a single byte[] Logo value. Like DevicePropertiesData, it
		/// declares no columns or children in its constructor.
		/// </summary>
		public class LogoDataBusinessObject: StiBusinessObject
		{
			public LogoDataBusinessObject(): 
				base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null)
			{
			}


			/// <summary>
			/// Reads the "Logo" entry by key and returns it as a byte array.
			/// </summary>
			public virtual byte[] Logo  
			{
				get
				{
										return (byte[])StiReport.ChangeType(this["Logo"], typeof(byte[]), true);
				}
			}
		}

		public partial class MechanicsPropertiesDataBusinessObject: StiBusinessObject
		{
			/// <summary>
			/// Typed handles to the six child objects. Each is assigned once in the constructor,
			/// and that same instance is added to BusinessObjects. Reassigning a field later would
			/// not replace the entry already held in the collection.
			/// </summary>
			public MechanicsDataBusinessObject MechanicsData;
			public MechanicsStateBusinessObject MechanicsState;
			public DeviceStatusMessagesBusinessObject DeviceStatusMessages;
			public GeneralLabelsBusinessObject GeneralLabels;
			public SpecialProductPropertiesBusinessObject SpecialProductProperties;
			public OverallStateBusinessObject OverallState;

			/// <summary>
			/// Builds the six children in a fixed order: MechanicsData, MechanicsState,
			/// DeviceStatusMessages, GeneralLabels, SpecialProductProperties, OverallState. Each
			/// Add follows its column setup, so the collection order matches this sequence.
			/// </summary>
			public MechanicsPropertiesDataBusinessObject() : 
				base("MechanicsPropertiesData", "MechanicsPropertiesData", "MechanicsPropertiesData", "70c7e401654b4d90a50fa823611b3673", "17449aaad24d494880e3502d3a62644c")
			{
				this.MechanicsData = new MechanicsDataBusinessObject();
				// MechanicsData gets one byte[] column, MechanicsImage, matching its getter. Its
				// own constructor adds four more children but no columns of its own.
				this.MechanicsData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicsImage", "MechanicsImage", "MechanicsImage", typeof(byte[]), null)});
				this.BusinessObjects.Add(this.MechanicsData);

				this.MechanicsState = new MechanicsStateBusinessObject();
				// MechanicsState receives an image column StateIcon and a text column HeaderText.
				// OverallState below is given the identical pair, though the two are separate
				// types and instances.
				this.MechanicsState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
							new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[]), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)                    
						});
				this.BusinessObjects.Add(this.MechanicsState);

				this.DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
				// DeviceStatusMessages gets a single string column, DetailsLabel.
				this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string), null)});
				this.BusinessObjects.Add(this.DeviceStatusMessages);

				this.GeneralLabels = new GeneralLabelsBusinessObject();
				// GeneralLabels receives eight columns, all typed string. None is typed as an
				// image or number, so every label value is declared as text.
				this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
							new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string), null)
						});
				this.BusinessObjects.Add(this.GeneralLabels);

				this.SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
				// SpecialProductProperties gets only HeaderText.
				this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
				this.BusinessObjects.Add(this.SpecialProductProperties);

				this.OverallState = new OverallStateBusinessObject();
				// Same two columns as MechanicsState, in the same order.
				this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
							new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[]), null),
							new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)                    
						});
				this.BusinessObjects.Add(this.OverallState);
			}


			/// <summary>
			/// Reads "IsFilled" by key. The (bool) cast unboxes the ChangeType result, so it
			/// succeeds only when that result is a boxed bool; a null result throws
			/// NullReferenceException.
			/// </summary>
			public virtual bool IsFilled  
			{
				get
				{
										return (bool)StiReport.ChangeType(this["IsFilled"], typeof(bool), true);
				}
			}

			public partial class MechanicsDataBusinessObject: StiBusinessObject
			{
				/// <summary>
				/// Typed handles to the four children created below. Each is also held in
				/// BusinessObjects as the same instance.
				/// </summary>
				public ParameterListBusinessObject ParameterList;
				public GearsBusinessObject Gears;
				public ObjectsEditorBusinessObject ObjectsEditor;
				public TransmissionBusinessObject Transmission;

				/// <summary>
				/// Each of the four children gets exactly one string column, HeaderText, and is
				/// added in the order ParameterList, Gears, ObjectsEditor, Transmission.
				/// ParameterList, Gears and ObjectsEditor read that column through their own
				/// HeaderText getters.
				/// </summary>
				public MechanicsDataBusinessObject() : 
					base("", "MechanicsData", "MechanicsData", "c6e412d61eb34f35b38861078eb9ee90", null)
				{
					this.ParameterList = new ParameterListBusinessObject();
					this.ParameterList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
					this.BusinessObjects.Add(this.ParameterList);

					this.Gears = new GearsBusinessObject();
					this.Gears.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
					this.BusinessObjects.Add(this.Gears);

					this.ObjectsEditor = new ObjectsEditorBusinessObject();
					this.ObjectsEditor.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
					this.BusinessObjects.Add(this.ObjectsEditor);

					// Transmission follows the same single-column pattern as the three children
					// before it.
					this.Transmission = new TransmissionBusinessObject();
					this.Transmission.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
					this.BusinessObjects.Add(this.Transmission);
				}


				/// <summary>
				/// Reads the "MechanicsImage" entry, the byte[] column declared for this object by
				/// MechanicsPropertiesData's constructor.
				/// </summary>
				public virtual byte[] MechanicsImage  
				{
					get
					{
												return (byte[])StiReport.ChangeType(this["MechanicsImage"], typeof(byte[]), true);
					}
				}

				/// <summary>
				/// One level of a pattern used down the tree: this object's HeaderText column comes
				/// from MechanicsData's constructor, while this constructor declares the columns of
				/// its own child DataRows.
				/// </summary>
				public class ParameterListBusinessObject: StiBusinessObject
				{
					public DataRowsBusinessObject DataRows;

					public ParameterListBusinessObject() : 
						base("", "ParameterList", "ParameterList", "bb5e028c277247708677cd8fc181ec7d", null)
					{
						this.DataRows = new DataRowsBusinessObject();
						// Four string columns. Gears.Rows repeats the same four names and adds
						// ValueSecond in front of them.
						this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
									new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
									new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)
								});
						this.BusinessObjects.Add(this.DataRows);
					}


					public virtual string HeaderText  
					{
						get
						{
														return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
						}
					}

					/// <summary>
					/// Leaf object with no children. Its four string getters read the keys declared
					/// for it by ParameterList's constructor.
					/// </summary>
					public class DataRowsBusinessObject: StiBusinessObject
					{
						public DataRowsBusinessObject() : 
							base("", "DataRows", "DataRows", "15e5fc8c9b7e47e08fa56faa9033ac76", null)
						{
						}


						public virtual string ParameterGroup  
						{
							get
							{
																return (string)StiReport.ChangeType(this["ParameterGroup"], typeof(string), true);
							}
						}

						public virtual string Symbol  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Symbol"], typeof(string), true);
							}
						}

						public virtual string Name  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
							}
						}

						public virtual string Value  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Value"], typeof(string), true);
							}
						}
					}
				}

				/// <summary>
				/// Holds two children, Headers and Rows, both built and added in the constructor,
				/// Headers first.
				/// </summary>
				public class GearsBusinessObject: StiBusinessObject
				{
					public HeadersBusinessObject Headers;
					public RowsBusinessObject Rows;

					public GearsBusinessObject() : 
						base("", "Gears", "Gears", "5ed42f361ace437c82b7c75677034b4e", "3f8e2bc05b24446fab1af2bc2a9886a7")
					{
									
										this.Headers = new HeadersBusinessObject();
										// The first four columns are strings. They are followed by
										// Key, Value, Count and Item; Count is the only int column
										// here. With the Comparer, Keys and Values children added
										// in Headers' constructor, the last four names mirror the
										// public member names of a .NET Dictionary<TKey,TValue>.
										this.Headers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
												new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("NearLoad", "NearLoad", "NearLoad", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("NearMotor", "NearMotor", "NearMotor", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)
											});
										this.BusinessObjects.Add(this.Headers);
					
										this.Rows = new RowsBusinessObject();
										// Five string columns. The last four match
										// ParameterList.DataRows; ValueSecond is the extra first
										// column.
										this.Rows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
												new Stimulsoft.Report.Dictionary.StiDataColumn("ValueSecond", "ValueSecond", "ValueSecond", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("ParameterGroup", "ParameterGroup", "ParameterGroup", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string), null),
												new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)
											});
										this.BusinessObjects.Add(this.Rows);
								}


					public virtual string HeaderText  
					{
						get
						{
														return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
						}
					}

					/// <summary>
					/// Headers' constructor adds three children: Comparer with no columns, then
					/// Keys and Values, each with a string Data and an int Count column.
					/// </summary>
					public class HeadersBusinessObject: StiBusinessObject
					{
						public ComparerBusinessObject Comparer;
						public KeysBusinessObject Keys;
						public ValuesBusinessObject Values;

						public HeadersBusinessObject() : 
							base("", "Headers", "Headers", "d8e1618faa79412ea1382f364747a126", "1e4998c7597e45169d60ff98e629b6e1")
						{
							// Comparer is added without columns, so it appears as a node in the
							// collection but exposes no readable values.
							this.Comparer = new ComparerBusinessObject();
							this.BusinessObjects.Add(this.Comparer);
							this.Keys = new KeysBusinessObject();
							// Keys and Values get the same two columns. Here they are declared
							// Data then Count, whereas ObjectsEditor's Headers declares Count then
							// Data.
							this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
										new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
										new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)
									});
							this.BusinessObjects.Add(this.Keys);
							this.Values = new ValuesBusinessObject();
							this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
										new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null),
										new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)
									});
							this.BusinessObjects.Add(this.Values);
						}


						public virtual string Symbol  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Symbol"], typeof(string), true);
							}
						}

						public virtual string Description  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Description"], typeof(string), true);
							}
						}

						public virtual string NearLoad  
						{
							get
							{
																return (string)StiReport.ChangeType(this["NearLoad"], typeof(string), true);
							}
						}

						public virtual string NearMotor  
						{
							get
							{
																return (string)StiReport.ChangeType(this["NearMotor"], typeof(string), true);
							}
						}

						public virtual string Key  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Key"], typeof(string), true);
							}
						}

						public virtual string Value  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Value"], typeof(string), true);
							}
						}

						/// <summary>
						/// The int cast unboxes the ChangeType result. As with IsFilled, a null
						/// result throws rather than yielding 0.
						/// </summary>
						public virtual int Count  
						{
							get
							{
																return (int)StiReport.ChangeType(this["Count"], typeof(int), true);
							}
						}

						/// <summary>
						/// Reads the "Item" entry as a string.
						/// </summary>
						public virtual string Item  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Item"], typeof(string), true);
							}
						}

						/// <summary>
						/// Empty node: no columns, children or getters.
						/// </summary>
						public class ComparerBusinessObject: StiBusinessObject
						{
							public ComparerBusinessObject() : 
								base("", "Comparer", "Comparer", "e8a4aa922d604fffb3643fb3cd82afa8", null)
							{
							}
						}

						/// <summary>
						/// Unlike Values, passes a second identifier literal as its fifth base
						/// argument. Both expose the same Data and Count getters.
						/// </summary>
						public class KeysBusinessObject: StiBusinessObject
						{
							public KeysBusinessObject() : 
								base("", "Keys", "Keys", "afec30071c9b4ae9a016ad4cbb60ba68", "8aa9085479c04328ae243b1d43f8bab2")
							{
							}


							public virtual string Data  
							{
								get
								{
																		return (string)StiReport.ChangeType(this["Data"], typeof(string), true);
								}
							}

							public virtual int Count  
							{
								get
								{
																		// Int unboxing, so this getter needs a boxed int
																		// back from ChangeType.
																		return (int)StiReport.ChangeType(this["Count"], typeof(int), true);
								}
							}
						}

						/// <summary>
						/// Same shape as Keys: a string Data getter and an int Count getter over
						/// the columns declared in Headers' constructor.
						/// </summary>
						public class ValuesBusinessObject: StiBusinessObject
						{
							public ValuesBusinessObject() : 
								base("", "Values", "Values", "8c5160cf67584876884989d0c9a7444f", null)
							{
							}


							public virtual string Data  
							{
								get
								{
																		return (string)StiReport.ChangeType(this["Data"], typeof(string), true);
								}
							}

							public virtual int Count  
							{
								get
								{
																		// Int unboxing, as in the other Count getters.
																		return (int)StiReport.ChangeType(this["Count"], typeof(int), true);
								}
							}
						}
					}

					/// <summary>
					/// Leaf with five string getters, keyed to the columns declared for it in
					/// Gears' constructor.
					/// </summary>
					public class RowsBusinessObject: StiBusinessObject
					{
						public RowsBusinessObject() : 
							base("", "Rows", "Rows", "afed7835565b4226953c2e84889bd553", null)
						{
						}


						/// <summary>
						/// ValueSecond is the one column Rows has beyond the four shared with
						/// ParameterList.DataRows.
						/// </summary>
						public virtual string ValueSecond  
						{
							get
							{
																return (string)StiReport.ChangeType(this["ValueSecond"], typeof(string), true);
							}
						}

						public virtual string ParameterGroup  
						{
							get
							{
																return (string)StiReport.ChangeType(this["ParameterGroup"], typeof(string), true);
							}
						}

						public virtual string Symbol  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Symbol"], typeof(string), true);
							}
						}

						public virtual string Name  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Name"], typeof(string), true);
							}
						}

						public virtual string Value  
						{
							get
							{
																return (string)StiReport.ChangeType(this["Value"], typeof(string), true);
							}
						}
					}
				}

				public partial class ObjectsEditorBusinessObject: StiBusinessObject
				{
					public HeadersBusinessObject Headers;
					public RowsBusinessObject Rows;

					/// <summary>
					/// Builds Headers with 27 columns and Rows with 12. Every column is a string
					/// except Headers' Count, which is int.
					/// </summary>
					public ObjectsEditorBusinessObject() : 
						base("", "ObjectsEditor", "ObjectsEditor", "7b22dfe556444631bfec3b8e91187082", "34049f949f1e43b7a45421a91ae093e7")
					{
						this.Headers = new HeadersBusinessObject();
						// Twelve value columns come first, starting with ObjectName. Next come
						// eleven *_Symbol companions, one for each value column except ObjectName.
						// Item, Count, Key and Value close the list. Here the radii are spelled
						// Outerradius and Innerradius.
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
									new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string), null)
								});
						this.BusinessObjects.Add(this.Headers);
					
						this.Rows = new RowsBusinessObject();
						// Twelve string columns. They spell InnerRadius and OuterRadius with a
						// capital R, and add InertiaJ and MassOfMissing. Headers has MHole and
						// MomentOfInertia, which Rows lacks. Bindings must use each object's own
						// spelling.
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
									new Stimulsoft.Report.Dictionary.StiDataColumn("Width", "Width", "Width", typeof(string), null)
								});
						this.BusinessObjects.Add(this.Rows);
					}


					/// <summary>
					/// Reads the HeaderText column declared for ObjectsEditor by MechanicsData's
					/// constructor.
					/// </summary>
					public virtual string HeaderText  
					{
						get
						{
														return (string)StiReport.ChangeType(this["HeaderText"], typeof(string), true);
						}
					}

					public partial class HeadersBusinessObject: StiBusinessObject
					{
						public ComparerBusinessObject Comparer;
						public KeysBusinessObject Keys;
						public ValuesBusinessObject Values;

						/// <summary>
						/// Mirrors Gears' Headers: a column-less Comparer, then Keys and Values
						/// with two columns each, added in that order. It passes null as the fifth
						/// base argument where Gears' Headers passes an identifier.
						/// </summary>
						public HeadersBusinessObject() : 
							base("", "Headers", "Headers", "7b9b693a85f84dddb9b80efde2c64ead", null)
						{
							this.Comparer = new ComparerBusinessObject();
							this.BusinessObjects.Add(this.Comparer);
							this.Keys = new KeysBusinessObject();
							// Count is declared before Data here, the reverse of the order in
							// Gears' Headers.
							this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
										new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
										new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null)
									});
							this.BusinessObjects.Add(this.Keys);
							this.Values = new ValuesBusinessObject();
							this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { 
										new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
										new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string), null)
									});
							this.BusinessObjects.Add(this.Values);
						}
					}
				}
			}
		}
		#endregion
    }
	#endregion

	#endregion

}
