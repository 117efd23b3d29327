// Stand-in for the LWF animation player (a renderer): Load reads the data through the given data
// loader and the texture through the given texture loader, takes the stage size from that texture
// and runs the load callbacks. The scale, offset and sorting order are kept; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LWF
{
    public class Property
    {
        public float scaleX = 1, scaleY = 1, moveX, moveY;
        public void Scale(float x, float y) { scaleX = x; scaleY = y; }
        public void Move(float x, float y) { moveX = x; moveY = y; }
    }

    public class LWF
    {
        public float width, height;
        public byte[] data;
        public Property property = new Property();
    }
}

public class LWFObject : MonoBehaviour
{
    public LWF.LWF lwf;
    public int sortingOrder;
    readonly List<Action<LWFObject>> loadCallbacks = new List<Action<LWFObject>>();

    public bool Load(string path, string texturePrefix, string fontPrefix, float zOffset, float zRate,
        int renderQueueOffset, Camera camera, object cameraName, bool autoUpdate, bool useAdditionalColor,
        object lwfDataCallback, object lwfLoadCallback, object lwfDestroyCallback,
        Func<string, byte[]> lwfDataLoader, Func<string, Texture2D> textureLoader, object texture2DLoader,
        string shaderName)
    {
        Texture2D texture = textureLoader(System.IO.Path.ChangeExtension(path, null));
        lwf = new LWF.LWF { data = lwfDataLoader(path), width = texture.width, height = texture.height };
        foreach (Action<LWFObject> callback in loadCallbacks) callback(this);
        return true;
    }

    /// <summary>Runs at once when the data is already loaded.</summary>
    public void AddLoadCallback(Action<LWFObject> callback)
    {
        loadCallbacks.Add(callback);
        if (lwf != null) callback(this);
    }
}
