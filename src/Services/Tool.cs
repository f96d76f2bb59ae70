using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EldaNiaServices
{
    public static class Tool
    {
        /// <summary>The stored sign-in token, as GetUserInfo last read it.</summary>
        public static string UserInfo = "";

        /// <summary>The server's address, as GetServerUrl last read it from the settings.</summary>
        public static string ServerUrl = "";

        static readonly byte[] DES_IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        /// <summary>A window's stored position; (100, 100) when none is stored.</summary>
        public static Point GetPointFromIni(string name)
        {
            var xy = IniFile.New().GetIniValue("窗口位置", name).Split(',');
            if (xy.Length == 2 && int.TryParse(xy[0], out int x) && int.TryParse(xy[1], out int y))
                return new Point(x, y);
            return new Point(100, 100);
        }

        public static void SetPointFromIni(string name, Point point)
        {
            IniFile.New().SetIniValue("窗口位置", name, point.X + "," + point.Y);
        }

        /// <summary>Free GB on the drive that holds the path; a lone letter names a drive.</summary>
        public static float GetFreeSpace(string path)
        {
            string full = Path.GetFullPath(path.Length == 1 && char.IsLetter(path[0]) ? path + @":\" : path);
            var drive = DriveInfo.GetDrives()
                .Where(d => full.StartsWith(d.RootDirectory.FullName, StringComparison.OrdinalIgnoreCase))
                .OrderBy(d => d.RootDirectory.FullName.Length).Last();
            return drive.AvailableFreeSpace / 1073741824f;
        }

        /// <summary>Reads the stored sign-in token (USER/Key) into UserInfo.</summary>
        public static string GetUserInfo()
        {
            return UserInfo = IniFile.New().GetIniValue("USER", "Key");
        }

        /// <summary>DES-decrypts base64 text with the key, as YJManage encrypts files.</summary>
        public static string DesDecrypt(string text, string key)
        {
            using (var des = new DESCryptoServiceProvider())
            using (var decryptor = des.CreateDecryptor(Encoding.UTF8.GetBytes(key), DES_IV))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>The MAC address of the first working network card other than loopback.</summary>
        public static string GetMac()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault() ?? "";
        }

        /// <summary>Reads the server's address from the settings (SERVER/Url, kept as stored: it ends in '/'); true only when it answers.</summary>
        public static async Task<bool> GetServerUrl()
        {
            ServerUrl = IniFile.New().GetIniValue("SERVER", "Url");
            if (ServerUrl == "")
                return false;
            try
            {
                using (var web = new WebClient())
                    await web.DownloadStringTaskAsync(ServerUrl);
                return true;
            }
            catch (WebException e)
            {
                return e.Response != null;
            }
        }

        /// <summary>POSTs to ServerUrl + path; the answer's text, or "" when the request fails.</summary>
        public static async Task<string> Post(string path)
        {
            try
            {
                using (var web = new WebClient { Encoding = Encoding.UTF8 })
                    return await web.UploadStringTaskAsync(ServerUrl + path, "");
            }
            catch (WebException)
            {
                return "";
            }
        }

        /// <summary>Starts the plug-in's updater from its folder, or tells the user it is not there.</summary>
        public static void CheckUpdate()
        {
            string updater = Config.YJ_SettingPath + "Update.exe";
            if (File.Exists(updater))
                Process.Start(updater);
            else
                MessageBox.Show("没有找到更新程序：" + updater);
        }
    }
}
