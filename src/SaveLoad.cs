using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

[Serializable()]
public class SaveLoad {

    public SaveLoad() { }

    /// <summary>
    /// True only when the file existed and was deleted; a missing file returns false without a
    /// warning.
    /// </summary>
    public static bool DeleteFile(string filename) {
        if ( File.Exists(filename) ) {
            try {
                File.Delete(filename);
                return true;
            }
            catch ( Exception ex ) {
                Debug.LogWarning("Save.DeleteFile(): Failed to delete file " + filename + " (Reason: " + ex + ")");
                return false;
            }
        }
        else {
            return false;
        }
    }

    // Save any serializable object to a file
    public static bool SaveFile(string filename, object obj) {
        try {
            // FileMode.Create overwrites an existing file rather than appending to it.
            using (Stream stream = File.Open(filename, FileMode.Create)) { // closed also when the object can't be serialized
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Serialize(stream, obj);
            stream.Close();
            }
            return true;
        }
        catch ( Exception ex ) {
            Debug.LogWarning("SaveLoad.SaveFile(): Failed to serialize object to a file " + filename + " (Reason: " + ex + ")");
            return false;
        }
    }

    // Load any serializable object from a file
    // The object is deserialized into an "object" so it must be casted.  I.e.:
    // MyObject obj = (MyObject)SaveLoad.LoadFile("filename");
    // NULL is returned if the file does not exist
    public static object LoadFile(string filename) {
        try {
            object obj = null;
            // A missing file is not an error; it returns null without a warning.
            if ( File.Exists(filename) ) {
                using (Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read)) { // closed also when the file is unreadable, so it can be saved over
                BinaryFormatter bFormatter = new BinaryFormatter();
                bFormatter.Binder = new SavedFileBinder(); // builds only the saved classes, never a type that a file names
                obj = bFormatter.Deserialize(stream);
                stream.Close();
                }
            }
            return obj;
        }
        catch ( Exception ex ) {
            Debug.LogWarning("SaveLoad.LoadFile(): Failed to deserialize a file " + filename + " (Reason: " + ex + ")");
            return null;
        }
    }
}
