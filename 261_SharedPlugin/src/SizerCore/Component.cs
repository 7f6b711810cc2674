/*
 * Builds a string from an embedded resource and four static byte arrays. It reads two
 * length-prefixed strings from the resource, converts each to a uint array, and lays their raw
 * bytes end to end with the Iron, Copper, Magnet and Brush arrays. The combined buffer then goes
 * to Recipe.GetComponent. Changing the segment order or any segment's length changes that buffer.
 */
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Project.Infrastructure.Interfaces;
using Shared.Axis.Infrastructure.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using System.IO;
using System.Reflection;
using System;

namespace Shared.Plugin.SizerCore
{
    internal class Component
    {
        internal static string GetComponent()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resourceName = "Shared.Plugin.SizerCore.file.dat";
            string contentString;
            string saltString;
            // GetManifestResourceStream returns null for an unknown name, which is turned into an
            // explicit error below.
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    throw new InvalidOperationException($"Resource '{resourceName}' not found in assembly '{assembly.FullName}'.");
                }
                using (var reader = new BinaryReader(stream))
                {
                    // BinaryReader.ReadString reads a length-prefixed string, so the content
                    // string must come before the salt string in the resource.
                    contentString = reader.ReadString();
                    saltString = reader.ReadString();
                }
            }
            uint[] content = Shared.Common.DomainServices.Commons.Helpers.Converter.Convert(contentString);
            uint[] salt = Shared.Common.DomainServices.Commons.Helpers.Converter.Convert(saltString);
            // Each uint takes four bytes, so three values give a 12-byte array, and BlockCopy
            // copies them in the machine's byte order.
            byte[] contentArr = new byte[content.Length * 4];
            System.Buffer.BlockCopy(content, 0, contentArr, 0, contentArr.Length);
            byte[] saltArr = new byte[salt.Length * 4];
            System.Buffer.BlockCopy(salt, 0, saltArr, 0, saltArr.Length);
            byte[] component_Iron_ = Iron.Component_Iron;
            byte[] component_Copper_ = Copper.Component_Copper;
            byte[] component_Magnet_ = Magnet.Component_Magnet;
            byte[] component_Brush_ = Brush.Component_Brush;
            byte[] array = new byte[contentArr.Length + saltArr.Length + component_Iron_.Length + component_Copper_.Length + component_Magnet_.Length + component_Brush_.Length];
            System.Buffer.BlockCopy(contentArr, 0, array, 0, contentArr.Length);
            System.Buffer.BlockCopy(saltArr, 0, array, contentArr.Length, saltArr.Length);
            // Each offset is the running sum of the earlier segment lengths; with 8 content bytes
            // and 4 salt bytes, Iron starts at offset 12.
            System.Buffer.BlockCopy(component_Iron_, 0, array, contentArr.Length + saltArr.Length, component_Iron_.Length);
            System.Buffer.BlockCopy(component_Copper_, 0, array, contentArr.Length + saltArr.Length + component_Iron_.Length, component_Copper_.Length);
            System.Buffer.BlockCopy(component_Magnet_, 0, array, contentArr.Length + saltArr.Length + component_Iron_.Length + component_Copper_.Length, component_Magnet_.Length);
            System.Buffer.BlockCopy(component_Brush_, 0, array, contentArr.Length + saltArr.Length + component_Iron_.Length + component_Copper_.Length + component_Magnet_.Length, component_Brush_.Length);
            return Recipe.GetComponent(array);
        }
    }
}
