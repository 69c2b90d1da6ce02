// Stand-in for Unity's asset bundles: a bundle holds no real assets, so LoadAsset gives what Resources.Load gives for that name.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal AssetBundle() { }

        public T LoadAsset<T>(string name) where T : Object { return Resources.Load<T>(name); }
    }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
    }
}
