/*
 * Encode turns UTF-8 text into DPAPI-protected bytes for the current user and returns them as
 * Base64. Decode undoes the same steps in reverse order. Both pass the same constant as extra
 * entropy, so a value decodes only under the user account that encoded it and with the same
 * constant.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;

/// <summary>Helper class for credential encoding/encryption.</summary>
internal static class CredentialHelper
{
	/// <summary>
	/// Changing this value makes every previously encoded string fail to decode.
	/// </summary>
	private const string CredentialsKeys = "CREDENTIALS_ENTROPY_PLACEHOLDER";

	/// <summary>Decodes the specified text.</summary>
	internal static string Decode(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			throw new ArgumentNullException("text");
		}
		// Malformed Base64 throws a FormatException here, and data protected under other entropy
		// or by another user fails in Unprotect.
		byte[] encryptedBytes = Convert.FromBase64String(text);
		byte[] entropy = Encoding.UTF8.GetBytes(CredentialsKeys);
		byte[] bytes = ProtectedData.Unprotect(encryptedBytes, entropy, DataProtectionScope.CurrentUser);
		return Encoding.UTF8.GetString(bytes);
	}

	/// <summary>
	///   <para>Encodes the specified text.</para>
	/// </summary>
	internal static string Encode(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			throw new ArgumentNullException("text");
		}
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		byte[] entropy = Encoding.UTF8.GetBytes(CredentialsKeys);
		return Convert.ToBase64String(ProtectedData.Protect(bytes, entropy, DataProtectionScope.CurrentUser));
	}
}
