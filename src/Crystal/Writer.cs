using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// Simple write utility class
    /// </summary>
    public class Writer
    {
        /// <summary>
        /// Dir always ends with a separator, so GetPath can append a bare filename to it.
        /// </summary>
        public string Dir { get; private set; }
        /// <summary>
        /// These are the paths this instance has written; DeleteFiles removes only these. A file
        /// written twice is listed twice, and the second delete finds nothing.
        /// </summary>
        private List<string> Paths = new List<string>();
        private string Subfolder = "Logs";
        private char Sep = Path.DirectorySeparatorChar;
        private bool Hidden;

        /// <summary>
        /// An empty or null subfolder falls back to "Logs", so Dir is never the bare working
        /// directory.
        /// </summary>
        public Writer(string subfolder = "", bool hidden = false)
        {
            // Set the dir subfolder
            if (string.IsNullOrEmpty(subfolder)) Subfolder = "Logs";
            else Subfolder = subfolder;

            // Set the logs dir
            Dir = Directory.GetCurrentDirectory() + Sep + (string.IsNullOrEmpty(Subfolder) ? string.Empty : Subfolder + Sep);

            // Hidden files
            Hidden = hidden;
        }

        /// <summary>
        /// Writes a new file with certain contens
        /// </summary>
        /// <param name="filename">The name of the file</param>
        /// <param name="contents">The contens of the file</param>
        /// <returns>The path of the file</returns>
        public string WriteFile(string filename, string contents)
        {
            // Getting the path
            string path = GetPath(filename);

            // A hidden file is unhidden before it is opened, and the write is made on that basis.
            try
            {
                // Unhide the file to modify it
                if (IsFileHidden(path)) HideFile(path, false);
                // Write it
                using (StreamWriter writer = new StreamWriter(path))
                {
                    // Writing
                    writer.WriteLine(contents);
                    // Adding the path to the list of files we create
                    Paths.Add(path);

                    // Hide it if we set it so
                    if (Hidden) HideFile(path, true);
                    // Log
                    LogWrap.Log(LogCat.Crystal, string.Format("Wrote {0}file {1}", (Hidden ? "hidden " :string.Empty), path));
                }
            }
            // In use
            catch (IOException)
            {
                // An IOException is taken to mean the file is open elsewhere; the path is still
                // returned even though nothing was written.
                LogWrap.LogError("Please close the file and try again - " + path);
            }
            catch (Exception ex)
            {
                LogWrap.LogError(ex.ToString());
            }

            // The path is returned whether or not the write succeeded, so callers can't use it as
            // proof that the file exists.
            return path;
        }

        /// <summary>
        /// Serializes a file
        /// </summary>
        /// <param name="filename">The name of the file</param>
        /// <param name="obj">The object to serialize</param>
        /// <returns>The path of the serialized file</returns>
        public string SerializeFile(string filename, object obj)
        {
            // The path stays empty if serializing throws before WriteFile runs, so an empty return
            // means nothing was written.
            string path = string.Empty;

            try
            {
                // Serializing the object
                using (MemoryStream stream = new MemoryStream())
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(stream, obj);

                    // The bytes are stored as Base64 so they can go through the text writer;
                    // WriteLine adds a newline after them, and a reader has to trim it before
                    // decoding.
                    string objSerialized = Convert.ToBase64String(stream.ToArray());

                    path = WriteFile(filename, objSerialized);
                }
            }
            catch (Exception ex)
            {
                LogWrap.LogError(ex.ToString());
            }

            return path;
        }

        /// <summary>
        /// Gets the directory plus the filename
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <returns>Directory plus filename</returns>
        private string GetPath(string filename)
        {
            string path = Dir + filename;

            // If dir does not exists, we create one
            try
            {
                // Failure to create the folder is only logged; the path is still returned and the
                // write that follows will fail inside WriteFile's own catch.
                if (!Directory.Exists(Dir))
                {
                    Directory.CreateDirectory(Dir);
                    LogWrap.Log(LogCat.Crystal, "Created path " + Dir);
                }
            }
            catch (Exception ex)
            {
                LogWrap.LogError(ex.ToString());
            }

            return path;
        }

        /// <summary>
        /// Checks if a file is hidden
        /// </summary>
        /// <param name="path">Path of the file</param>
        /// <returns>True/False</returns>
        private bool IsFileHidden(string path)
        {
            bool hidden = false;

            try
            {
                // A missing file counts as not hidden, so the first write skips the unhide step.
                if (File.Exists(path))
                    hidden = (File.GetAttributes(path) & FileAttributes.Hidden) == FileAttributes.Hidden;
            }
            catch (Exception ex)
            {
                // Unlike the other helpers, this one logs a failure as a plain message, not an
                // error, and then reports the file as not hidden.
                Debug.Log(ex.ToString());
            }

            return hidden;
        }

        /// <summary>
        /// Hides/Unhides a file
        /// </summary>
        /// <param name="path">File path</param>
        /// <param name="hide">Hide/Unhide</param>
        private void HideFile(string path, bool hide)
        {
            try
            {
                if (File.Exists(path))
                {
                    // Only the Hidden flag is toggled; the file's other attributes are kept.
                    if (hide) File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.Hidden);
                    else File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.Hidden);
                }
            }
            catch (Exception ex)
            {
                LogWrap.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// Deletes all files beloging to this file handler instance
        /// </summary>
        public void DeleteFiles()
        {
            foreach(string path in Paths)
            {
                // Unhide it
                try
                {
                    if (File.Exists(path))
                    {
                        // The file is unhidden before File.Delete is called.
                        HideFile(path, false);
                        File.Delete(path);
                        LogWrap.Log(LogCat.Crystal, "Deleted file " + path);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one file is logged and the loop goes on to the next.
                    LogWrap.LogError(ex.ToString());
                }
            }
        }
    }
}
