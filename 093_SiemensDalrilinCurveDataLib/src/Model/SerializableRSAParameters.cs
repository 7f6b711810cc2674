/*
 * Mirrors the eight RSAParameters fields as properties so keys can pass through System.Text.Json,
 * which ignores fields by default. CurveFileHashHelper parses key JSON into this type and converts
 * it back implicitly.
 */
using System.Security.Cryptography;

namespace Siemens.Dalrilin.CurveDataLib.Model
{
	public class SerializableRSAParameters
	{
		public byte[]? D { get; set; }
		public byte[]? DP { get; set; }
		public byte[]? DQ { get; set; }
		public byte[]? Exponent { get; set; }
		public byte[]? InverseQ { get; set; }
		public byte[]? Modulus { get; set; }
		public byte[]? P { get; set; }
		public byte[]? Q { get; set; }

		public SerializableRSAParameters()
		{
		}

		public SerializableRSAParameters(RSAParameters rsaParameters)
		{
			// Array references are shared with the source struct, not cloned, so changing the
			// bytes on one side changes the other.
			D = rsaParameters.D;
			DP = rsaParameters.DP;
			DQ = rsaParameters.DQ;
			Exponent = rsaParameters.Exponent;
			InverseQ = rsaParameters.InverseQ;
			Modulus = rsaParameters.Modulus;
			P = rsaParameters.P;
			Q = rsaParameters.Q;
		}

		public static implicit operator RSAParameters(SerializableRSAParameters serializableRSAParameters)
		{
			// A null argument yields a default struct with every field null.
			RSAParameters result = default;
			if (serializableRSAParameters != null)
			{
				result.D = serializableRSAParameters.D;
				result.DP = serializableRSAParameters.DP;
				result.DQ = serializableRSAParameters.DQ;
				result.Exponent = serializableRSAParameters.Exponent;
				result.InverseQ = serializableRSAParameters.InverseQ;
				result.Modulus = serializableRSAParameters.Modulus;
				result.P = serializableRSAParameters.P;
				result.Q = serializableRSAParameters.Q;
			}

			return result;
		}
	}
}
