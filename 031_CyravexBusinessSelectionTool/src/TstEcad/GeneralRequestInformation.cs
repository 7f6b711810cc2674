/*
 * Data contract serialized with outputType and outputName members; OutputName starts empty, not
 * null.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.TstEcad
{
	[DebuggerDisplay( "OutputType={OutputType}" )]
	[DataContract]
	public class GeneralRequestInformation
	{
		[DataMember( Name = "outputType" )]
		public OutputType OutputType { get; set; }
		[DataMember( Name = "outputName" )]
		public string OutputName { get; set; } = string.Empty;
	}
}
