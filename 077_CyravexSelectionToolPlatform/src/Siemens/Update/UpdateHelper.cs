using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;

namespace Cyravex.SelectionTool.Platform.Siemens.Update
{
    /// <summary>
    /// A helper class for the update mechanism.
    /// </summary>
    public static class UpdateHelper
    {
        /// <summary>
        /// Encloses the given path string in quotes, to handle pathes with spaces correctly.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>An escaped path string</returns>
        /// <exception cref="System.ArgumentNullException">filePath</exception>
        /// <exception cref="ArgumentNullException">filePath</exception>
		public static string EscapePath(string filePath)
        {
	        if (string.IsNullOrEmpty(filePath))
	        {
		        throw new ArgumentNullException(nameof(filePath));
	        }

            // Only wraps the path in quotes; quotes already inside the path are not escaped.
            return $"\"{filePath}\"";
		}

        /// <summary>
        /// Reads the json file data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        /// The instance of IDataContractAble stored in the <paramref name="filePath" />
        /// </returns>
        /// <exception cref="UpdateException">Read xml data file '{filePath}' failed. Look at inner exception: {e}</exception>
        /// <exception cref="ArgumentNullException">filePath</exception>
		internal static T ReadJsonFileData<T>(string filePath)
		{
			// The throw expression rejects null or empty paths before the lambda runs; the
			// immediately invoked Func keeps the whole method a single expression.
			return string.IsNullOrEmpty(filePath)
				? throw new ArgumentNullException(nameof(filePath))
				: ((Func<T>)(() =>
				{
					try
					{
						var serializer = new DataContractJsonSerializer(typeof(T));
						// FileMode.Open fails when the file is absent; that error is wrapped in
						// UpdateException like any other.
						using (var stream = new FileStream(filePath, FileMode.Open))
						{
							var target = (T) serializer.ReadObject(stream);
							// Redundant with the using block, which disposes the stream anyway.
							stream.Close();
							return target;
						}
					}
					catch (Exception e)
					{
						// The message embeds the full inner exception text and says "xml" although
						// this reads JSON.
						throw new UpdateException($"Read xml data file '{filePath}' failed. Look at inner exception: {e}", e);
					}
				}))();
		}

		/// <summary>
		/// Reads the XML file data.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="filePath">The file path.</param>
		/// <returns>
		/// The instance of IDataContractAble stored in the <paramref name="filePath" />
		/// </returns>
		/// <exception cref="UpdateException"></exception>
		/// <exception cref="ArgumentNullException">filePath</exception>
		internal static T ReadXmlFileData<T>(string filePath)
        {
			// Same shape as ReadJsonFileData, but uses XmlSerializer, so T needs a public
			// parameterless constructor.
			return string.IsNullOrEmpty(filePath)
				? throw new ArgumentNullException(nameof(filePath))
				: ((Func<T>) (() =>
				{
					try
					{
						var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
						using (var stream = new FileStream(filePath, FileMode.Open))
						{
							var target = (T) serializer.Deserialize(stream);
							stream.Close();
							return target;
						}
					}
					catch (Exception e)
					{
						throw new UpdateException($"Read xml data file '{filePath}' failed. Look at inner exception: {e}", e);
					}
				}))();
        }
		
		/// <summary>
		/// Writes the json file data.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="filePath">The file path.</param>
		/// <param name="source">The source.</param>
		/// <returns>
		///   <c>true</c> if successfully; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="UpdateException">Write xml data file '{filePath}' failed. Look at inner exception: {e}</exception>
		public static bool WriteJsonFileData<T>(string filePath, T source)
        {
            // The path and the source are validated before the try, so these
            // ArgumentNullExceptions are not wrapped in UpdateException.
            if (string.IsNullOrEmpty(filePath)) throw new ArgumentNullException(nameof(filePath));
			ArgumentNullException.ThrowIfNull(source);

			try
            {
                var serializer = new DataContractJsonSerializer(typeof(T));
                // FileMode.Create truncates any existing file; if serialization fails midway, a
                // partial file is left behind.
                using (var stream = new FileStream(filePath, FileMode.Create))
                {
                    serializer.WriteObject(stream, source);
                    // Never returns false: every failure throws, so the bool is always true when
                    // the method returns.
                    return true;
                }
            }
            catch (Exception e)
            {
                throw new UpdateException($"Write xml data file '{filePath}' failed. Look at inner exception: {e}", e);
            }
        }
    }
}
