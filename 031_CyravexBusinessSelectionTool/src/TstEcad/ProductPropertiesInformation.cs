/*
 * Data contracts for product properties: ProductProperties gathers groups and technical data
 * entries, and every property maps to a lowercase serialized member name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.TstEcad
{
	[DebuggerDisplay( "Id={Id}, Key={Key}, Value={Value}" )]
	[DataContract]
	public class TechnicalData
	{
		[DataMember( Name = "id" )]
		public string Id { get; set; }

		[DataMember( Name = "key" )]
		public string Key { get; set; }

		[DataMember( Name = "unit" )]
		public string Unit { get; set; }

		/// <summary>
		/// Values stay strings, with the unit held separately in Unit.
		/// </summary>
		[DataMember( Name = "value" )]
		public string Value { get; set; }
	}

	[DebuggerDisplay( "Name={Name}, Member={Member}" )]
	[DataContract]
	public class Group
	{
		[DataMember( Name = "member" )]
		public string Member { get; set; }

		[DataMember( Name = "name" )]
		public string Name { get; set; }
	}

	[DataContract]
	public class ProductProperties
	{
		/// <summary>
		/// Both sequences start empty rather than null when not assigned.
		/// </summary>
		[DataMember( Name = "groups" )]
		public IEnumerable<Group> Groups { get; set; } = Enumerable.Empty<Group>();

		[DataMember( Name = "technicalData" )]
		public IEnumerable<TechnicalData> TechnicalData { get; set; } = Enumerable.Empty<TechnicalData>();
	}
}
