/*
 * Pairs one local file with its blob. It keeps both MD5 strings and the last seen write time, so a
 * pass can skip rehashing unchanged files.
 */
using Microsoft.WindowsAzure.Storage.Blob;
using System;

namespace CLMESync
{
    public class SyncItem
    {
        public CloudBlockBlob Blob { get; set; }
        public string LocalPath { get; set; }
        public string BlobPath { get; set; }
        public string MD5Local { get; set; }
        public string MD5Server{ get; set; }
        public DateTimeOffset ModifiedLocal { get; set; }
        public DateTimeOffset PrevModifiedLocal { get; set; }
        public bool ExistsServer { get; set; } = false; // changed by processing list
        public bool DoHashesMatch() { return MD5Local == MD5Server; }
    }
}
