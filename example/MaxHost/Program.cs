// The example host: plays 3ds Max's part for the plug-in, and no more. It reads a scene file,
// answers the plug-in's host queries from it, runs the scripts that call back into the plug-in
// against that scene as MAXScript would, and opens the tools named after the scene file.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using EldaNia;
using EldaNia.Code;
using EldaNia.Forms;
using EldaNiaServices;
using YjMaxscriptCommand;

static class Program
{
    static JObject scene;
    static Export export;
    static Export2 export2;

    /// <summary>MaxHost.exe SCENE.json [MapManage|RenderTool|ExportDataToUnity|Export|Export2|CheckUpdate]...</summary>
    [STAThread]
    static void Main(string[] args)
    {
        // Resolved before the current directory changes below, so a relative scene path is read
        // from where the program started.
        string sceneFile = Path.GetFullPath(args[0]);
        scene = JObject.Parse(File.ReadAllText(sceneFile));
        // The scene's paths are relative to its folder; the plug-in's own folder is settings/ there.
        Environment.CurrentDirectory = Path.GetDirectoryName(sceneFile);
        // Resolved after the directory change, so it points to settings under the scene's folder.
        // The trailing separator lets file names be appended directly.
        Config.YJ_SettingPath = Path.GetFullPath("settings") + Path.DirectorySeparatorChar;
        // Must follow the line above, because IniFile.New builds its path from
        // Config.YJ_SettingPath. Tool.GetServerUrl reads this value back.
        IniFile.New().SetIniValue("SERVER", "Url", (string)scene["server"]);
        // Creates the folder that the scene answers for MAX_TEMP_DIR, which is the folder the
        // plug-in asks for as the host's temp folder.
        Directory.CreateDirectory((string)scene["answers"]["MAX_TEMP_DIR"]);
        Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\微媒\yj\Setup").SetValue("Version", (string)scene["installedVersion"]);
        // From here on, the plug-in's host scripts are passed to Run, and the string it returns is
        // their result.
        MaxscriptSDK.Host = Run;

        var yj = new YJManage((int)scene["version"]);
        // Each later argument opens one tool, in the order given. A name the switch does not list
        // is ignored.
        foreach (string tool in args.Skip(1))
        {
            switch (tool)
            {
                case "MapManage": yj.ShowMapManage(); break;
                case "RenderTool": yj.ShowRenderTool(); break;
                case "ExportDataToUnity": yj.ShowExportDataToUnity(); break;
                // ExportScene writes through this field, so the Export tool must be open before
                // its export script arrives. The same holds for Export2 below.
                case "Export": (export = new Export()).ShowModeless(); break;
                case "Export2": (export2 = new Export2()).ShowModeless(); break;
                case "CheckUpdate": YJManage.CheckUpdateOnline(); break;
            }
        }
        Application.Run(YJManage.controlCenter);
    }

    /// <summary>
    /// Answers a few scripts by acting on the scene and returns "" for them. Any other script text
    /// is looked up exactly in scene.answers, with "" when it is absent.
    /// </summary>
    static string Run(string script)
    {
        switch (script)
        {
            case "getMax()":
                var textures = (JArray)scene["textures"];
                // The texture count is passed first, and each texture follows as a handle, a file
                // and a type.
                YJManage.mapManage.BeginAddTexture(textures.Count);
                foreach (var t in textures)
                    YJManage.mapManage.AddTexture((ulong)t["handle"], (string)t["file"], (string)t["type"]);
                YJManage.mapManage.EndAddTexture();
                return "";
            case "EXPORT_SCENE_SCRIPT":
                ExportScene();
                return "";
            case MAXSCRIPT.EXPORT2:
                ExportScene2();
                return "";
            case "EXPORT_UNITY_DATA_SCRIPT":
                foreach (var u in scene["unity"])
                    YJManage.exportDataToUnity.Create((string)u["key"], u["data"].ToObject<float[]>());
                return "";
        }
        // A texture relink sets the file of the node with that handle.
        var relink = Regex.Match(script, @"^(maxOps\.postProcessReferences #filename |\(getTimeControllers |for r in getMtlRelationships )(\d+)\D.*?""(.*)""$");
        if (relink.Success)
            scene["textures"].First(t => (string)t["handle"] == relink.Groups[2].Value)["file"] = Regex.Unescape(relink.Groups[3].Value);
        // A matched relink script also reaches this line, so it still returns its stored answer or
        // "".
        return (string)scene["answers"][script] ?? "";
    }

