using System.IO;
using SQLite;

namespace GalteNo.Configurations;

public static class Constants
{
    public const string DatabaseFilename = "GalteNo.db3";
    
    public const string AppVersion = "1.4.6";

    public const int ApplicationVersionCompatibility = 240413;

    public const string ApplicationVersionCompatibilityString = "24.04.13a";

    public const SQLiteOpenFlags Flags =
        // open the database in read/write mode
        SQLiteOpenFlags.ReadWrite |
        // create the database if it doesn't exist
        SQLiteOpenFlags.Create |
        // enable the shared cache
        SQLiteOpenFlags.SharedCache;

    /// <summary>
    /// Resolved on every read. It joins the app's private data directory with DatabaseFilename, so
    /// the database file stays in per-app storage.
    /// </summary>
    public static string DatabasePath
    {
        get
        {
            return Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, DatabaseFilename);
        }
    }
}
