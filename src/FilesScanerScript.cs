using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class FilesScanerScript
{
    private static readonly string[] AudioExtensions = { ".mp3", ".ogg", ".wav" };
    private static List<string> _files = new List<string>();

    /// <summary>
    /// The existing folders named in SECONDARY_STORAGE (':'-separated, as Android sets it), or null
    /// when there are none.
    /// </summary>
    public static List<string> FindSdCard()
    {
        var paths = (Environment.GetEnvironmentVariable("SECONDARY_STORAGE") ?? "").Split(':').Where(Directory.Exists).ToList();
        return paths.Count > 0 ? paths : null;
    }

    /// <summary>
    /// Adds the audio files under the folder, with its subfolders, to the list and returns it.
    /// </summary>
    public static List<string> DirSearch(string folder)
    {
        _files.AddRange(Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
            .Where(f => AudioExtensions.Contains(Path.GetExtension(f).ToLower())));
        return _files;
    }

    public static void ClearList()
    {
        _files.Clear();
    }
}