    static float[] Floats(JToken mesh, string name) => mesh[name].ToObject<float[]>();

    /// <summary>
    /// Reads flat arrays: vertices and normals in threes, UVs in twos, and faces as three vertex
    /// indices each. For example, 9 vertex floats give 3 vertices, so Begin2 and UpdateBar2 both
    /// get 3.
    /// </summary>
    static void ExportScene()
    {
        var meshes = (JArray)scene["meshes"];
        export.Begin(meshes.Count);
        foreach (var m in meshes)
        {
            var mesh = export.CreateMesh((string)m["name"], (int)m["id"], (int)m["matid"]);
            float[] v = Floats(m, "verts"), n = Floats(m, "normals"), uv = Floats(m, "uvs");
            int[] f = m["faces"].ToObject<int[]>();
            export.Begin2(v.Length / 3);
            for (int i = 0; i < v.Length; i += 3)
                mesh.AddVert(v[i], v[i + 1], v[i + 2]);
            for (int i = 0; i < f.Length; i += 3)
                mesh.AddTriangle(f[i], f[i + 1], f[i + 2]);
            for (int i = 0; i < n.Length; i += 3)
                mesh.AddNormal(n[i], n[i + 1], n[i + 2]);
            for (int i = 0; i < uv.Length; i += 2)
                mesh.AddUvs(uv[i], uv[i + 1]);
            export.UpdateBar2(v.Length / 3);
            export.UpdateBar();
        }
        var materials = (JArray)scene["materials"];
        // Materials follow all meshes. Each rgba array is read as four bytes.
        export.Begin3(materials.Count);
        for (int i = 0; i < materials.Count; i++)
        {
            var c = materials[i]["rgba"].ToObject<byte[]>();
            export.CreateMat((int)materials[i]["id"], (string)materials[i]["name"], (string)materials[i]["texture"], c[0], c[1], c[2], c[3]);
            // Passes the number done so far: 1 after the first material, and the full count after
            // the last.
            export.UpdateBar3(i + 1);
        }
        export.End();
    }

    /// <summary>
    /// Hands each mesh its whole arrays, plus the channel list the first export does not use.
    /// Cameras are added after the materials.
    /// </summary>
    static void ExportScene2()
    {
        var meshes = (JArray)scene["meshes"];
        export2.Begin(meshes.Count);
        foreach (var m in meshes)
        {
            var mesh = export2.CreateMesh((string)m["name"], (int)m["id"], (int)m["matid"]);
            mesh.AddVert(Floats(m, "verts"));
            mesh.AddTriangle(m["faces"].ToObject<int[]>());
            mesh.AddChannels(m["channels"].ToObject<int[]>());
            mesh.AddNormal(Floats(m, "normals"));
            mesh.AddUvs(Floats(m, "uvs"));
            export2.UpdateBar();
        }
        foreach (var mat in scene["materials"])
        {
            var c = mat["rgba"].ToObject<byte[]>();
            export2.CreateMat((int)mat["id"], (string)mat["name"], (string)mat["texture"], c[0], c[1], c[2], c[3]);
        }
        foreach (var cam in scene["cameras"])
        {
            float[] p = Floats(cam, "pos"), r = Floats(cam, "rot");
            // Takes the position as three floats and the rotation as its first two floats.
            export2.CreateCam((string)cam["name"], (float)cam["fov"], p[0], p[1], p[2], r[0], r[1]);
        }
        export2.End();
    }
}
