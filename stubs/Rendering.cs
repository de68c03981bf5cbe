// Stand-in for the Unity engine's animation and rendering. Nothing is drawn: Animation and Animator
// record what was played, stopped and set; renderers hold their values; a camera renders a blank
// image, and EncodeToPNG writes a real PNG of it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using StandIn;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public string lastPlayed;
        public bool isPlaying;

        public bool Play() { return Play("default"); }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            isPlaying = true;
            // Always returns true and records the name, whereas Unity returns false when no clip
            // of that name exists.
            return true;
        }

        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public string state = "";
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Its results differ from Unity's own hashes. Only hashes made by this method map back to
        /// names in Play(int).
        /// </summary>
        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char c in name)
                h = h * 31 + c;
            names[h] = name;
            return h;
        }

        public void Play(string stateName) { state = stateName; }
        public void Play(int stateNameHash) { state = names.TryGetValue(stateNameHash, out string n) ? n : stateNameHash.ToString(); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public int sortingLayerID;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public static class SortingLayer
    {
        /// <summary>
        /// Always returns 0 whatever the name, whereas Unity returns the named layer's order value.
        /// </summary>
        public static int GetLayerValueFromName(string name) { return 0; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Ignores texture, rect and pivot and gives an empty sprite named Screenshot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = "Screenshot" }; }
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }

        /// <summary>
        /// Empty: nothing is copied, unlike Unity, which reads the pixels from the active render
        /// target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>The texture as a PNG: blank (black) pixels, since nothing is drawn.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                    z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            Big(header, 0, (uint)width);
            Big(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Big(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            Big(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
                body[i] = (byte)type[i];
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            uint crc = 0xffffffff;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            Big(len, 0, ~crc);
            s.Write(len, 0, 4);
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Live)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled)
                            return c;
                    }
                return null;
            }
        }

        /// <summary>
        /// Empty: Unity renders the camera's view into its target, and this stub does nothing.
        /// </summary>
        public void Render() { }

        /// <summary>An orthographic camera: 0..1 across the view, whose height is twice the size.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float h = 2 * orthographicSize, w = h * Screen.width / Screen.height;
            return new Vector3(d.x / w + 0.5f, d.y / h + 0.5f, d.z);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The labels of the last frame, since nothing is drawn.</summary>
        internal static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
