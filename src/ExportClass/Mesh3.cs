/*
 * Collects a mesh's flattened vertex, index, normal and UV arrays plus material IDs from whole
 * arrays, and serializes them to a binary stream. The output is the name, the ID, then
 * count-prefixed sections for materials, corners, faces, normals and UVs. The face section is
 * written flat, as a count and then the indices. A reader must therefore not expect the leading 0
 * or the grouped layout that Mesh2 writes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EldaNia.ExportClass {
    public class Mesh3 {
        private readonly List<float> CornerPoints;
        private readonly List<int> Faces;
        private readonly List<float> Normals;
        private readonly List<float> Uvs;
        private readonly List<Poly> Polys;
        private int[] Channel;
        private List<int> ObjMatIDs;
        public int ID;
        public Material material;
        private readonly string MeshName;

        public Mesh3(string meshName, int id, int matid) {
            CornerPoints = new List<float>();
            Faces = new List<int>();
            Normals = new List<float>();
            Uvs = new List<float>();
            Polys = new List<Poly>();
            // Channel starts empty and is only replaced by AddChannels.
            Channel = new int[0];
            ObjMatIDs = new List<int>();
            MeshName = meshName;
            ID = id;
            // The constructor's material ID is the only entry until AddMatIDs replaces the whole
            // list with the given array's values.
            ObjMatIDs.Add(matid);
        }

        public void AddChannels(int[] Channels) {
            Channel = Channels;
        }
        public void AddVert(float[] points) {
            CornerPoints.AddRange(points);
        }

        public void AddMatIDs(int[] matids) {
            ObjMatIDs = matids.ToList();
        }
        public void AddTriangle(int[] Triangles) {
            Faces.AddRange(Triangles);
        }

        public void AddNormal(float[] normals) {
            Normals.AddRange(normals);
        }

        public void AddUvs(float[] uvs) {
            Uvs.AddRange(uvs);
        }

        /// <summary>
        /// Each section is a count followed by its values.
        /// </summary>
        public void WriteData(ref BinaryWriter w) {
            w.Write(MeshName);
            w.Write(ID);
            //mat
            w.Write(ObjMatIDs.Count);
            foreach (var mat in ObjMatIDs) {
                w.Write(mat);
            }

            //corner
            w.Write(CornerPoints.Count);
            foreach (var f in CornerPoints) {
                w.Write(f);
            }
            
            // Faces are written exactly as added, with no material grouping.
            w.Write(Faces.Count);
            foreach (int triangle in Faces) {
                w.Write(triangle);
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
        /// Groups triangles by material exactly as Mesh2.InitTriangle does. For example, MatIDs
        /// [1,1] with indices [0,1,2,2,3,0] give [1, 6, 0,1,2,2,3,0].
        /// </summary>
        public List<int> InitTriangle(List<int> Triangles, int[] MatIDs) {
            var unique = MatIDs.Distinct().ToArray();
            var list = new List<int>();
            list.Add(unique.Length);
            foreach (int t in unique) {
                var tempPoly = new List<int>();
                for (int i = 0; i < MatIDs.Length; i++) {
                    if (t == MatIDs[i]) {
                        tempPoly.AddRange(Triangles.Skip(i * 3).Take(3));
                    }
                }

                list.Add(tempPoly.Count);
                list.AddRange(tempPoly);
            }

            return list;
        }
    }
}
