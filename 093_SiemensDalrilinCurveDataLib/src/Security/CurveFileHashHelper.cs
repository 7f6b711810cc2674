/*
 * Signs and verifies curve content with RSA over SHA-256. Every public method first flattens its
 * input into pipe-separated text via GetDataString and encodes it as ASCII. It then either signs
 * that text with a caller-supplied private key and returns the signature as Base64, or checks a
 * Base64 signature against the embedded public key. String keys are JSON of
 * SerializableRSAParameters, parsed with the shared options. A signature verifies only through an
 * overload that builds the same text from the same input type.
 */
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CurveDataLib.Model;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Siemens.Dalrilin.CurveDataLib.Security
{
	public static class CurveFileHashHelper
	{
		/// <summary>
		/// Public key as SerializableRSAParameters JSON with number-array bytes, which
		/// ByteArrayCompatibilityJsonConverter reads; only signatures from the matching private key
		/// verify.
		/// </summary>
		private const string m_PublicKey = "{\"Exponent\":[1,0,1],\"Modulus\":[187,41,59,178,108,160,249,35,217,190,194,68,188,46,174,161,214,162,199,9,181,158,203,197,9,127,179,239,219,180,115,104,241,189,13,251,11,151,210,125,120,179,245,138,161,85,195,34,219,71,185,122,174,133,243,111,122,33,26,222,169,173,69,42,5,34,96,136,155,134,144,1,245,55,225,14,139,231,120,231,227,69,103,156,79,38,102,158,222,144,75,221,31,136,98,233,38,3,34,114,165,76,38,164,81,129,29,192,208,142,240,48,82,143,8,249,215,174,26,89,77,61,15,12,103,77,242,129]}";

		/// <summary>
		/// Covers the points alone, with no header fields.
		/// </summary>
		public static string CreateHash(DataPoints data, string privateKey)
		{
			string x = GetDataString(data);
			return HashAndSing(x, privateKey);
		}

		public static string CreateHash(CurveFileModel c, string privateKey)
		{
			string x = GetDataString(c);
			return HashAndSing(x, privateKey);
		}

		public static string CreateHash(CurveFileModel c, RSAParameters privateKey)
		{
			string x = GetDataString(c);
			return HashAndSing(x, privateKey);
		}

		public static bool IsCurveDataValid(DataPoints data, string hash)
		{
			string x = GetDataString(data);
			return Verify(x, hash, m_PublicKey);
		}

		/// <summary>
		/// A null model or an empty hash returns false before any decoding; the DataPoints overload
		/// has no such guards.
		/// </summary>
		public static bool IsCurveDataValid(CurveFileModel c, string hash)
		{
			if (c == null)
			{
				return false;
			}

			if (string.IsNullOrEmpty(hash))
			{
				return false;
			}

			string x = GetDataString(c);

			return Verify(x, hash, m_PublicKey);
		}

		private static string HashAndSing(string dataToSign, string privateKey)
		{
			ASCIIEncoding aSCIIEncoding = new();
			// ASCII encoding turns each non-ASCII character, such as one in a file name, into '?'
			// before signing.
			byte[] bytes = aSCIIEncoding.GetBytes(dataToSign);
			SerializableRSAParameters? serializableRSAParameters = JsonSerializer.Deserialize<SerializableRSAParameters>(privateKey, JSON.DalrilinJsonOptions.Options);
			return Convert.ToBase64String(HashAndSignBytes(bytes, serializableRSAParameters));
		}

		private static string HashAndSing(string dataToSign, RSAParameters privateKey)
		{
			ASCIIEncoding aSCIIEncoding = new();
			byte[] bytes = aSCIIEncoding.GetBytes(dataToSign);
			return Convert.ToBase64String(HashAndSignBytes(bytes, privateKey));
		}

		private static bool Verify(string dataToVerify, string hash, string publicKey)
		{
			ASCIIEncoding aSCIIEncoding = new();
			byte[] bytes = aSCIIEncoding.GetBytes(dataToVerify);
			// Malformed Base64 throws FormatException to the caller; only CryptographicException
			// becomes false.
			byte[] signedData = Convert.FromBase64String(hash);
			SerializableRSAParameters? serializableRSAParameters = JsonSerializer.Deserialize<SerializableRSAParameters>(publicKey, JSON.DalrilinJsonOptions.Options);
			return VerifySignedHash(bytes, signedData, serializableRSAParameters);
		}

		private static byte[] HashAndSignBytes(byte[] dataToSign, RSAParameters key)
		{
			try
			{
				using RSACryptoServiceProvider rSACryptoServiceProvider = new(2048);
				rSACryptoServiceProvider.ImportParameters(key);
				using SHA256 hash = SHA256.Create();
				// Passing a SHA256 instance makes SignData hash with SHA-256 and sign with PKCS#1
				// v1.5 padding.
				return rSACryptoServiceProvider.SignData(dataToSign, hash);
			}
			catch (CryptographicException)
			{
				// An empty array makes HashAndSing return an empty string instead of throwing.
				return [];
			}
		}

		private static bool VerifySignedHash(byte[] dataToVerify, byte[] signedData, RSAParameters key)
		{
			try
			{
				using RSACryptoServiceProvider rSACryptoServiceProvider = new(2048);
				rSACryptoServiceProvider.ImportParameters(key);
				using SHA256 hash = SHA256.Create();
				return rSACryptoServiceProvider.VerifyData(dataToVerify, hash, signedData);
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		private static string GetDataString(DataPoints data)
		{
			StringBuilder stringBuilder = new();
			foreach (double ex in data.Ex)
			{
				// Invariant culture keeps 0.5 as "0.5" even where the current culture writes
				// "0,5", so the text matches across machines.
				stringBuilder.Append(ex.ToString(System.Globalization.CultureInfo.InvariantCulture));
				stringBuilder.Append('|');
			}

			foreach (double item in data.Ey)
			{
				stringBuilder.Append(item.ToString(System.Globalization.CultureInfo.InvariantCulture));
				stringBuilder.Append('|');
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// With FileName "a", OriginalFileName "b", null Mlfb_ values, Ex [0.5] and Ey [10], the
		/// result is "a|b||||0.5|10|"; null fields still add their separator.
		/// </summary>
		private static string GetDataString(CurveFileModel curve)
		{
			StringBuilder stringBuilder = new();
			stringBuilder.Append(curve.Header.FileName);
			stringBuilder.Append('|');
			stringBuilder.Append(curve.Header.OriginalFileName);
			stringBuilder.Append('|');
			stringBuilder.Append(curve.Header.Mlfb_CircuitBreaker);
			stringBuilder.Append('|');
			stringBuilder.Append(curve.Header.Mlfb_Contactor);
			stringBuilder.Append('|');
			stringBuilder.Append(curve.Header.Mlfb_Limiter);
			stringBuilder.Append('|');

			// Without Data or Points, only the five header fields and their separators are signed.
			if (curve.Data != null && curve.Data.Points != null)
			{
				foreach (double ex in curve.Data.Points.Ex)
				{
					stringBuilder.Append(ex.ToString(System.Globalization.CultureInfo.InvariantCulture));
					stringBuilder.Append('|');
				}

				foreach (double item in curve.Data.Points.Ey)
				{
					stringBuilder.Append(item.ToString(System.Globalization.CultureInfo.InvariantCulture));
					stringBuilder.Append('|');
				}
			}

			return stringBuilder.ToString();
		}
	}
}
