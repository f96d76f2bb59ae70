using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace EldaNia.Data
{
    /// <summary>One SQLite file: its tables, and batches that run in one transaction.</summary>
    public class SQLiteHelper
    {
        readonly SqliteConnection connection;
        SqliteTransaction transaction;

        SQLiteHelper(string path)
        {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            connection.Open();
        }

        /// <summary>Creates the file and returns a helper on it.</summary>
        public static SQLiteHelper CreateDbFile(string path) => new SQLiteHelper(path);

        /// <summary>Columns are "Name Type" pairs split by commas; names are quoted, as some (Index) are SQL keywords.</summary>
        public void NewTable(string name, string columns)
        {
            var quoted = columns.Split(',').Select(c => c.Trim().Split(new[] { ' ' }, 2)).Select(c => "\"" + c[0] + "\" " + c.ElementAtOrDefault(1));
            Run("CREATE TABLE \"" + name + "\" (" + string.Join(",", quoted) + ")");
        }

        /// <summary>
        /// Runs the list in one transaction: all or nothing. Mesh.WriteData's command lines become
        /// rows of ExportData's mesh tables, with their numbers read back in the current culture;
        /// every other entry runs as the SQL it is.
        /// </summary>
        public void ExecuteNonQueryBatch(List<string> list)
        {
            try
            {
                using (transaction = connection.BeginTransaction())
                {
                    int poly = 0, vert = 0;
                    foreach (string line in list)
                    {
                        string[] p = line.Split(' ');
                        switch (p[0])
                        {
                            case "CreatePoly":
                                int from = line.IndexOf(" -newname \"") + 11, to = line.LastIndexOf("\" -matid ");
                                poly = int.Parse(p[2]);
                                vert = 0;
                                Run("INSERT INTO Poly_Mesh (PolyID,MeshName,Material_ID) VALUES (@0,@1,@2)", poly, line.Substring(from, to - from), int.Parse(p.Last()));
                                break;
                            case "MeshVertSet":
                                Run("INSERT INTO Corner_Vertices (PolyID,\"Index\",Vert_X,Vert_Y,Vert_Z) VALUES (@0,@1,@2,@3,@4)", int.Parse(p[2]), vert++, float.Parse(p[4]), float.Parse(p[5]), float.Parse(p[6]));
                                break;
                            case "MeshFaceSet":
                                Run("INSERT INTO NGon_List (\"Index\",NGon_ID) VALUES (@0,@1)", int.Parse(p[2]), poly);
                                break;
                            case "MeshNormalSet":
                                Run("INSERT INTO Corner_Normals (PolyID,Vert_X,Vert_Y,Vert_Z) VALUES (@0,@1,@2,@3)", int.Parse(p[2]), float.Parse(p[4]), float.Parse(p[5]), float.Parse(p[6]));
                                break;
                            case "MeshUVSet":
                                Run("INSERT INTO Corner_UVs (PolyID,UV_X,UV_Y) VALUES (@0,@1,@2)", int.Parse(p[2]), float.Parse(p[4]), float.Parse(p[5]));
                                break;
                            default:
                                Run(line);
                                break;
                        }
                    }
                    transaction.Commit();
                }
            }
            finally
            {
                transaction = null;
            }
        }

        public void CloseDb() => connection.Close();

        void Run(string sql, params object[] values)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Transaction = transaction;
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }
    }
}
