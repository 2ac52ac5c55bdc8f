/*
 * Models update data as a versioned list of groups. Each group carries its own version, its
 * supported device names and its files, and each file pairs a remote path with a local file name.
 */
using System;
using System.Collections.Generic;

namespace comet
{
    public class UpdateList
    {
        public string Version { get; set; }
        public List<UpdateGroup> Groups { get; set; }

        /// <summary>
        /// Creates an empty list so Groups is never null on a new instance; UpdateGroup does the
        /// same for SupportedDevices and Files.
        /// </summary>
        public UpdateList()
        {
            Groups = new List<UpdateGroup>();
        }
    }

    public class UpdateGroup
    {
        public string GroupName { get; set; }
        public string Version { get; set; }
        public List<string> SupportedDevices { get; set; }
        public List<UpdateFile> Files { get; set; }

        public UpdateGroup()
        {
            SupportedDevices = new List<string>();
            Files = new List<UpdateFile>();
        }
    }

    public class UpdateFile
    {
        public string RemotePath { get; set; }
        public string LocalFileName { get; set; }
    }
}
