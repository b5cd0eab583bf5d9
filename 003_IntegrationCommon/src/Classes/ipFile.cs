/*
 * Data contract carrying one file's name, full path, directory, timestamp and raw byte content, so
 * a whole file can pass through serialization as one object.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace IntegrationCommon.Classes
{
    [DataContract]
    public class ipFile
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string FullPath { get; set; }

        [DataMember]
        public string Directory { get; set; }

        [DataMember]
        public DateTime FileDate { get; set; }

        [DataMember]
        public byte[] FileSource { get; set; }
    }
}
