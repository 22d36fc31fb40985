/*
 * Converts objects to and from text with NetDataContractSerializer, which writes CLR type names
 * into its output so DeserializeFromString can rebuild the same types. GetKnownTypes lists the
 * extension model, identifier, storage and file-system types and their HashSet forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Launcher.Extensions.Models;
using SharedResources;

namespace Launcher.Extensions
{
    public static class SerializationHelper
    {
        public static IEnumerable<Type> GetKnownTypes()
        {
            yield return typeof(ObservableObject);
            yield return typeof(ExtensionInfo);
            yield return typeof(AddonInfo);
            yield return typeof(ModInfo);
            yield return typeof(DirectoryInfo);
            yield return typeof(FileInfo);
            yield return typeof(SteamStorageInfo);
            yield return typeof(LocalAddonIdentifier);
            yield return typeof(SteamAddonIdentifier);
            yield return typeof(HashSet<ExtensionInfo>);
            yield return typeof(HashSet<AddonInfo>);
            yield return typeof(HashSet<ModInfo>);
        }

        public static string SerializeToString<T>(T obj)
        {
            using(var mem = new MemoryStream())
            {
                var serializer = new NetDataContractSerializer();
                serializer.WriteObject(mem, obj);
                // Rewinds to the start so the reader sees the written bytes rather than the empty
                // end of the stream.
                mem.Seek(0, SeekOrigin.Begin);
                using (var reader = new StreamReader(mem))
                    return reader.ReadToEnd();
            }
        }

        public static T DeserializeFromString<T>(string s)
        {
            var serializer = new NetDataContractSerializer();
            // Encodes the text as UTF-8, the encoding StreamReader assumes by default when
            // SerializeToString reads the output back.
            using (var mem = new MemoryStream(Encoding.UTF8.GetBytes(s)))
                return (T) serializer.ReadObject(mem);
        }
    }
}
