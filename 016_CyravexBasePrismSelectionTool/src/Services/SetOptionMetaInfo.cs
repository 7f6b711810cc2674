/*
 * Holds the data for setting a product option: a count, a new value, the option or option value,
 * and the graph. ProcessorInputElement prefers OptionValue and falls back to Option.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
	public class SetOptionMetaInfo
	{
		public int Count { get; set; }

		public object NewValue { get; set; }

		public Option Option { get; set; }

		public OptionValue OptionValue { get; set; }

		public InputElement ProcessorInputElement => OptionValue ?? (InputElement)Option;

		public IProductDefinitionGraph ProductDefinitionGraph { get; set; }
	}
}
