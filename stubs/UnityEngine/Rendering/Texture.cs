// Stand-in for Unity's textures and sprites: a Texture2D holds real pixels and encodes them as PNG; the screen it reads is black.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object { }

    public enum TextureFormat { Alpha8 = 1, ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public sealed class Texture2D : Texture
    {
        readonly int width, height;
        readonly TextureFormat format;
        Color32[] pixels;

        /// <summary>
        /// mipChain is ignored here and no mip levels exist, whereas Unity builds a mipmap chain
        /// when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color32[width * height];
        }

        // Copies the rect of the screen, where nothing is drawn, to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height) pixels[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int ch = alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        z.Write(new[] { c.r, c.g, c.b, c.a }, 0, ch);
                    }
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] head = new byte[13];
            BigEndian(head, 0, (uint)width);
            BigEndian(head, 4, (uint)height);
            head[8] = 8;
            head[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", head);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i));
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[data.Length + 12];
            BigEndian(b, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            data.CopyTo(b, 8);
            uint crc = 0xffffffff;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xedb88320 & (uint)-(int)(crc & 1));
            }
            BigEndian(b, b.Length - 4, ~crc);
            s.Write(b, 0, b.Length);
        }
    }

    public class Sprite : Object { }
}
