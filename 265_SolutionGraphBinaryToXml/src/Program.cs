/*
 * Reads base64 text from a named shared-memory mapping, decodes and gunzips it, deserializes the
 * bytes as a solution graph and writes that graph as XML to standard output. The mapping name and
 * byte count come from the first two command-line arguments.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.IO;
using Cyravex.Runtime.Serialization;

namespace SolutionGraphBinaryToXml
{
	class Program
	{
        private static byte[] GetBytes(string fileName, int size)
        {
            using (var sharedMemory = MemoryMappedFile.OpenExisting(fileName, MemoryMappedFileRights.Read))
            {
                using (var reader = sharedMemory.CreateViewStream(0, size, MemoryMappedFileAccess.Read))
                {
                    var data = new byte[size];
                    reader.Read(data, 0, data.Length);

                    // The whole view of size bytes is taken as ASCII base64 text, decoded, then
                    // gunzipped.
                    var decompressedData = System.Convert.FromBase64String(Encoding.ASCII.GetString(data));
                    var result = Cyravex.IO.GZipHelper.Decompress(decompressedData);

                    return result;
                }
            }
        }

        static void Main(string[] args)
		{
			// Any failure, including missing arguments or an absent mapping, is swallowed, so
			// nothing is written.
			try
			{
                var binaryData = GetBytes(args[0], Convert.ToInt32(args[1]));
                var graph = SerializationHelper.Deserialize<ISolutionGraph>(binaryData);

                var xml = GraphXmlSerializer.Serialize(graph);
				// DisableFormatting writes the XML without indentation or line breaks.
				var xmlString = xml.ToString(SaveOptions.DisableFormatting);
                              
				Console.Out.Write(xmlString);
			}
			catch
			{
			}
		}
	}
}
