/*
 * Creates a new SQLite database file at the given path and defines its empty tables: an Info table
 * for creation data and n-gon and corner totals, then tables for polygon meshes, material
 * channels, corner vertices, n-gon lists, corner normals and corner UVs. It returns the helper
 * from CreateDbFile so callers can fill these tables.
 */
using System;

namespace EldaNia.Data {
    public class ExportData {
        /// <summary>
        ///     新建数据库
        /// </summary>
        public static SQLiteHelper New(string dbPath) {
            var sql = SQLiteHelper.CreateDbFile(dbPath);
            // Columns are declared as one comma-separated string of name and type pairs; SQLite
            // accepts type names such as Number and Date and gives them a type affinity.
            sql.NewTable("Info", "CreatedDate Date,Cinema4D TEXT, NGon_Count Number, NGon_Points Number,Corner_Number Number,Corner_Points Number");
            #region Poly_Mesh
            sql.NewTable("Poly_Mesh",
                         "PolyID Number,MeshName TEXT,Material_ID Number");
            #endregion

            #region Poly_Channel
            sql.NewTable("Poly_Channel",
                         "Channel_ID Number,MatIDs TEXT");
            #endregion
            #region Mesh

            sql.NewTable("Corner_Vertices",
                         "PolyID Number,Index Number,Vert_X Number,Vert_Y Number,Vert_Z Number");

            sql.NewTable("NGon_List",
                         "Index Number,NGon_ID Number");

            sql.NewTable("Corner_Normals",
                         "PolyID Number,Vert_X Number,Vert_Y Number,Vert_Z Number");

            sql.NewTable("Corner_UVs",
                         "PolyID Number,UV_X Number,UV_Y Number");
            #endregion

            return sql;
        }
    }
}
