using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using WeChatMultiFusion.ManagedMmkv;
using Xunit;

namespace WeChatMultiFusion.Tests
{
    public class Wechat4xConfigHelperTests
    {
        [Fact]
        public async Task GetLastLoginUserInfo_ReadsTheNicknameAndSavesTheHeadImage()
        {
            byte[] image = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Task serving = ServeOnceAsync(server, image);
            string url = $"http://127.0.0.1:{((IPEndPoint)server.LocalEndpoint).Port}/head.png";
            string folder = WriteStore("xwechat_crypt_key",
                ("mmkv_key_nick_name", "旧昵称"), ("mmkv_key_nick_name", "张三"),
                ("mmkv_key_user_name", "wxid_a"), ("mmkv_key_head_img_url", url));

            var model = await Wechat4xConfigHelper.GetLastLoginUserInfo(folder, "wxid_a");
            await serving;
            server.Stop();

            Assert.Equal("张三", model.NickName);
            Assert.Equal("wxid_a.png", Path.GetFileName(model.HeadImage));
            Assert.Equal(image, File.ReadAllBytes(model.HeadImage));
        }

        [Fact]
        public async Task GetLastLoginUserInfo_WithAWrongKey_HoldsOnlyTheWxId()
        {
            string folder = WriteStore("another_crypt_key", ("mmkv_key_nick_name", "张三"), ("mmkv_key_user_name", "wxid_a"));

            var model = await Wechat4xConfigHelper.GetLastLoginUserInfo(folder, "wxid_a");

            Assert.Equal("wxid_a", model.WxId);
            Assert.Null(model.NickName);
            Assert.Null(model.HeadImage);
        }

        /// <summary>
        /// Writes an encrypted MMKV store of version 3 (actualSize in the meta), as WeChat 4.x keeps its global_config.
        /// </summary>
        private static string WriteStore(string cryptKey, params (string Key, string Value)[] records)
        {
            var content = new MemoryStream();
            WriteVarint(content, records.Length);
            foreach (var (name, value) in records)
            {
                var stringValue = new MemoryStream();
                WriteBytes(stringValue, Encoding.UTF8.GetBytes(value));
                WriteBytes(content, Encoding.UTF8.GetBytes(name));
                WriteBytes(content, stringValue.ToArray());
            }
            byte[] plain = content.ToArray();
            byte[] key = new byte[16];
            Encoding.UTF8.GetBytes(cryptKey).Take(16).ToArray().CopyTo(key, 0);
            byte[] iv = RandomNumberGenerator.GetBytes(16);
            using Aes aes = Aes.Create();
            aes.Key = key;
            byte[] padded = new byte[(plain.Length + 15) / 16 * 16];
            plain.CopyTo(padded, 0);
            byte[] cipher = aes.EncryptCfb(padded, iv, PaddingMode.None, 128).Take(plain.Length).ToArray();

            byte[] meta = new byte[112];
            BitConverter.GetBytes(3u).CopyTo(meta, 4);
            iv.CopyTo(meta, 12);
            BitConverter.GetBytes((uint)plain.Length).CopyTo(meta, 28);
            string folder = TestEnvironment.NewFolder();
            File.WriteAllBytes(Path.Combine(folder, "global_config"), new byte[4].Concat(cipher).ToArray());
            File.WriteAllBytes(Path.Combine(folder, "global_config.crc"), meta);
            return folder;
        }

        private static void WriteBytes(Stream stream, byte[] bytes)
        {
            WriteVarint(stream, bytes.Length);
            stream.Write(bytes);
        }

        private static void WriteVarint(Stream stream, int value)
        {
            for (; value >= 0x80; value >>= 7)
            {
                stream.WriteByte((byte)(value | 0x80));
            }
            stream.WriteByte((byte)value);
        }

        private static async Task ServeOnceAsync(TcpListener server, byte[] body)
        {
            using TcpClient client = await server.AcceptTcpClientAsync();
            NetworkStream stream = client.GetStream();
            var request = new StringBuilder();
            byte[] buffer = new byte[1024];
            while (!request.ToString().Contains("\r\n\r\n"))
            {
                request.Append(Encoding.ASCII.GetString(buffer, 0, await stream.ReadAsync(buffer)));
            }
            byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Type: image/png\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
            await stream.WriteAsync(head.Concat(body).ToArray());
        }
    }
}
