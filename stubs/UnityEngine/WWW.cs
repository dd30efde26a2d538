// Stand-in for Unity's WWW (an HTTP GET in the background through System.Net.Http, which honours
// HTTP_PROXY), Texture2D, Sprite, Camera and WaitForEndOfFrame. Nothing is drawn: a texture keeps its
// size, and EncodeToPNG gives a valid blank PNG of that size.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        internal static int s_Pending;

        private byte[] m_Bytes = new byte[0];
        private volatile bool m_Done;

        public WWW(string url)
        {
            Interlocked.Increment(ref s_Pending);
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await s_Client.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        m_Bytes = await response.Content.ReadAsByteArrayAsync();
                    }
                }
                catch (Exception)
                {
                    // A failed download leaves no bytes.
                }
                m_Done = true;
                Interlocked.Decrement(ref s_Pending);
            });
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(m_Bytes); }
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        // Reads the size from the PNG header.
        public bool LoadImage(byte[] data)
        {
            // Unlike Unity, nothing is decoded and JPEG data gives false: only the PNG signature
            // letters are checked, and the width and height are read big-endian from bytes 16 to
            // 23.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return false;
            }
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }

        /// <summary>
        /// Copies nothing here; Unity reads the screen's pixels into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            Big(header, 0, width);
            Big(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Big(byte[] b, int at, int value)
        {
            b[at] = (byte)(value >> 24);
            b[at + 1] = (byte)(value >> 16);
            b[at + 2] = (byte)(value >> 8);
            b[at + 3] = (byte)value;
        }

        private static uint Crc(byte[] b, int start, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return ~crc;
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            Big(b, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                b[4 + i] = (byte)type[i];
            }
            Array.Copy(data, 0, b, 8, data.Length);
            Big(b, 8 + data.Length, (int)Crc(b, 4, 4 + data.Length));
            s.Write(b, 0, b.Length);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// The rect and pivot are ignored; Unity cuts the sprite from that part of the texture and
        /// places it around the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main
        {
            // Takes any Camera object that is found; Unity's main is the first enabled camera
            // tagged MainCamera.
            get { return (Camera)FindObjectOfType(typeof(Camera)); }
        }
    }
}
