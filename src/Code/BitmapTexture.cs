/*
 * Tracks a texture file path with the scene node handle it belongs to, and re-points the texture
 * when the file is gone from disk. Refresh checks the file, picks a folder to search (the given
 * state or the MAXScript export directory, preferring its MaterialLibrary.2016.Bitmaps subfolder),
 * and Search looks there for a file with the same name. Redirect then writes any new path back
 * into the scene with a MAXScript command chosen by texture type. Command wraps MaxscriptSDK
 * calls, optionally closing the render scene dialog first.
 */
using System.IO;
using YjMaxscriptCommand;
using EldaNiaServices;


namespace EldaNia.Code
{
    public class BitmapTexture
    {
        private string _filename;
        private string _type;
        private nint _handle;
        private bool _missing;


        /// <summary>
        /// Class constructor.
        /// </summary>
        public BitmapTexture()
        {
        }

        /// <summary>
        /// Class constructor with parameters.
        /// </summary>
        /// <param name="handle">Handle of bitmap node</param>
        /// <param name="filename">Full path to the texture</param>
        /// <param name="type">FEF Node type of the texture. BitmapTexture/Bitmap </param>
        public BitmapTexture(System.IntPtr handle, string filename, string type = "BitmapTexture")
        {
            Handle = handle;
            FileName = filename;
            // Only "BitmapTexture", "Bitmap" and "FEFNodeInputBitmap" lead to a scene update in
            // Redirect; any other type only changes FileName.
            SetTextureType(type);
        }
        // FileName property
        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        private void SetTextureType(string value)
        {
            _type = value;
        }

        private string GetTextureType()
        {
            return _type;
        }
        // Handle property

        private nint Handle
        {
            get { return _handle; }
            set { _handle = value; }
        }

        // Bool property
        public bool Missing
        {
            get { return _missing; }
            set { _missing = value; }
        }

        public override string ToString()
        {
            return FileName;
        }

        public void Refresh(object state)
        {
            // If the file exists, no search is done and the final check below gives the same
            // result.
            Missing = !File.Exists(FileName);

            if (Missing)
            {
                string path;
                // A null state falls back to the export directory queried from MAXScript; any
                // other object is used through its ToString() as the folder to search.
                if (state == null)
                {
                    path = Command.GetString("getDir #export", false);
                }
                else
                {
                    path = state.ToString();
                }
                // When the folder does not exist, nothing is searched and Missing stays true.
                if (Directory.Exists(path))
                {
                    string dir = Path.Combine(path, "MaterialLibrary.2016.Bitmaps");
                    if (Directory.Exists(dir))
                    {
                        Search(dir);
                    }
                    else
                    {
                        Search(path);
                    }
                }

            }

            // Checked again from disk because Redirect clears Missing without testing that the new
            // path exists.
            Missing = !File.Exists(FileName);
        }

        /// <summary>
        /// Convert FileName to displayable string
        /// </summary>
        public string Display()
        {
            // Null, empty or whitespace-only names all display as an empty string.
            if (string.IsNullOrWhiteSpace(FileName))
                return ("");
            return FileName;
        }

        /// <summary>
        /// Search in path to find a file
        /// </summary>
        public void Search(string path)
        {
            // Only the file name is looked for, so "C:\old\wood.jpg" is searched as "wood.jpg"
            // under the given folder.
            string found = new SearchFile().GetFile(path, Path.GetFileName(FileName));
            Redirect(found);
        }

        /// <summary>
        /// Redirect file path
        /// </summary>
        public void Redirect(string path)
        {
            // A null or blank result means nothing was found, and the texture is left unchanged.
            if (!string.IsNullOrWhiteSpace(path))
            {

                // An unchanged path skips the scene command but still clears Missing below.
                if (FileName != path)
                {
                    // Backslashes are doubled before quotes are escaped, so the backslashes added
                    // for quotes are not doubled again; C:\a"b becomes C:\\a\"b inside the
                    // MAXScript string literal.
                    string escaped = path.Replace("\\", "\\\\").Replace("\"", "\\\"");
                    switch (GetTextureType())
                    {
                        case "BitmapTexture":
                            Command.Execute($"maxOps.postProcessReferences #filename {Handle} \"{escaped}\"", false);
                            break;
                        case "Bitmap":
                            Command.Execute($"(getTimeControllers {Handle})[1].filenames[1] =\"{escaped}\"", false);
                            break;
                        case "FEFNodeInputBitmap":
                            Command.Execute($"for r in getMtlRelationships {Handle} do r.setFileName 1 \"{escaped}\"", false);
                            break;
                    }
                }
                // Set for every type, including ones with no matching case above.
                FileName = path;
                Missing = false;
            }
        }
    }

    public class Command
    {
        public static void CloseRenderSceneDialog()
        {
            MaxscriptSDK.ExecuteMaxscriptCommand("if renderSceneDialog.isOpen() do renderSceneDialog.close()");
        }

        /// <summary>
        /// When CloseRenderScene is true, the render scene dialog is closed before the command
        /// runs; the Get methods below follow the same pattern.
        /// </summary>
        public static void Execute(string cmd, bool CloseRenderScene = false)
        {
            if (CloseRenderScene)
                CloseRenderSceneDialog();
            MaxscriptSDK.ExecuteMaxscriptCommand(cmd);
        }

        /// <summary>
        /// Print MaxScript cmd result in the listener.
        /// </summary>
        /// <param name="cmd"></param>
        public static void Print(string cmd)
        {
            // The parentheses make MAXScript evaluate the whole expression before printing its
            // value.
            MaxscriptSDK.ExecuteMaxscriptCommand("print (" + cmd + ")");
        }

        /// <summary>
        /// Execute and return cmd as string
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="CloseRenderScene"></param>
        /// <returns>string value from maxscript</returns>
        public static string GetString(string cmd, bool CloseRenderScene = false)
        {
            if (CloseRenderScene)
                CloseRenderSceneDialog();
            return MaxscriptSDK.ExecuteStringMaxscriptQuery(cmd);
        }

        public static int GetInt(string cmd, bool CloseRenderScene = false)
        {
            if (CloseRenderScene)
                CloseRenderSceneDialog();
            return MaxscriptSDK.ExecuteIntMaxscriptQuery(cmd);
        }

        public static bool GetBool(string cmd, bool CloseRenderScene = false)
        {
            if (CloseRenderScene)
                CloseRenderSceneDialog();
            return MaxscriptSDK.ExecuteBooleanMaxscriptQuery(cmd);

        }

        public static float GetFloat(string cmd, bool CloseRenderScene = false)
        {
            if (CloseRenderScene)
                CloseRenderSceneDialog();
            return MaxscriptSDK.ExecuteFloatMaxscriptQuery(cmd);
        }
    }
}
