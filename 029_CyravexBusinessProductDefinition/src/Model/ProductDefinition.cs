/*
 * Holds a product definition's persisted settings on top of InputElement and writes them to, or
 * reads them from, a serialization context in a fixed field order after the base class's own
 * fields.
 */
using System.ComponentModel;

using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model
{
	public class ProductDefinition : InputElement
	{
		private bool _clearSubItemsOnChange;

		private bool _conditionedActionsSorted;

		private ProductFamilies _productFamily;

		public ProductDefinition()
		{
		}

		public ProductDefinition(IDeserializationContext context)
			: base(context)
		{
			// Reads must follow the exact order Serialize writes: two bools, two strings, then two
			// enums; changing the order on either side misaligns every later field.
			_clearSubItemsOnChange = context.ReadBool();
			_conditionedActionsSorted = context.ReadBool();
			Editor = context.ReadString();
			Notes = context.ReadString();
			_productFamily = context.ReadEnum<ProductFamilies>();
			SelectionType = context.ReadEnum<SelectionTypes>();
		}

		public ProductDefinition(string typeName, bool initializeId)
			: base(typeName, initializeId)
		{
		}

		[Persistent]
		public bool ClearSubItemsOnChange
		{
			get { return _clearSubItemsOnChange; }
			// Setters pass the property name to the base SetPropertyValue instead of assigning the
			// field directly.
			set { SetPropertyValue("ClearSubItemsOnChange", value, ref _clearSubItemsOnChange); }
		}

		[Persistent]
		public bool ConditionedActionsSorted
		{
			get { return _conditionedActionsSorted; }
			set { SetPropertyValue("ConditionedActionsSorted", value, ref _conditionedActionsSorted); }
		}

		/// <summary>
		/// Editor and Notes are plain auto-properties and bypass SetPropertyValue, unlike the other
		/// persisted properties.
		/// </summary>
		[Persistent]
		public string Editor { get; set; }
		[Persistent]
		public string Notes { get; set; }

		[Persistent]
		public ProductFamilies ProductFamily
		{
			get { return _productFamily; }
			set { SetPropertyValue("ProductFamily", value, ref _productFamily); }
		}

		/// <summary>
		/// DefaultValue is only metadata and does not assign ComplexWizard to the property.
		/// </summary>
		[Persistent]
		[DefaultValue(SelectionTypes.ComplexWizard)]
		public SelectionTypes SelectionType { get; set; }

		public override void Serialize(ISerializationContext context)
		{
			// Base fields are written first to match the deserializing constructor, which runs
			// base(context) before its own reads.
			base.Serialize(context);
			context.Write(_clearSubItemsOnChange);
			context.Write(_conditionedActionsSorted);
			context.Write(Editor);
			context.Write(Notes);
			context.Write<ProductFamilies>(_productFamily);
			context.Write<SelectionTypes>(SelectionType);
		}
	}
}
