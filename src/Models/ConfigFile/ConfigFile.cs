/*
 * Keeps a configuration file as a zip archive held in memory. Named entries are written and read
 * as bytes or UTF-8 text, and the configurator config lives in a fixed entry. GetBytes closes the
 * archive to produce the file content, so calls must end with GetBytes or WriteTo; the archive
 * cannot be used after it is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using JalsaLix.Models.Configurator.Config;

namespace JalsaLix.Models.ConfigFile
{
    public class ConfigFile
    {
        const string CONFIGURATOR_FILE_NAME = "configurator.conf";

        ZipArchive zip;
        MemoryStream memoryStream;

        public ConfigFile()
        {
            memoryStream = new MemoryStream();
            // The stream is left open when the archive is disposed, so GetBytes can still read it.
            zip = new ZipArchive(memoryStream, ZipArchiveMode.Update, true);
        }

        public ConfigFile(byte[] data)
        {
            memoryStream = new MemoryStream();
            // Copying into an expandable stream lets update mode write to it; a MemoryStream over
            // the byte array itself could not grow.
            new MemoryStream(data).CopyTo(memoryStream);

            try
            {
                zip = new ZipArchive(memoryStream, ZipArchiveMode.Update, true);
            }
            catch (Exception)
            {
                // File is not a .conf file. E.g. readed from some directory but not selected via file selector.
                memoryStream = new MemoryStream();
                // Unreadable data yields an empty archive, so every later read returns null.
                zip = new ZipArchive(memoryStream, ZipArchiveMode.Update, true);
            }
        }

        public static ConfigFile ReadFrom(string filePath)
        {
            return new ConfigFile(File.ReadAllBytes(filePath));
        }

        public void SetFromString(string filename, string content)
        {
            SetFile(filename, Encoding.UTF8.GetBytes(content));
        }

        public string GetFromString(string filename)
        {
            var data = GetFile(filename);
            if (data == null)
            {
                return null;
            }
            return Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Returns null when the entry is missing or its content does not parse.
        /// </summary>
        public Config GetConfiguratorConfig()
        {
            var file = GetFile(CONFIGURATOR_FILE_NAME);
            if (file == null)
            {
                return null;
            }
            var config = Config.ParseFromBytes(file);
            if (!config.IsParsable())
            {
                return null;
            }
            return config;
        }

        public void SetConfiguratorFile(byte[] data)
        {
            SetFile(CONFIGURATOR_FILE_NAME, data);
        }

        public void SetFile(string filename, byte[] data)
        {
            // An entry of the same name is replaced, so GetFile reads the new content; the new entry
            // uses the fastest compression.
            zip.GetEntry(filename)?.Delete();
            using (Stream entryStream = zip.CreateEntry(filename, CompressionLevel.Fastest).Open())
            {
                using (var ms = new MemoryStream(data))
                {
                    ms.CopyTo(entryStream);
                }
            }
        }

        public byte[] GetFile(string filename)
        {
            foreach (var entry in zip.Entries)
            {
                // Matches on the entry's file name without its folder path and returns the first
                // match.
                if (!entry.Name.Equals(filename))
                {
                    continue;
                }
                using (Stream entryStream = entry.Open())
                {
                    using (var ms = new MemoryStream())
                    {
                        entryStream.CopyTo(ms);
                        return ms.ToArray();
                    }
                }
            }
            return null;
        }

        public byte[] GetBytes()
        {
            // Disposing writes the archive's closing data into the stream, so the bytes are
            // complete only after this.
            zip.Dispose();
            return memoryStream.ToArray();
        }

        public void WriteTo(string filePath)
        {
            File.WriteAllBytes(filePath, GetBytes());
        }
    }
}
