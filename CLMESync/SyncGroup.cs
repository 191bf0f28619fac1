/*
 * Holds one container's sync state: its local folder, access string and expiry, the SyncItems
 * matched to its blobs, and the server's modified stamp read from container metadata. SyncEngine
 * compares LastModifiedTime with PrevLastModifiedTime to decide whether to list the blobs again.
 */
using Microsoft.WindowsAzure.Storage.Blob;
using System;
using System.Collections.Generic;

namespace CLMESync
{
    public class SyncGroup
    {
        public List<SyncItem> SyncItems { get; set; } = new List<SyncItem>();

        public string SAS { get; set; }
        public DateTimeOffset ExpiryTime { get; set; }
        public string RootFolder { get; set; }  // C:\TMS_Lang\TMS_Download|Admin|2019|TMS_Song
        public string SubFolder { get; set; }  // "Gui"

        public DateTimeOffset PrevLastModifiedTime { get; set; }

        // Given time in server is based on UTC
        public DateTimeOffset? LastModifiedTime
        {
            get
            {
                // Returns MinValue marked as UTC when there is no container, no "modified"
                // metadata, or a value that fails to parse. Despite the nullable type, it never
                // returns null.
                DateTime dt = DateTime.MinValue;
                try
                {
                    if (Container != null)
                        dt = DateTime.Parse(Container.Metadata["modified"]);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
            }
        }

        // Defaults
        public CloudBlobContainer Container { get; set; }
        public SyncDirection Direction { get; set; } = SyncDirection.DownloadOnly;
        public bool Enabled { get; set; } = true;
        public bool ServerHasChanged { get; internal set; } = false;

    }

    public enum SyncDirection
    {
        Bidirectional,
        DownloadOnly,
        UploadOnly
    }
}
