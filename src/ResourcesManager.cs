/*
 * Loads UI assets synchronously from Resources. Each asset is passed to an optional callback and
 * also returned.
 */
using System;
using UnityEngine;

public class ResourcesManager
{
    public static readonly ResourcesManager sharedInstance = new ResourcesManager();

    public T SyncLoadUIAsset<T>(string path, Action<T> onLoaded) where T : UnityEngine.Object
    {
        T asset = Resources.Load<T>(path);
        if (onLoaded != null)
        {
            onLoaded(asset);
        }
        return asset;
    }
}
