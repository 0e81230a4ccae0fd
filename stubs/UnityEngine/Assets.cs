// Stand-in for the Unity engine, written for this project: textures, meshes, materials, clips.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        int m_width;
        int m_height;
        byte[] m_imageBytes;
        bool m_readable = true;

        Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
        }

        public int width
        {
            get
            {
                return m_width;
            }
        }

        public int height
        {
            get
            {
                return m_height;
            }
        }

        // False once Apply has been told to drop the readable copy.
        public bool isReadable
        {
            get
            {
                return m_readable;
            }
        }

        // Keeps the bytes; a PNG or JPEG header gives the new width and height.
        public bool LoadImage(byte[] data)
        {
            m_imageBytes = data == null ? new byte[0] : (byte[])data.Clone();
            int w;
            int h;
            if (ImageSize.TryRead(m_imageBytes, out w, out h))
            {
                m_width = w;
                m_height = h;
            }
            m_readable = true;
            return true;
        }

        // Nothing to do: the image is kept as the bytes it was loaded from.
        public void Compress(bool highQuality)
        {
        }

        public void Apply()
        {
            Apply(true, false);
        }

        public void Apply(bool updateMipmaps)
        {
            Apply(updateMipmaps, false);
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
            if (makeNoLongerReadable)
            {
                m_readable = false;
            }
        }
    }

    // Reads the pixel size from PNG and JPEG headers.
    static class ImageSize
    {
        internal static bool TryRead(byte[] data, out int width, out int height)
        {
            width = 0;
            height = 0;
            // PNG: signature, then the IHDR chunk with big-endian width and height.
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = ReadInt32BigEndian(data, 16);
                height = ReadInt32BigEndian(data, 20);
                return width > 0 && height > 0;
            }
            // JPEG: walk the segments up to a start-of-frame marker.
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int pos = 2;
                while (pos + 9 < data.Length)
                {
                    if (data[pos] != 0xFF)
                    {
                        return false;
                    }
                    byte marker = data[pos + 1];
                    if (marker == 0xFF)
                    {
                        pos++;
                        continue;
                    }
                    int length = (data[pos + 2] << 8) | data[pos + 3];
                    bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (startOfFrame)
                    {
                        height = (data[pos + 5] << 8) | data[pos + 6];
                        width = (data[pos + 7] << 8) | data[pos + 8];
                        return width > 0 && height > 0;
                    }
                    pos += 2 + length;
                }
            }
            return false;
        }

        static int ReadInt32BigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        Vector3[] m_normals = new Vector3[0];
        Vector2[] m_uv = new Vector2[0];
        int[] m_triangles = new int[0];

        public Mesh()
        {
        }

        // The arrays are copied in and out, so changing a returned array changes nothing.
        public Vector3[] vertices
        {
            get
            {
                return (Vector3[])m_vertices.Clone();
            }
            set
            {
                m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
            }
        }

        public Vector3[] normals
        {
            get
            {
                return (Vector3[])m_normals.Clone();
            }
            set
            {
                m_normals = value == null ? new Vector3[0] : (Vector3[])value.Clone();
            }
        }

        public Vector2[] uv
        {
            get
            {
                return (Vector2[])m_uv.Clone();
            }
            set
            {
                m_uv = value == null ? new Vector2[0] : (Vector2[])value.Clone();
            }
        }

        // Index triples into vertices; a count that is not a multiple of three or an index out of
        // range is refused with an error in the log.
        public int[] triangles
        {
            get
            {
                return (int[])m_triangles.Clone();
            }
            set
            {
                int[] indices = value == null ? new int[0] : value;
                if (indices.Length % 3 != 0)
                {
                    Debug.LogError("Mesh.triangles: the index count must be a multiple of 3.");
                    return;
                }
                foreach (int index in indices)
                {
                    if (index < 0 || index >= m_vertices.Length)
                    {
                        Debug.LogError("Mesh.triangles: index " + index + " is out of the vertex range.");
                        return;
                    }
                }
                m_triangles = (int[])indices.Clone();
            }
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        Shader()
        {
        }

        // The same name gives the same shader.
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader) || shader.m_destroyed)
            {
                shader = new Shader();
                shader.name = name;
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        Shader m_shader;
        Color m_color = Color.white;

        Material()
        {
        }

        public Material(Shader shader)
        {
            m_shader = shader;
            name = string.Empty;
        }

        // A copy of the source's shader, colour and name.
        public Material(Material source)
        {
            m_shader = source.m_shader;
            m_color = source.m_color;
            name = source.name;
            mainTexture = source.mainTexture;
        }

        public Shader shader
        {
            get
            {
                return m_shader;
            }
            set
            {
                m_shader = value;
            }
        }

        public Color color
        {
            get
            {
                return m_color;
            }
            set
            {
                m_color = value;
            }
        }

        // The texture the material shows.
        public Texture2D mainTexture { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        public AnimationClip()
        {
        }
    }
}
