// Stand-in for Unity's JsonUtility, Resources and the editor's AssetDatabase. An asset file holds its
// type's name on the first line, then its fields as JsonUtility writes them.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
    }

    public static class Resources
    {
        // The object stored at Assets/Resources/<path>.asset, or null where there is none.
        public static Object Load(string path)
        {
            string file = Path.Combine("Assets", "Resources", path + ".asset");
            if (!File.Exists(file))
                return null;
            string[] asset = File.ReadAllText(file).Split('\n', 2);
            return (Object)JsonSerializer.Deserialize(asset[1], Type.GetType(asset[0], true), JsonUtility.options);
        }
    }
}

namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static void CreateAsset(UnityEngine.Object asset, string path)
        {
            File.WriteAllText(path, asset.GetType().AssemblyQualifiedName + "\n" + UnityEngine.JsonUtility.ToJson(asset));
        }

        // CreateAsset has written the file.
        public static void SaveAssets()
        {
        }
    }
}
