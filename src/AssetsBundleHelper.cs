/*
 * Downloads an AssetBundle from the given path or URL, loads every asset of type T from it, and
 * passes them to the callback before unloading the bundle.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Cysharp.Threading.Tasks;

public class AssetsBundleHelper
{
    public static async UniTask LoadAssetBundle<T>(string assetsBundlePath, Action<T[]> onGetAssets) where T : UnityEngine.Object
    {
        using (UnityWebRequest www = UnityWebRequestAssetBundle.GetAssetBundle(assetsBundlePath))
        {
            await www.SendWebRequest();
            // On failure the error is logged and the callback is never invoked.
            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError(www.error);
                return;
            }
            var ab = DownloadHandlerAssetBundle.GetContent(www);
            T[] assets = ab.LoadAllAssets<T>();
            onGetAssets?.Invoke(assets);
            // Unload(false) releases the bundle but leaves the loaded assets alive, so the assets
            // given to the callback stay usable.
            ab.Unload(false);
        }
    }
}
