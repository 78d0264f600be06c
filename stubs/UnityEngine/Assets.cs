// Stand-in for Unity's asset types (engine stand-in): TextAsset, Texture/Texture2D, Sprite, Font, Material, Shader, RenderTexture, AudioClip, AnimationClip.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        private string m_Path;
        private byte[] m_Bytes;
        private string m_Text;

        public TextAsset()
            : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Text = text ?? "";
        }

        /// <summary>Stand-in: the text asset of a file, read when first used.</summary>
        public static TextAsset FromFile(string path)
        {
            TextAsset t = new TextAsset();
            t.m_Text = null;
            t.m_Path = path;
            t.m_Name = Path.GetFileNameWithoutExtension(path);
            return t;
        }

        public byte[] bytes
        {
            get
            {
                if (m_Bytes == null)
                {
                    m_Bytes = m_Path != null ? File.ReadAllBytes(m_Path) : Encoding.UTF8.GetBytes(m_Text ?? "");
                }
                return m_Bytes;
            }
        }

        public string text
        {
            get
            {
                if (m_Text == null)
                {
                    byte[] b = bytes;
                    int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                    m_Text = Encoding.UTF8.GetString(b, skip, b.Length - skip);
                }
                return m_Text;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public partial class Texture2D : Texture
    {
        private Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Reads the size of a PNG; any other bytes (a blank placeholder) give a 2x2 texture.</summary>
        public bool LoadImage(byte[] data)
        {
            int w = 2;
            int h = 2;
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            width = w;
            height = h;
            // Pixels are not decoded: afterwards GetPixel gives Color.clear everywhere and
            // EncodeToPNG a fully transparent image, unlike Unity, which keeps the decoded pixels.
            m_Pixels = null;
            // True for any non-null data, even bytes that are no image; Unity returns false when
            // it cannot decode them.
            return data != null;
        }

        public Color GetPixel(int x, int y)
        {
            // Coordinates outside the texture give Color.clear here, where Unity clamps or repeats
            // them by the texture's wrap mode.
            if (m_Pixels == null || x < 0 || y < 0 || x >= width || y >= height)
            {
                return Color.clear;
            }
            return m_Pixels[y * width + x];
        }

        /// <summary>The texture as a PNG file (RGBA, 8 bits a channel).</summary>
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, width);
            int h = Math.Max(1, height);
            byte[] raw = new byte[h * (w * 4 + 1)];
            int k = 0;
            for (int y = h - 1; y >= 0; y--)
            {
                raw[k++] = 0;
                for (int x = 0; x < w; x++)
                {
                    Color32 c = GetPixel(x, y);
                    raw[k++] = c.r;
                    raw[k++] = c.g;
                    raw[k++] = c.b;
                    raw[k++] = c.a;
                }
            }
            byte[] idat;
            using (MemoryStream ms = new MemoryStream())
            {
                using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(ms, System.IO.Compression.CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                idat = ms.ToArray();
            }
            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                byte[] ihdr = new byte[13];
                WriteBigEndian(ihdr, 0, w);
                WriteBigEndian(ihdr, 4, h);
                ihdr[8] = 8;
                ihdr[9] = 6;
                WriteChunk(png, "IHDR", ihdr);
                WriteChunk(png, "IDAT", idat);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static void WriteBigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteBigEndian(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFFu;
            foreach (byte x in body)
            {
                crc ^= x;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            crc ^= 0xFFFFFFFFu;
            byte[] c = new byte[4];
            WriteBigEndian(c, 0, (int)crc);
            s.Write(c, 0, 4);
        }
    }

    public partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public partial class Sprite : Object
    {
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        /// <summary>
        /// Only the rect and the texture's name are kept; the pivot, pixels per unit and the
        /// texture itself are dropped, unlike Unity's Sprite, which keeps them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.rect = rect;
            s.m_Name = texture != null ? texture.name : "";
            return s;
        }
    }

    public partial class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            m_Name = name;
        }
    }

    public partial class Shader : Object
    {
    }

    public partial class Material : Object
    {
        /// <summary>
        /// The shader is ignored here; Unity's Material keeps it as its shader.
        /// </summary>
        public Material(Shader shader)
        {
        }
    }

    public partial class AudioClip : Object
    {
        public AudioClip()
        {
        }

        /// <summary>Lets the other part of AudioClip read the file it was loaded from.</summary>
        partial void OnLoadedFromFile(string path);

        internal void LoadedFromFile(string path)
        {
            OnLoadedFromFile(path);
        }
    }

    public partial class AnimationClip : Object
    {
        public AnimationClip()
        {
        }

        /// <summary>Lets the other part of AnimationClip read the file it was loaded from.</summary>
        partial void OnLoadedFromFile(string path);

        internal void LoadedFromFile(string path)
        {
            OnLoadedFromFile(path);
        }
    }
}
