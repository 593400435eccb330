/*
 * Reads and writes a single text file, replacing its whole content on every write.
 * CreateInUserStorage places it in the roaming application data folder as name plus ".json", and
 * Read returns null while the file does not exist yet.
 */
using System;
using System.IO;

namespace JalsaLix.Models.Storage
{
    public class Storage
    {
        private string _filePath;

        public Storage(string filePath)
        {
            _filePath = filePath;
        }

        public static Storage CreateInUserStorage(string name)
        {
            return new Storage(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                name + ".json"
            ));
        }

        public string Read()
        {
            if (File.Exists(_filePath))
            {
                return File.ReadAllText(_filePath);
            }
            return null;
        }

        public void Write(string data)
        {
            File.WriteAllText(_filePath, data);
        }
    }
}
