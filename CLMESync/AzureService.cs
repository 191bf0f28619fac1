/*
 * Wraps Azure blob storage calls for the sync: it opens a container from a SAS URI, lists its
 * block blobs, downloads a blob to disk in ranges checked against a server MD5, and uploads a
 * local file. Each method catches its own exceptions and reports the outcome through the shared
 * static SuccessStatus, which the caller reads after the call. Because that status is one static
 * value, each call overwrites the result of the one before it.
 */
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CLMESync
{
    public static class AzureService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set only by ListBlobs, and only when listing fails; other failures are logged but leave
        /// this unchanged.
        /// </summary>
        public static string LastErrorMessage { get; private set; }
        /// <summary>
        /// Starts as ConnectionError, so the status reads as failed until some call succeeds.
        /// </summary>
        public static SASSuccessCode SuccessStatus { get; set; } = SASSuccessCode.ConnectionError;

        public static CloudBlobContainer GetContainer(SyncGroup group)
        {
            try
            {
                // A blank SAS returns null without touching SuccessStatus, so the status still
                // holds the previous call's result.
                if (string.IsNullOrWhiteSpace(group.SAS))
                {
                    return null;
                }
                else
                {
                    CloudBlobContainer container = new CloudBlobContainer(new Uri(group.SAS));
                    // FetchAttributes makes a round trip to the service, so an expired or wrong
                    // SAS fails here and lands in the catch, not on a later call.
                    container.FetchAttributes();
                    SuccessStatus = SASSuccessCode.Success;
                    return container;
                }


            }
            catch (Exception ex)
            {
                logger.Error("Connection error retrieving container: " + ex.ToString());
                SuccessStatus = SASSuccessCode.ConnectionError;
                return null;
            }
        }
        public static List<CloudBlockBlob> ListBlobs(string sas = null)
        {
            List<CloudBlockBlob> blobCollection = new List<CloudBlockBlob>();
            try
            {
                CloudBlobContainer container = null;
                if (sas != null) container = new CloudBlobContainer(new Uri(sas));
                // Flat listing (second argument true) returns blobs inside virtual folders
                // directly instead of as directory entries, so nested files are included.
                foreach (IListBlobItem item in container.ListBlobs(null, true))
                {
                    // The exact type check keeps only block blobs; page and append blobs and any
                    // other item types are skipped.
                    if (item.GetType() == typeof(CloudBlockBlob))
                    {
                        blobCollection.Add((CloudBlockBlob)item);
                    }
                }

                SuccessStatus = SASSuccessCode.Success;

            }
            catch (Exception ex)
            {
                logger.Error("Connection error listing blobs");
                SuccessStatus = SASSuccessCode.ConnectionError;
                LastErrorMessage = ex.Message;
            }

            // On an error this returns whatever was gathered before the error, possibly
            // nothing. Check SuccessStatus to tell a failed listing from an empty one.
            return blobCollection;
        }

        /// <summary>
        /// Works the same way as DownloadItemChunked but in 128 KB ranges: a 300 KB blob takes 128,
        /// 128, then 44 KB.
        /// </summary>
        internal static bool DownloadItemChunkedBACKUP(SyncItem item)
        {
            try {
                int chunkSize = 128 * 1024; // 128KB
                long blobRemainingBytes = item.Blob.Properties.Length;
                long offset = 0;
                // The old file is deleted first because FileMode.OpenOrCreate does not truncate: a
                // longer stale file would keep its tail past the new length and fail the MD5
                // check.
                if(File.Exists(item.LocalPath))
                {
                    File.Delete(item.LocalPath);
                }
                do
                {


                    long bytesRead = Math.Min(chunkSize, blobRemainingBytes);

                    byte[] blobChunkContent = new byte[bytesRead];
                    using (MemoryStream stream = new MemoryStream())
                    {
                        if (bytesRead > 0) item.Blob.DownloadRangeToStream(stream, offset, bytesRead); // chunk to MemoryStream
                        stream.Position = 0;
                        stream.Read(blobChunkContent, 0, blobChunkContent.Length);
                        using (FileStream fs = new FileStream(item.LocalPath, FileMode.OpenOrCreate))
                        {
                            // The file is reopened for each chunk, so seeking to the running
                            // offset is what places each chunk after the one before it.
                            fs.Position = offset;
                            fs.Write(blobChunkContent, 0, blobChunkContent.Length);
                        }
                    }
                    offset += bytesRead;
                    blobRemainingBytes -= bytesRead;
                } while (blobRemainingBytes > 0);

                // Compares the written file's hash with the hash recorded from the server; on a
                // mismatch the file is removed so no mismatched copy stays at LocalPath.
                if(Services.MD5Service.GetMD5Hash(item.LocalPath) != item.MD5Server)
                {
                    File.Delete(item.LocalPath);
                    logger.Error("Download incomplete: " + item.LocalPath );
                    SuccessStatus = SASSuccessCode.ConnectionError;
                    return false;
                }
                
                SuccessStatus = SASSuccessCode.Success;
                return true;
            } catch {
                logger.Error("Connection error downloading item: " + item.LocalPath);
                SuccessStatus = SASSuccessCode.ConnectionError;
                return false;
            }
            
        }
        /// <summary>
        /// Downloads in 256 KB ranges, writing each one at its offset. A 600 KB blob takes 3
        /// ranges: 256, 256, then 88 KB. The do-while runs at least once: for a zero-length blob it
        /// downloads no range and only creates the empty file.
        /// </summary>
        internal static bool DownloadItemChunked(SyncItem item)
        {
            try {
            int chunkSize = 256 * 1024; // 256KB
            long blobRemainingBytes = item.Blob.Properties.Length;
            long offset = 0;
            // Deleted first because OpenOrCreate would keep any bytes of an older, longer file
            // beyond the new blob's length.
            if(File.Exists(item.LocalPath))
                {
                    File.Delete(item.LocalPath);
                }
            do
            {

                long bytesRead = Math.Min(chunkSize, blobRemainingBytes);

                byte[] blobChunkContent = new byte[bytesRead];
                using (MemoryStream stream = new MemoryStream())
                {
                    if (bytesRead > 0) item.Blob.DownloadRangeToStream(stream, offset, bytesRead); // chunk to MemoryStream
                    stream.Position = 0;
                    stream.Read(blobChunkContent, 0, blobChunkContent.Length);
                    using (FileStream fs = new FileStream(item.LocalPath, FileMode.OpenOrCreate))
                    {
                        // Each pass opens a fresh FileStream, so the position must be set to the
                        // offset for the chunk to land in place.
                        fs.Position = offset;
                        fs.Write(blobChunkContent, 0, blobChunkContent.Length);
                    }
                }
                offset += bytesRead;
                blobRemainingBytes -= bytesRead;
            } while (blobRemainingBytes > 0);

            // A mismatch means the bytes on disk differ from the server copy; the file is deleted
            // and the call counts as a connection error.
            if(Services.MD5Service.GetMD5Hash(item.LocalPath) != item.MD5Server)
            {
                File.Delete(item.LocalPath);
                logger.Error("Download incomplete: " + item.LocalPath );
                SuccessStatus = SASSuccessCode.ConnectionError;
                return false;
            }
                
            SuccessStatus = SASSuccessCode.Success;
            return true;
            } catch {
                logger.Error("Connection error downloading item: " + item.LocalPath);
                SuccessStatus = SASSuccessCode.ConnectionError;
                return false;
            }
            
        }
        /// <summary>
        /// Uploads LocalPath to the item's blob, then stamps the container with a modified time so
        /// other clients can see that something changed.
        /// </summary>
        internal static bool UploadItem(SyncItem item, CloudBlobContainer container)
        {
            try
            {
                // Items without a blob reference get one at BlobPath in the given container; an
                // existing reference is used as it is.
                if(item.Blob == null)
                {
                    item.Blob = container.GetBlockBlobReference(item.BlobPath);
                }
                item.Blob.UploadFromFile(item.LocalPath);
                item.ExistsServer = true;
                // The server hash is taken from the local hash rather than read back, so the item
                // now counts as in step without another request.
                item.MD5Server = item.MD5Local;
                // The "s" format is the sortable yyyy-MM-ddTHH:mm:ss form in UTC; SetMetadata then
                // writes the container's metadata to the service.
                container.Metadata["modified"] = DateTime.UtcNow.ToString("s");
                container.SetMetadata();
                SuccessStatus = SASSuccessCode.Success;
                return true;
            } catch(Exception ex)
            {
                logger.Error("Connection error uploading item: " + item.LocalPath);
                Console.WriteLine(ex.Message);
                SuccessStatus = SASSuccessCode.ConnectionError;
                return false;
            }
           
        }
    }
}
