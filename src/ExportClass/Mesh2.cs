/*
 * Collects a mesh's flattened vertex, index, normal and UV arrays plus material IDs, and
 * serializes them to a binary stream. The output is the name, the ID, then count-prefixed sections
 * for materials, corners, faces, normals and UVs. Face indices are written as one flat list unless
 * a per-triangle channel array was supplied. In that case InitTriangle regroups them by material
 * ID.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EldaNia.ExportClass {
    public class Mesh2 {
        private readonly List<float> CornerPoints;
        private readonly List<int> Faces;
        private readonly List<int> NewFaces;
        private readonly List<float> Normals;
        private readonly List<float> Uvs;
        private readonly List<Poly> Polys;
        private int[] Channel;
        private List<int> ObjMatIDs;
        public int ID;
        public Material material;
        private readonly string MeshName;

        public Mesh2(string meshName, int id, int matid) {
            CornerPoints = new List<float>();
            Faces = new List<int>();
            Normals = new List<float>();
            Uvs = new List<float>();
            Polys = new List<Poly>();
            // Starts empty so WriteData uses the flat face layout until AddChannels supplies
            // per-triangle material IDs.
            Channel = new int[0];
            ObjMatIDs = new List<int>();
            NewFaces = new List<int>();
            MeshName = meshName;
            ID = id;
            // The constructor's material ID is the only entry until AddMatIDs replaces the whole
            // list.
            ObjMatIDs.Add(matid);
        }

        /// <summary>
        /// Keeps the caller's array itself; entry i labels the triangle at Faces[i*3] to
        /// Faces[i*3+2].
        /// </summary>
        public void AddChannels(int[] Channels) {
            Channel = Channels;
        }
        public void AddVert(float x, float y, float z) {
            CornerPoints.Add(x);
            CornerPoints.Add(y);
            CornerPoints.Add(z);
        }
        public void AddVert(float[] points) {
            CornerPoints.AddRange(points);
        }

        public void AddMatIDs(int[] matids) {
            ObjMatIDs = matids.ToList();
        }
        public void AddTriangle(int MatID, int[] Triangles) {
            Polys.Add(new Poly(MatID, Triangles));
        }
        public void AddTriangle(int[] Triangles) {
            Faces.AddRange(Triangles);
        }
        public void AddTriangle(int x) {
            Faces.Add(x);
        }
        public void AddNewTriangle(int[] Triangles) {
            NewFaces.AddRange(Triangles);
        }

        public void AddNormal(float x, float y, float z) {
            Normals.Add(x);
            Normals.Add(y);
            Normals.Add(z);
        }

        public void AddNormal(float[] normals) {
            Normals.AddRange(normals);
        }

        public void AddUvs(float x, float y) {
            Uvs.Add(x);
            Uvs.Add(y);
        }

        public void AddUvs(float[] uvs) {
            Uvs.AddRange(uvs);
        }

        public void WriteData(ref BinaryWriter w) {
            //id
            w.Write(MeshName);
            w.Write(ID);
            //mat
            w.Write(ObjMatIDs.Count);
            foreach (var mat in ObjMatIDs) {
                w.Write(mat);
            }

            //corner
            w.Write(CornerPoints.Count);
            // Counts are element counts, not vertex counts: 4 vertices give a count of 12.
            foreach (var f in CornerPoints) {
                w.Write(f);
            }

            //Faces
            if (Channel.Length == 0) {
                // The 0 sits where the grouped layout writes its group count, which is at least 1
                // there because Channel is non-empty, so a reader can tell the two layouts apart.
                w.Write(0);
                w.Write(this.Faces.Count);
                foreach (int triangle in Faces) {
                    w.Write(triangle);
                }
            } else {
                // The list from InitTriangle already begins with its own group count, so no extra
                // count is written here.
                foreach (int poly in InitTriangle(Faces, Channel)) {
                    w.Write(poly);
                }
            }

            //normal
            w.Write(Normals.Count);
            foreach (var f in Normals) {
                w.Write(f);
            }

            //uv
            w.Write(Uvs.Count);
            foreach (var f in Uvs) {
                w.Write(f);
            }
        }

        /// <summary>
        /// Output is the number of distinct IDs, then for each ID its index count and its
        /// triangles' indices. For example, Triangles [0,1,2, 2,3,0, 4,5,6] with MatIDs [7,3,7]
        /// give [2, 6, 0,1,2,4,5,6, 3, 2,3,0].
        /// </summary>
        public List<int> InitTriangle(List<int> Triangles, int[] MatIDs) {
            var unique = MatIDs.Distinct().ToArray();
            var list = new List<int>();
            list.Add(unique.Length);
            foreach (int t in unique) {
                var tempPoly = new List<int>();
                for (int i = 0; i < MatIDs.Length; i++) {
                    if (t == MatIDs[i]) {
                        // If Triangles holds fewer than i*3+3 entries, fewer than three indices
                        // are taken for that triangle.
                        tempPoly.AddRange(Triangles.Skip(i * 3).Take(3));
                    }
                }

                // The group count is in indices, three per triangle, not in triangles.
                list.Add(tempPoly.Count);
                list.AddRange(tempPoly);
            }

            return list;
        }
    }
}
