// Stand-in for the rest of the Utage engine that the game's scripts call: graphic objects, asset
// files read from disk, the toolkit's hierarchy helpers, and the template views and managers as
// plain components (no sound device, nothing drawn).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Utage
{
    public class GraphicInfo
    {
        public AssetFile File;
        public Vector2 Scale;
    }

    public class GraphicInfoList
    {
        public GraphicInfo Main;
    }

    public static class AdvGraphicObjectFactory
    {
        public delegate void CreateCustom(string fileType, ref Type type);
        public static CreateCustom CallbackCreateCustom;
    }

    public class AdvGraphicLayerSettingData
    {
        public int Order;
    }

    public class AdvGraphicLayer
    {
        public AdvGraphicLayerSettingData SettingData = new AdvGraphicLayerSettingData();
    }

    public abstract class AdvGraphicObject : MonoBehaviour
    {
        public virtual GameObject CurrentObject { get { return null; } }
        public GraphicInfoList Graphic { get; internal set; }
        public AdvEngine Engine { get; internal set; }
        public float PixelsToUnits { get { return 100; } }
        public AdvGraphicLayer Layer = new AdvGraphicLayer();
        internal abstract void OnInit();
        internal abstract void OnDraw(GraphicInfoList graphic, float fadeTime);
        internal abstract void OnFadeOut(float fadeTime);
    }

    public enum AssetFileType { Bytes }

    public class AssetFile
    {
        public string FileName { get; private set; }
        internal AssetFile(string path) { FileName = path; }

        string FullPath { get { return Path.Combine(AssetFileManager.root ?? ".", FileName); } }
        public byte[] Bytes { get { return File.ReadAllBytes(FullPath); } }

        /// <summary>A texture with the PNG's width and height (big-endian in its IHDR chunk).</summary>
        public Texture2D Texture
        {
            get
            {
                byte[] b = Bytes;
                return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) { name = FileName };
            }
        }

        // Utage counts references to free unused files; nothing is freed here.
        public void AddReferenceComponet(GameObject go) { }
    }

    /// <summary>One AssetFile a path; queued files load one a frame.</summary>
    public static class AssetFileManager
    {
        internal static string root;
        static readonly Dictionary<string, AssetFile> files = new Dictionary<string, AssetFile>();
        static readonly Queue<AssetFile> loading = new Queue<AssetFile>();

        public static AssetFile GetFileCreateIfMissing(string path)
        {
            AssetFile file;
            if (!files.TryGetValue(path, out file)) files[path] = file = new AssetFile(path);
            return file;
        }

        // Files are read as bytes or as a PNG by whoever asks, so the type needs no registry here.
        public static void AddAssetFileTypeExtensions(AssetFileType type, string[] extensions) { }

        internal static void Load(string path)
        {
            AssetFile file = GetFileCreateIfMissing(path);
            if (!loading.Contains(file)) loading.Enqueue(file);
        }

        internal static void Step()
        {
            if (loading.Count == 0) return;
            if (loading.Dequeue().Bytes == null) Debug.LogError("Could not load a file");
        }

        public static bool IsDownloadEnd() { return loading.Count == 0; }
        public static int CountDownloading() { return loading.Count; }
    }

    public static class UtageToolKit
    {
        public static GameObject AddChild(Transform parent, GameObject go)
        {
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return go;
        }

        public static T AddChildGameObjectComponent<T>(Transform parent, string name) where T : Component
        {
            return AddChild(parent, new GameObject(name)).AddComponent<T>();
        }

        public static GameObject AddChildPrefab(Transform parent, GameObject prefab)
        {
            GameObject go = UnityEngine.Object.Instantiate(prefab);
            go.transform.parent = parent;
            go.transform.localScale = Vector3.one;
            return go;
        }

        public static void DestroyChildren(Transform parent)
        {
            foreach (Transform child in parent) UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    /// <summary>A screen of the template UI: opening and closing activate and deactivate its object.</summary>
    public class UguiView : MonoBehaviour
    {
        public virtual void Open() { gameObject.SetActive(true); }
        public virtual void Open(UguiView prev) { Open(); }
        public virtual void Close() { gameObject.SetActive(false); }
    }

    public class UtageUguiConfig : UguiView { }
    public class UtageUguiGallery : UguiView { }
    public class UtageUguiSaveLoad : UguiView
    {
        public void OpenLoad(UguiView prev) { Open(prev); }
    }

    public class UguiNovelText : Text { }

    public class UguiFadeTextureStream : MonoBehaviour
    {
        public bool IsPlaying { get; private set; }
        public void Play() { IsPlaying = false; }
    }

    /// <summary>Keeps the five volumes; there is no sound device.</summary>
    public class SoundManager : MonoBehaviour
    {
        public float SeVolume { get; set; }
        public float VoiceVolume { get; set; }
        public float AmbienceVolume { get; set; }
        public float BgmVolume { get; set; }
        public float DefaultVolume { get; set; }
    }

    public class AdvEngineStarter : MonoBehaviour
    {
        public enum LoadType { Local, Server }
        public LoadType ScenarioDataLoadType;
    }
}
