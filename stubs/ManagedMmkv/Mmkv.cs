// Replacement for the MMKV library (a managed wrapper over the native cmmkv.dll), which no registry serves:
// it reads an MMKV store for real, read-only, from the store's file format.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WeChatMultiFusion.ManagedMmkv
{
    public enum MmkvMode
    {
        SingleProcess,
        MultiProcess
    }

    public class Mmkv
    {
        private readonly Dictionary<string, byte[]> _values;

        private Mmkv(Dictionary<string, byte[]> values)
        {
            _values = values;
        }

        /// <summary>
        /// The number of keys alive in the store.
        /// </summary>
        public int Count => _values.Count;

        /// <summary>
        /// Opens the store &lt;rootPath&gt;\&lt;mmapId&gt; with its meta file &lt;mmapId&gt;.crc; null when either is missing.
        /// A store whose content can't be parsed, as after decrypting with a wrong key, opens empty.
        /// </summary>
        public static Mmkv WithID(string mmapId, MmkvMode mode, string cryptKey, string rootPath)
        {
            string dataPath = Path.Combine(rootPath, mmapId);
            string metaPath = dataPath + ".crc";
            if (!File.Exists(dataPath) || !File.Exists(metaPath))
            {
                return null;
            }
            byte[] meta = File.ReadAllBytes(metaPath);
            byte[] data = File.ReadAllBytes(dataPath);
            uint version = BinaryPrimitives.ReadUInt32LittleEndian(meta.AsSpan(4));
            // From version 3 the size at the head of the data file is stale; the meta's actualSize holds.
            int size = (int)(version >= 3 ? BinaryPrimitives.ReadUInt32LittleEndian(meta.AsSpan(28)) : BinaryPrimitives.ReadUInt32LittleEndian(data));
            byte[] content = data.AsSpan(4, Math.Min(size, data.Length - 4)).ToArray();
            if (!string.IsNullOrEmpty(cryptKey))
            {
                content = Decrypt(content, cryptKey, version >= 2 ? meta.AsSpan(12, 16).ToArray() : null);
            }
            bool hasExpiry = version >= 4 && (BinaryPrimitives.ReadUInt64LittleEndian(meta.AsSpan(104)) & 1) != 0;
            return new Mmkv(Parse(content, hasExpiry) ?? new Dictionary<string, byte[]>());
        }

        /// <summary>
        /// The string stored under the key, or null when the key is absent.
        /// </summary>
        public string GetString(string key)
        {
            if (!_values.TryGetValue(key, out byte[] value))
            {
                return null;
            }
            int position = 0;
            int length = ReadVarint(value, ref position);
            return Encoding.UTF8.GetString(value, position, length);
        }

        /// <summary>
        /// AES-128-CFB with 128-bit feedback over the whole content; the IV is the key itself before version 2.
        /// </summary>
        private static byte[] Decrypt(byte[] content, string cryptKey, byte[] iv)
        {
            byte[] key = new byte[16];
            byte[] keyBytes = Encoding.UTF8.GetBytes(cryptKey);
            Array.Copy(keyBytes, key, Math.Min(keyBytes.Length, key.Length));
            byte[] padded = new byte[(content.Length + 15) / 16 * 16];
            content.CopyTo(padded, 0);
            using Aes aes = Aes.Create();
            aes.Key = key;
            byte[] plain = aes.DecryptCfb(padded, iv ?? key, PaddingMode.None, 128);
            return plain.AsSpan(0, content.Length).ToArray();
        }

        /// <summary>
        /// Records of key and value, each a varint32 length and its bytes, after one leading varint32; a
        /// later record replaces an earlier one and an empty value deletes the key. Null when malformed.
        /// </summary>
        private static Dictionary<string, byte[]> Parse(byte[] content, bool hasExpiry)
        {
            var values = new Dictionary<string, byte[]>();
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            try
            {
                int position = 0;
                ReadVarint(content, ref position);
                while (position < content.Length)
                {
                    string key = Encoding.UTF8.GetString(ReadBytes(content, ref position));
                    byte[] value = ReadBytes(content, ref position);
                    if (value.Length == 0)
                    {
                        values.Remove(key);
                        continue;
                    }
                    if (hasExpiry)
                    {
                        // Each value ends in its expiry, Unix seconds, 0 for never.
                        uint expiry = BinaryPrimitives.ReadUInt32LittleEndian(value.AsSpan(value.Length - 4));
                        value = value.AsSpan(0, value.Length - 4).ToArray();
                        if (expiry != 0 && expiry <= now)
                        {
                            values.Remove(key);
                            continue;
                        }
                    }
                    values[key] = value;
                }
                return values;
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
        }

        private static byte[] ReadBytes(byte[] content, ref int position)
        {
            int length = ReadVarint(content, ref position);
            byte[] bytes = content.AsSpan(position, length).ToArray();
            position += length;
            return bytes;
        }

        private static int ReadVarint(byte[] content, ref int position)
        {
            int result = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                byte b = content[position++];
                result |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    return result;
                }
            }
            throw new ArgumentException("Malformed varint32.");
        }
    }
}
