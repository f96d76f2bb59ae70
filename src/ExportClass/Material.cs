/*
 * Describes a material by ID, name, diffuse RGBA color and an optional texture path. The path is
 * kept only when that file exists at construction; otherwise it stays empty.
 */
using System.Drawing;
using System.IO;

namespace EldaNia.ExportClass {
    public class Material {
        public Color Diffuse;

        public int ID;

        public string Name;

        public string TexFileName;

        public Material() {
            TexFileName = "";
        }

        public Material(int id, string name, string texFileName, byte r, byte g, byte b, byte a = 255) {
            TexFileName = "";
            Diffuse = Color.FromArgb(a, r, g, b);
            ID = id;
            Name = name;
            if (File.Exists(texFileName)) {
                TexFileName = texFileName;
            }
        }
    }
}
