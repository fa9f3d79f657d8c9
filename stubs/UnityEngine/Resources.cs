// Engine stand-in: assets from the Resources folder beside the program; text files only.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string _path, Type _type)
        {
            string _file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".txt");
            if (!typeof(TextAsset).IsAssignableFrom(_type) || !File.Exists(_file))
            {
                return null;
            }
            TextAsset _asset = new TextAsset();
            _asset.name = Path.GetFileName(_path);
            _asset.text = File.ReadAllText(_file);
            return _asset;
        }
    }
}
