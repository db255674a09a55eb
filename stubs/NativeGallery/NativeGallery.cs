// Stand-in for "Native Gallery for Android & iOS" (NativeGallery): saving a picture into the phone's gallery.
// The gallery here is a folder: Application.DataFolder/Album/<album>/<fileName>.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public delegate void MediaSaveCallback(bool success, string path);

    /// <summary>Copies the file into the album and calls back with the saved copy's path (null on failure).</summary>
    public static void SaveImageToGallery(string existingMediaPath, string album, string filename, MediaSaveCallback callback)
    {
        string dir = Path.Combine(Application.DataFolder, "Album", album);
        string target = Path.Combine(dir, filename);
        try
        {
            Directory.CreateDirectory(dir);
            File.Copy(existingMediaPath, target, true);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            Engine.Output("[gallery] save failed: " + e.Message);
            callback(false, null);
            return;
        }
        Engine.Output("[gallery] saved " + target);
        callback(true, target);
    }
}
