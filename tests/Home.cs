/*
 * Rebuilds the program's working folder before each test. Reset makes the folders, copies the icon
 * and picture from beside the test assembly, deletes the log and the database, rebuilds the
 * database from the schema script and clears the Program statics the windows read. Sql runs one
 * statement with positional parameters against that database.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;

/// <summary>
/// The program's folder as its build leaves it, at the test host's startup path: a fresh
/// database made from the schema, the folders and the pictures.
/// </summary>
static class Home
{
    public static string Dir { get { return Application.StartupPath; } }
    /// <summary>
    /// Folder of the test assembly, where the schema script and the pictures sit. It is read
    /// through the CodeBase URI so the result is a plain file path.
    /// </summary>
    static string Here { get { return Path.GetDirectoryName(new Uri(typeof(Home).Assembly.CodeBase).LocalPath); } }

    public static void Reset(string lastcom = "")
    {
        Directory.SetCurrentDirectory(Dir);
        foreach (string d in new[] { "Archive", "Projects", "Images", "ExportData" })
            Directory.CreateDirectory(Path.Combine(Dir, d));
        foreach (string f in new[] { "icon.ico", "podl.bmp" })
            File.Copy(Path.Combine(Here, f), Path.Combine(Dir, f), true);
        File.Delete(Path.Combine(Dir, "FileInf.log"));
        File.Delete(Path.Combine(Dir, "Scad_base.mdb"));
        // The database file was just deleted, so the connection Sql opens creates it empty before
        // the schema script runs.
        Sql(File.ReadAllText(Path.Combine(Here, "Scad_base.sql")));
        Sql("UPDATE login SET lastcom = ?", lastcom);
        NorteNo.Program.Dev.Clear();
        NorteNo.Program.speedZ = 500;
        NorteNo.Program.ActivePort = "";
        NorteNo.Program.startFORM = false;
    }

    public static object Sql(string text, params object[] args)
    {
        using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(Dir, "Scad_base.mdb")))
        {
            c.Open();
            SqliteCommand cm = new SqliteCommand(text, c);
            // Arguments bind in order to the ? marks. The first column of the first row comes
            // back, or null when there is none.
            foreach (object a in args) cm.Parameters.Add(new SqliteParameter { Value = a });
            return cm.ExecuteScalar();
        }
    }
}
