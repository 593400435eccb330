/*
 * Keeps a persisted list of recently opened file paths, shared through one lazily created
 * instance. The list is stored oldest first in a JSON file in the user's application data folder,
 * loaded once by the constructor and rewritten completely after every Append.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using JalsaLix.Models.Utilities;

namespace JalsaLix.Models.Storage
{
    public class RecentFiles
    {
        private static RecentFiles _instance = null;

        public static RecentFiles GetInstance()
        {
            if (_instance == null)
            {
                _instance = new RecentFiles();
            }
            return _instance;
        }

        private List<string> _list = new List<string>();

        private Storage _storage;

        private RecentFiles()
        {
            _storage = Storage.CreateInUserStorage("RecentFiles");
            string data = _storage.Read();
            if (data != null)
            {
                _list = (List<string>)JSON.Parse(new DataContractJsonSerializer(typeof(List<string>)), data);
            }
        }

        /// <summary>
        /// Returns a copy reversed to newest first, so callers cannot change the stored order.
        /// </summary>
        public List<string> Get()
        {
            List<string> reversed = new List<string>();
            reversed.AddRange(_list);
            reversed.Reverse();
            return reversed;
        }

        public void Append(string filePath)
        {
            // A path already in the list is moved to the end instead of being added twice; once
            // the list exceeds 50 entries, the oldest entry at index 0 is dropped.
            if (_list.Where(x => x == filePath).FirstOrDefault() != null)
            {
                _list.Remove(filePath);
            }
            _list.Add(filePath);
            if (_list.Count > 50)
            {
                _list.RemoveAt(0);
            }
            _storage.Write(JSON.Stringify(new DataContractJsonSerializer(typeof(List<string>)), _list));
        }
    }
}
