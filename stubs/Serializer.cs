// Stand-in for the author's System.Fire.Serialize.Serializer: reads and writes files as JSON with
// System.Text.Json. Types without a parameterless constructor are created uninitialized and then
// filled through their properties.
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace System.Fire.Serialize
{
    public static class Serializer
    {
        private static JsonSerializerOptions _options = new JsonSerializerOptions
        {
            WriteIndented = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if(info.Kind==JsonTypeInfoKind.Object && info.CreateObject==null)
                        {
                            info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(info.Type);
                        }
                    }
                }
            }
        };

        /// <summary>
        /// Gives null when the file is missing.
        /// </summary>
        public static T DeserializeObject<T>(string FileName)
        {
            if(!File.Exists(FileName)) return default(T);
            return JsonSerializer.Deserialize<T>(File.ReadAllText(FileName), _options);
        }

        public static T DeserializeArray<T>(string FileName)
        {
            return DeserializeObject<T>(FileName);
        }

        public static void SerializeArray<T>(string FileName, T[] Data)
        {
            File.WriteAllText(FileName, JsonSerializer.Serialize(Data, _options));
        }
    }
}
