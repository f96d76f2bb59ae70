/*
 * Collects one polygon object's corner positions, face indices, normals and UVs, then turns them
 * into text commands appended to the caller's list. WriteData first emits a CreatePoly command
 * carrying the object ID, quoted name and material ID. It then emits one command per vertex, face
 * index, normal and UV, in that order.
 */
using System.Collections.Generic;

namespace EldaNia.ExportClass {
    public class Mesh {
        private readonly List<Vector3> Corner3Points;
        private readonly List<int> Faces;
        private readonly List<Vector3> Normals3;
        private readonly List<Vector2> Uvs;
        private int MatID;
        public Material material;
        private readonly string MeshName;
        private readonly int PolyID;

        public Mesh(string meshName, int id, int matid) {
            Corner3Points = new List<Vector3>();
            Faces = new List<int>();
            Normals3 = new List<Vector3>();
            Uvs = new List<Vector2>();
            MeshName = meshName;
            PolyID = id;
            MatID = matid;
        }

        public void AddVert(float x, float y, float z) {
            Corner3Points.Add(new Vector3(x, y, z));
        }

        public void AddTriangle(int x, int y, int z) {
            Faces.Add(x);
            Faces.Add(y);
            Faces.Add(z);
        }

        /// <summary>
        /// Adds a single index, so faces can be built one corner at a time; the three-argument
        /// overload adds a whole triangle at once.
        /// </summary>
        public void AddTriangle(int x) {
            Faces.Add(x);
        }

        public void AddNormal(float x, float y, float z) {
            Normals3.Add(new Vector3(x, y, z));
        }

        public void AddUvs(float x, float y) {
            Uvs.Add(new Vector2(x, y));
        }

        public void WriteData(ref List<string> CMDs) {
            // string.Format uses the current culture, so float values in these commands follow
            // that culture's number format.
            CMDs.Add(string.Format("CreatePoly -n {0} -newname \"{1}\" -matid {2}", PolyID, MeshName, MatID));
            foreach (var v3 in Corner3Points) {
                CMDs.Add(string.Format("MeshVertSet -p {0} -xyz {1} {2} {3}", PolyID, v3.X, v3.Y, v3.Z));
            }

            foreach (int item in Faces) {
                // Face commands carry no object ID; they are tied to this object only by following
                // its CreatePoly command in the list.
                CMDs.Add(string.Format("MeshFaceSet -f {0}", item));
            }

            foreach (var v3 in Normals3) {
                CMDs.Add(string.Format("MeshNormalSet -p {0} -xyz {1} {2} {3}", PolyID, v3.X, v3.Y, v3.Z));
            }

            foreach (var v2 in Uvs) {
                CMDs.Add(string.Format("MeshUVSet -p {0} -uv {1} {2}", PolyID, v2.X, v2.Y));
            }
        }
    }
}
