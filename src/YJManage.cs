/*
 * Hosts the plugin's entry points inside 3ds Max: it opens tool windows, loads version-specific
 * helper assemblies, handles login and update checks, and runs encrypted MaxScript files. Each
 * window is kept in a static field so that repeated calls reuse one live form. Login state lives
 * in the static IsLogin flag and in the user info held by Tool. Web pages are opened through a
 * Python script run from MaxScript, which receives the control center's window handle. The
 * decryption path writes a plain copy to TEMP and reports back through an "M@" or "L@" prefixed
 * string.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.Drawing;
using Microsoft.Win32;
using EldaNia.Code;
using EldaNia.Forms;
using EldaNiaServices;
using System.Windows.Forms;
using YjMaxscriptCommand;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace EldaNia
{
    public class YJManage
    {
        public static RenderTool renderTool { get; set; }

        /// <summary>
        /// Static form references are shared by all YJManage instances; a null or disposed value
        /// means the window must be built again.
        /// </summary>
        public static MapManage mapManage = null;

        public static ExportDataToUnity exportDataToUnity = null;
        public static ControlCenter controlCenter = null;
        /// <summary>
        /// Window handle of the shared control center, passed to the Python login script by
        /// SendUrl.
        /// </summary>
        public static IntPtr ControlCenterHandle;

        public static MiNiTools miNiTools = null;

        private Timer timer;

        /// <summary>
        /// Zero means the Max version is not yet known; the MaxVersion getter then queries Max for
        /// it.
        /// </summary>
        private static int _MaxVersion = 0;
        private static string _UserName;
        private static string _UserID;
        private static byte[] DES_IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        public static bool IsLogin = false;
        public static int MaxVersion
        {
            get
            {
                // The version is queried lazily and cached, so it costs one MaxScript call unless
                // a constructor or SetMaxVersion has already set it.
                if (_MaxVersion == 0)
                {
                    _MaxVersion=MaxscriptSDK.ExecuteIntMaxscriptQuery(@"(maxVersion())[1]");
                }
                return _MaxVersion;
            }

            set
            {
                _MaxVersion = value;
            }
        }

        public void SetMaxVersion(int v)
        {
            MaxVersion = v;
        }

        /// <summary>
        /// Only this constructor registers the assembly resolver, so the version given here steers
        /// which helper DLLs are found. The control center is created once across all instances.
        /// </summary>
        public YJManage(int v)
        {          
            MaxVersion = v;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            if (controlCenter == null)
            {
                controlCenter = new ControlCenter();
                ControlCenterHandle = controlCenter.Handle;
                controlCenter.ShowModeless();
            }
            InitTimer();
   
        }
        /// <summary>
        /// Does not register CurrentDomain_AssemblyResolve, so helper assemblies resolve only if
        /// another instance was built with a version.
        /// </summary>
        public YJManage()
        {                        
            if (controlCenter == null)
            {
                controlCenter = new ControlCenter();
                ControlCenterHandle = controlCenter.Handle;
                controlCenter.ShowModeless();
            }
            InitTimer();          
        }

        /// <summary>
        /// One-shot timer: after 5000 ms HandleTime stops and disposes it, then opens the mini
        /// tools window.
        /// </summary>
        private void InitTimer()
        {
            timer = new Timer();
            timer.Tick += new EventHandler(HandleTime);
            timer.Interval = 5000;
            timer.Enabled = true;
            timer.Start();
        }

        public void HandleTime(Object myObject, EventArgs myEventArgs)
        {
            // Stopping and disposing before opening the window keeps the Tick from firing again
            // every five seconds.
            timer.Stop();
            timer.Dispose();
            ShowMiNiTools();
        }


        /// <summary>
        /// Picks a DLL under Config.YJ_SettingPath\lib by Max version. For example, MaxVersion
        /// 24000 loads lib\Max2020\MaxCustomControls.dll, and 19000 loads the Max2016 copy.
        /// Returning null lets the runtime report the load failure.
        /// </summary>
        public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string controlsPath = string.Empty;
            string commandPath = string.Empty;

            // args.Name is a full assembly name such as "Name, Version=..., Culture=..."; only the
            // simple name before the first comma is matched.
            string assemblyName = args.Name.Split(',')[0];

            string path = Config.YJ_SettingPath + @"lib\";
            if (assemblyName.Contains("MaxCustomControls"))
            {
                switch (MaxVersion)
                {
                    case 16000:
                        controlsPath = path + @"Max2014\MaxCustomControls.dll";
                        break;
                    case 19000:
                        controlsPath = path + @"Max2016\MaxCustomControls.dll";
                        break;
                    case 20000:
                        controlsPath = path + @"Max2016\MaxCustomControls.dll";
                        break;
                    case 21000:
                        controlsPath = path + @"Max2016\MaxCustomControls.dll";
                        break;
                    case 22000:
                        controlsPath = path + @"Max2016\MaxCustomControls.dll";
                        break;
                    case 23000:
                        controlsPath = path + @"Max2016\MaxCustomControls.dll";
                        break;
                    case 24000:
                        controlsPath = path + @"Max2020\MaxCustomControls.dll";
                        break;
                    case 25000:
                        controlsPath = path + @"Max2020\MaxCustomControls.dll";
                        break;
                    case 26000:
                        controlsPath = path + @"Max2020\MaxCustomControls.dll";
                        break;
                }
                // For a version with no case, controlsPath stays empty, File.Exists returns false,
                // and the method falls through to return null.
                if (File.Exists(controlsPath))
                {
                    return Assembly.LoadFrom(controlsPath);
                }
            }
            else if (assemblyName.Contains("YjMaxscriptCommand"))
            {              
                // A version of 23000 still takes the Max2016 folder; only values above it switch
                // to Max2020. This branch loads without checking that the file exists.
                if (MaxVersion > 23000)
                {
                    commandPath = path + @"Max2020\YjMaxscriptCommand.dll";
                }
                else
                {
                    commandPath = path + @"Max2016\YJMaxscriptCommand.dll";
                }
                return Assembly.LoadFrom(commandPath);
            }
            return null;
        }
        /// <summary>
        /// Fire-and-forget: CheckLogin runs only when not already logged in, and its failure path
        /// already opens the login page.
        /// </summary>
        public static async void Login()
        {
            

            if (!IsLogin)
            {

                if (!await CheckLogin())
                {
                    return;
                }
            }              
        }

        public static async void SendUrl(string url)
        {
            // If no server URL can be obtained, a maintenance message is shown and no page opens.
            if (!await Tool.GetServerUrl())
            {
                System.Windows.Forms.MessageBox.Show("亲爱的艺匠用户您好：服务器正在维护中，请稍后再使用工具哟，我们将尽快上线，感谢您的支持！");
                return;
            }
            // Runs abc_login.py through Max's Python, calls Sendurl with the full server URL and
            // the control center handle, then removes the EldaNiaCloud module from sys.modules so
            // the next call loads it fresh.
            MaxscriptSDK.ExecuteMaxscriptCommand(string.Format("python.execute @\"exec(open('{0}//python/abc_login.py').read());Sendurl('{1}',{2});del(sys.modules['EldaNiaCloud'])\"" ,Config.EldaNiaCloudPath, Tool.ServerUrl+url, YJManage.ControlCenterHandle));

        }

        /// <summary>
        /// Returns false and opens the login page in three cases: there is no stored user info, the
        /// server cannot be reached, or the server rejects the token. Each result is also written
        /// to IsLogin.
        /// </summary>
        public static async Task<bool> CheckLogin()
        {
            string token = Tool.GetUserInfo();
            if (string.IsNullOrEmpty(Tool.UserInfo))
            {                    
                SendUrl(@"登录/index.php?m=Admin&c=login&a=login_id&user=passe&mac=" +Tool.GetMac());
                return IsLogin = false;
            }
            if (!await Tool.GetServerUrl())
            {
                MaxscriptSDK.ExecuteMaxscriptCommand(@"messagebox ""亲爱的艺匠用户您好：服务器正在维护中，请稍后再使用工具哟，我们将尽快上线，感谢您的支持！"" title:""艺匠""");
                SendUrl(@"登录/index.php?m=Admin&c=login&a=login_id&user=passe&mac=" + Tool.GetMac());
                return IsLogin = false;
            }            
                   
            // The server reply is '@'-separated, and only a first field exactly equal to "Success"
            // counts as a valid login.
            if((await Tool.Post(@"/YJCloud/Login/Check.aspx?token=" + token)).Split('@')[0]!= @"Success")
            {

                // A rejected token clears the cached user info, name and ID, and blanks the
                // USER/Key ini entry, so later calls start from a logged-out state.
                Tool.UserInfo = "";

                UserID = "";

                UserName = "";

                IniFile.New().SetIniValue("USER", "Key", "");
                SendUrl(@"登录/index.php?m=Admin&c=login&a=login_id&user=passe&mac=" + Tool.GetMac());
                return IsLogin = false;
               
            }
            return IsLogin = true;
        }

        public void ShowRenderTool()
        {

            // Only when the user is neither logged in nor has stored user info does this start a
            // login and return without opening the window.
            if (!IsLogin && string.IsNullOrWhiteSpace(Tool.GetUserInfo()))
            {
                Login();
                return;
            }
            if (renderTool == null || renderTool.IsDisposed)
            {
                renderTool = new RenderTool();
                renderTool.ShowModeless();
            }
        }

        public MapManage ShowMapManage()
        {
            if (mapManage == null || mapManage.IsDisposed)
            {
                mapManage = new MapManage();
                mapManage.ShowModeless();
            }
            return mapManage;
        }

        public static MiNiTools ShowMiNiTools()
        {
            // Unlike the other Show methods, an existing live window is closed and replaced, so
            // every call yields a fresh MiNiTools.
            if (miNiTools == null || miNiTools.IsDisposed)
            {
                miNiTools = new MiNiTools();
                miNiTools.ShowModeless();
            }
            else
            {
                miNiTools.Close();
                miNiTools = new MiNiTools();
                miNiTools.ShowModeless();
            }
            return miNiTools;
        }

     
        public ExportDataToUnity ShowExportDataToUnity()
        {
            if (exportDataToUnity == null || exportDataToUnity.IsDisposed)
            {
                exportDataToUnity = new ExportDataToUnity();
                exportDataToUnity.ShowModeless();
            }

            return exportDataToUnity;
        }

        public void OpenVR()
        {

            // Refuses to continue when the running Max reports a major version below 16000.
            if (Command.GetInt(@"(maxVersion())[1]", false) < 16000)
            {
                MessageBox.Show("3dmax版本请使用3.0以上！");
                return;
            }
        }

        public void SetBackColor(int r, int g, int b)
        {
            // renderTool must already exist, for example from ShowRenderTool, or this throws.
            renderTool.BackColor = Color.FromArgb(r, g, b);
        }

        public async void ShowCloud()
        {

            // Without user info, CheckLogin opens the login page instead of the requested page.
            if (string.IsNullOrEmpty(Tool.GetUserInfo()))
            {
                await YJManage.CheckLogin();
            }
            else
            {
                YJManage.SendUrl(@"index.php?m=Admin&c=Index&a=wulianCGDJ");
            }
        }

        public async void ShowMap()
        {


            if (string.IsNullOrEmpty(Tool.GetUserInfo()))
            {
                await YJManage.CheckLogin();
            }
            else
            {
                YJManage.SendUrl(@"index.php?m=Admin&c=Index&a=abcmap");
            }
        }

        public static string UserName { get { return _UserName; } set { _UserName = value; } }

        /// <summary>
        /// User info has the form "cipher@key". The cipher is decrypted with that key, and the
        /// result's first '@' field is the name. For example, a decrypted "abc@42" gives the name
        /// "abc". The value is cached until CheckLogin clears it.
        /// </summary>
        public static string GetUserName()
        {
            if (string.IsNullOrEmpty(UserName))
            {
                var v = Tool.GetUserInfo().Split('@');
                UserName = Tool.DesDecrypt(v[0], v[1]).Split('@')[0];
            }
            return UserName;
        }


        public static string UserID { get { return _UserID; } set { _UserID = value; } }

        /// <summary>
        /// Same decryption as GetUserName, but takes the second '@' field, so "abc@42" yields the
        /// ID "42".
        /// </summary>
        public static string GetUserID()
        {
            if (string.IsNullOrEmpty(UserID))
            {
                var v = Tool.GetUserInfo().Split('@');
                UserID = Tool.DesDecrypt(v[0], v[1]).Split('@')[1];
            }

            return UserID;
        }


        public static async void CheckUpdateOnline()
        {
            string version = await GetOnlineVersion();
            // Any difference from the local version, not only a newer one, prompts the user. An
            // empty online version, caused by an unreachable server or a failed download, never
            // prompts.
            if (!string.IsNullOrWhiteSpace(version)&& version!=GetLocalVersion())
            {
                string info = await GetOnlineInfo();
                if (MessageBox.Show("有可用插件更新：\n"+info+"\n是否立即更新？","意匠",MessageBoxButtons.OKCancel, MessageBoxIcon.Question)== DialogResult.OK)
                {
                    Tool.CheckUpdate();
                }                
            }         
        }

        public static string GetLocalVersion()
        {
            // CreateSubKey opens Setup or creates it if absent, and string.Concat turns a missing
            // Version value into "".
            return string.Concat(Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\微媒\yj", RegistryKeyPermissionCheck.ReadWriteSubTree).CreateSubKey("Setup").GetValue("Version"));
        }

        /// <summary>
        /// Returns "" when the server URL is unavailable or the download throws, so callers can
        /// treat an empty string as "no information".
        /// </summary>
        public static async Task<string> GetOnlineVersion()
        {
            if (!await Tool.GetServerUrl())
                return "";
            try
            {
                using (WebClient web = new WebClient())
                {
                    web.Encoding = Encoding.UTF8;
                    return await web.DownloadStringTaskAsync(Tool.ServerUrl + "/YJCloud/Plugin/online.txt");
                }                
            }
            catch
            {
                return "";
            }
        }
        public static async Task<string> GetOnlineInfo()
        {
            if (!await Tool.GetServerUrl())
                return "";
            try
            {
                using (WebClient web = new WebClient())
                {
                    web.Encoding = Encoding.UTF8;
                    return await web.DownloadStringTaskAsync(Tool.ServerUrl + "/YJCloud/Plugin/info.txt");
                }                
            }
            catch
            {
                return "";
            }
        }

       /// <summary>
       /// DES-encrypts inName into outName with the UTF-8 bytes of decryptKey as key and DES_IV as
       /// IV, and returns outName.
       /// </summary>
       public string EncryptData(string inName,string outName,string decryptKey= "12345678")
        {
            byte[] byKey = System.Text.Encoding.UTF8.GetBytes(decryptKey);
            byte[] byIV = DES_IV;    //必须是8Bytes
            //创建文件流
            FileStream fs = new FileStream(inName, FileMode.Open, FileAccess.Read);
            FileStream fs_out = new FileStream(outName, FileMode.OpenOrCreate, FileAccess.Write);
            // OpenOrCreate keeps old content, so truncating first stops a longer previous file
            // from leaving trailing bytes.
            fs_out.SetLength(0);

            //定义缓存和长度
            byte[] by = new byte[100];
            long l = 0;
            long lStreamSize = fs.Length;
            int i;
            //创建加密流
            DES des = new DESCryptoServiceProvider();
            CryptoStream cs = new CryptoStream(fs_out, des.CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);
            //每次读取100长度的文件块，直到读完为止
            while (l < lStreamSize)
            {
                // Read can return fewer than 100 bytes. Adding the real count to l ends the loop
                // once the whole file length has been consumed.
                i = fs.Read(by, 0, 100);
                cs.Write(by, 0, i);
                l = l + i;
            }
            // Closing the CryptoStream first writes the final padded block; closing only the file
            // stream would lose it.
            cs.Close();
            fs_out.Close();
            fs.Close();
            return outName;
        }

        /// 这个是解密函数
        public async Task <string> DecraptData(string inName, string decryptKey = "12345678")
        {
            // One login attempt is made here. The method gives up only when the user is still not
            // logged in and Tool.UserInfo is blank.
            if (!IsLogin)
            {
                await YJManage.CheckLogin();
            }
            if (!IsLogin && string.IsNullOrWhiteSpace(Tool.UserInfo))
                return "L@Failed!";
            byte[] byKey = System.Text.Encoding.UTF8.GetBytes(decryptKey);
            byte[] byIV = DES_IV;
            DirectoryInfo root = new DirectoryInfo(Environment.GetEnvironmentVariable("TEMP"));
            // The plain copy keeps the source file's name but is placed in the TEMP folder,
            // overwriting any earlier copy there.
            string outName = root.FullName + @"\" + inName.Split('\\').Last() ;
            if (!File.Exists(inName))
            {
                return "L@File not exist!";
            }
            //创建文件流
            FileStream fs = new FileStream(inName, FileMode.Open, FileAccess.Read);
            FileStream fs_out;
            try
            {
                fs_out = new FileStream(outName, FileMode.OpenOrCreate, FileAccess.Write);
            }
            catch
            {
                // If the TEMP file cannot be opened, for example because it is still in use, a
                // unique name from the current tick count is used instead.
                outName = root.FullName + @"\Export_" + DateTime.Now.Ticks.ToString() + ".fbx";
                fs_out = new FileStream(outName, FileMode.OpenOrCreate, FileAccess.Write);
            }
            try
            {
                fs_out.SetLength(0);
                //定义缓存和长度
                byte[] by = new byte[100];
                long l = 0;
                long lStreamSize = fs.Length;
                int i;
                //解密方式
                DES des = new DESCryptoServiceProvider();
                //创建解密流
                CryptoStream cs = new CryptoStream(fs_out, des.CreateDecryptor(byKey, byIV), CryptoStreamMode.Write);
                //每次解密100长度的文件块，直到解完为止
                while (l < lStreamSize)
                {
                    i = fs.Read(by, 0, 100);
                    cs.Write(by, 0, i);
                    l = l + i;
                }
                // A wrong key or a corrupt input usually fails when the final block is checked at
                // close. The catch below then turns the exception message into an "L@" result.
                cs.Close();
                fs_out.Close();
                fs.Close();
                return "M@" + outName;
            }
            catch (Exception ex)
            {
                fs_out.Close();
                fs.Close();
                return "L@" + ex.Message;
            }
        }

        public async void YJ_RunMse(string MseFile,string key)
        {
            // The split is limited to two parts, so an error message or path that contains '@'
            // stays whole in v[1].
            var v = (await DecraptData(MseFile, key)).Split(new[] { '@' }, 2);
            if (v[0]=="M")
            {
                // On success the decrypted file is run with filein; any other prefix shows v[1] in
                // a Max message box.
                MaxscriptSDK.ExecuteMaxscriptCommand(@"filein @""" + v[1] + @"""");
            }
            else
            {
                MaxscriptSDK.ExecuteMaxscriptCommand(@"messagebox @""" + v[1] + @"""");
            }                
        }
    }
}
