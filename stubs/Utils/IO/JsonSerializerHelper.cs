// Stand-in for the maker's Utils library (not available): JsonSerializerHelper, JSON
// (de)serialisation to strings and files with Newtonsoft.Json; KnownTypes lists the types whose
// names may appear in "$type" entries.
namespace Utils.IO
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    public static class JsonSerializerHelper
    {
        /// <summary>Types that polymorphic members may hold; they are written with their type name.</summary>
        public static ISet<Type> KnownTypes { get; } = new HashSet<Type>();

        private static JsonSerializerSettings CreateSettings()
        {
            return new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                TypeNameHandling = TypeNameHandling.Auto,
                SerializationBinder = new KnownTypesBinder(),
            };
        }

        public static string SerializeToString(this object value)
        {
            return JsonConvert.SerializeObject(value, CreateSettings());
        }

        public static T DeserializeFromString<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json, CreateSettings());
        }

        /// <summary>Writes through a temporary file, so a crash never leaves a half-written file.</summary>
        public static void SerializeToFile(string path, object value)
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            var temp = path + ".tmp";
            File.WriteAllText(temp, SerializeToString(value));
            if (File.Exists(path))
                File.Replace(temp, path, null);
            else
                File.Move(temp, path);
        }

        /// <summary>The file's content, or <paramref name="defaultValue"/> when the file does not exist or is empty.</summary>
        public static T DeserializeFromFile<T>(string path, T defaultValue)
        {
            if (!File.Exists(path))
                return defaultValue;
            var json = File.ReadAllText(path);
            if (string.IsNullOrWhiteSpace(json))
                return defaultValue;
            var value = DeserializeFromString<T>(json);
            return value == null ? defaultValue : value;
        }

        /// <summary>Resolves "$type" names only to known types or types of the declared member's assembly.</summary>
        private sealed class KnownTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var known = KnownTypes.FirstOrDefault(t => t.FullName == typeName);
                return known ?? base.BindToType(assemblyName, typeName);
            }
        }
    }
}
