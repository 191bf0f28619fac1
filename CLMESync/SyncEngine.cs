/*
 * Keeps local CLME folders in step with blob storage containers, one SyncGroup per container, all
 * held in static state for the life of the process. Each Sync pass reads credentials from the
 * registry and renews container access through a web API when any enabled group is within an hour
 * of expiry. It then lists changed containers into SyncItems and compares each item's local file
 * and server MD5 to choose download, upload or nothing. Group order in the list matters, because
 * RenewSAS assigns access by index. Results reach callers through SuccessStatus, ModifiedFlag and
 * StudentsDidChange after the pass.
 */
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using CLMESync.Properties;
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using CLMESync.Services;
using System.Globalization;

namespace CLMESync
{
    /// <summary>
    /// Outcome of a renewal attempt. ConnectionError also covers non-OK HTTP replies and
    /// exceptions.
    /// </summary>
    public enum SASSuccessCode
    {
        Success,
        InvalidCredentials,
        ConnectionError
    }

    public static class SyncEngine
    {
        /// <summary>
        /// Holds seven groups in a fixed order. RenewSAS assigns indices 0 to 6 to Bin, Gui,
        /// Schedule, Songs, Studies, Templates and Data, so inserting or reordering entries would
        /// give groups the wrong access.
        /// </summary>
        private static List<SyncGroup> SyncGroupList = new List<SyncGroup>();
        /// <summary>
        /// Credentials from the previous pass, compared on each Sync to detect a change of account
        /// or PIN.
        /// </summary>
        private static string prevCongID = null;
        private static string prevPIN = null;
        public static ModifiedFlag ModifiedFlag { get; set; } = new ModifiedFlag();
        /// <summary>
        /// Starts as ConnectionError. Each renewal and AzureService call in the loop overwrites it,
        /// so it reflects the last step that set it.
        /// </summary>
        public static SASSuccessCode SuccessStatus { get; set; } = SASSuccessCode.ConnectionError;
        /// <summary>
        /// Set when Students.dat is uploaded and never cleared within this class, so whoever reads
        /// it must reset it.
        /// </summary>
        public static bool StudentsDidChange { get; set; }
        public static string CongID { get; set; }
        public static string PIN { get; set; }

        /// <summary>
        /// Builds the groups once. The six download-only groups start empty and fill from listings.
        /// Data is bidirectional, and its seven files are pre-listed so they can be uploaded even
        /// before the server holds them. An exception is logged and leaves the list partly built.
        /// </summary>
        static SyncEngine()
        {
            try
            {
                // Setup SyncGroups for each container
                SyncGroupList.Add(new SyncGroup() { RootFolder = Globals.RootFolderCLME, SubFolder = "Bin",});
                SyncGroupList.Add(new SyncGroup() { RootFolder = Globals.RootFolderCLME, SubFolder = "Gui",});
                SyncGroupList.Add(new SyncGroup() { RootFolder = Globals.RootFolderCLME, SubFolder = "Schedule",});
                SyncGroupList.Add(new SyncGroup() { RootFolder = Globals.RootFolderCLME, SubFolder = "Songs" });
                SyncGroupList.Add(new SyncGroup() { RootFolder = Globals.RootFolderCLME, SubFolder = "Studies" });
                SyncGroupList.Add(new SyncGroup() { RootFolder = Globals.RootFolderCLME, SubFolder = "Templates" });
                SyncGroupList.Add(new SyncGroup() { RootFolder = Globals.RootFolderCLME, SubFolder = "Data", Direction = SyncDirection.Bidirectional,
                    SyncItems = new List<SyncItem>()
                    {
                        new SyncItem { BlobPath = "Cong.dat",      LocalPath = Path.Combine(Globals.RootFolderCLME, "Data", "Cong.dat") },
                        new SyncItem { BlobPath = "Students.dat",  LocalPath = Path.Combine(Globals.RootFolderCLME, "Data", "Students.dat") },
                        new SyncItem { BlobPath = "Calendar.dat",  LocalPath = Path.Combine(Globals.RootFolderCLME, "Data", "Calendar.dat") },
                        new SyncItem { BlobPath = "COBE.dat",      LocalPath = Path.Combine(Globals.RootFolderCLME, "Data", "COBE.dat") },
                        new SyncItem { BlobPath = "LAMMO.dat",     LocalPath = Path.Combine(Globals.RootFolderCLME, "Data", "LAMMO.dat") },
                        new SyncItem { BlobPath = "TalkHist.dat",  LocalPath = Path.Combine(Globals.RootFolderCLME, "Data", "TalkHist.dat") },
                        new SyncItem { BlobPath = "StudyHist.dat", LocalPath = Path.Combine(Globals.RootFolderCLME, "Data", "StudyHist.dat") }
                    }
                });
            }
            catch (Exception ex)
            {
                Globals.Logger.Error(ex);
            }
        }

        //**************************************************************************************************

        public static void Sync()
        {
            try
            {
                // Cleared at the start of each pass, so ModifiedFlag lists only the files
                // downloaded during this pass.
                ModifiedFlag.Reset();

                // Lookup the Data folder group
                var data = SyncGroupList.Where(x => x.SubFolder == "Data").FirstOrDefault();

                // Check Registry for new credentials
                CongID = RegistryService.GetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "SyncAccountID", "");
                // Missing values read as empty strings, and empty credentials keep Data sync
                // disabled below.
                PIN = RegistryService.GetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "SyncPIN", "");

                // If new credentials found, then reset expiry date of the Data group so we will renew next check
                if (CongID != prevCongID || PIN != prevPIN)
                {
                    Globals.Logger.Info("New credentials found");
                    // MinValue forces a renewal below. Clearing the server state of every Data
                    // item, together with setting ServerHasChanged, makes the next listing reload
                    // all items instead of keeping the old account's blobs.
                    data.ExpiryTime = DateTimeOffset.MinValue;
                    data.ServerHasChanged = true;
                    foreach (var syncItem in data.SyncItems)
                    {
                        syncItem.ExistsServer = false;
                        syncItem.MD5Server = null;
                        syncItem.Blob = null;
                    }
                    // These are recorded only after the reset, so the same credentials trigger it
                    // only once.
                    prevCongID = CongID;
                    prevPIN = PIN;
                }

                // Determine if we need to sync data
                if (CongID.Length > 0 && PIN.Length > 0 && RegistryService.GetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "SyncDataEnabled", "0") == "1")
                {
                    // Data sync needs both credentials and SyncDataEnabled set to "1". The other
                    // groups stay enabled regardless.
                    data.Enabled = true;
                }
                else
                {
                    data.Enabled = false;
                }

                // Check if any container SAS is close to expiry or has already expired
                if (SyncGroupList.Where(x => x.Enabled == true && x.ExpiryTime < DateTime.Now.AddHours(1)).Any())
                {
                    // Renew SAS for all enabled SAS
                    SASSuccessCode code = RenewSAS(SyncGroupList, CongID, PIN, data.Enabled);
                    // SAS is has been renewed
                    if (code == SASSuccessCode.Success)
                    {
                        // Renewal ran because some enabled group expires within an hour; for
                        // example, a pass at 13:45 renews a token that expires at 14:30. One
                        // request refreshes every group.
                        Globals.Logger.Info("Renewed token");
                        SuccessStatus = SASSuccessCode.Success;
                    }
                    // SAS credentials are invalid
                    else if (code == SASSuccessCode.InvalidCredentials)
                    {
                        Globals.Logger.Warn("Invalid credentials");
                        // The rejected PIN is wiped from the registry, so the next pass sees new,
                        // empty credentials and keeps Data off until a PIN is entered. Groups 0 to
                        // 5 were already renewed from the same reply.
                        RegistryService.SetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "SyncPIN", "");
                        RegistryService.SetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "SyncPrevPIN", "");
                        SuccessStatus = SASSuccessCode.InvalidCredentials;
                        data.Enabled = false;
                    }
                    // SAS Renewal has failed
                    else
                    {
                        Globals.Logger.Error("Failed to renew SAS");
                        // Only Data is switched off here; the other groups keep whatever access
                        // they already had.
                        data.Enabled = false;
                        SuccessStatus = SASSuccessCode.ConnectionError;
                    }
                }

                // Groups that have no access yet, because SAS is null before any successful
                // renewal, are left out of both loops below.
                var syncList = SyncGroupList.Where(x => x.Enabled == true && x.SAS != null).ToList();

                //**************************************************************************************************
                // LOOP thru each container performing sync
                //**************************************************************************************************

                foreach (var syncGroup in syncList) // BIN, GUI, DATA, SONG, TEMPLATE, SCHEDULE
                {
                    // Retrieve blob container
                    syncGroup.Container = AzureService.GetContainer(syncGroup);
                    // Each service call overwrites SuccessStatus, so one group's failure can be
                    // replaced by a later group's success.
                    SuccessStatus = AzureService.SuccessStatus;
                    bool loadList = false;

                    // Retrieve list of all blobs in container only if container has changed or failed items exist
                    if (SuccessStatus == SASSuccessCode.Success)
                    {
                        // The listing is skipped only when the container's modified stamp is known
                        // and unchanged since the last successful listing. A missing stamp reads
                        // as MinValue and forces a listing on every pass.
                        if (syncGroup.LastModifiedTime != DateTimeOffset.MinValue &&
                            syncGroup.LastModifiedTime == syncGroup.PrevLastModifiedTime)
                        {
                        }
                        else
                        {
                            syncGroup.ServerHasChanged = true;
                            loadList = true;
                            Globals.Logger.Info("Container (" + syncGroup.SubFolder + ") changed");
                        }

                        // Items without a blob also force a listing even when the container is
                        // unchanged. These include the pre-listed Data files and items cleared
                        // after new credentials, so a group with files absent from the server is
                        // listed on every pass.
                        if (syncGroup.SyncItems.Where(x => x.Blob == null).Any())
                        {
                            Globals.Logger.Info("Retrieving Container: " + syncGroup.SubFolder);
                            loadList = true;
                        }
                    }
                    if (loadList == true)
                    {
                        // Retrieve all blobs on server
                        List<CloudBlockBlob> blobList = AzureService.ListBlobs(syncGroup.SAS);
                        SuccessStatus = AzureService.SuccessStatus;

                        // Load blob list into SyncItems collection
                        if (SuccessStatus == SASSuccessCode.Success)
                        {
                            // A change counts as seen only once its listing came through.
                            syncGroup.PrevLastModifiedTime = (DateTimeOffset)syncGroup.LastModifiedTime;
                            // Blobs whose names end in .json never become SyncItems.
                            foreach (var blob in blobList.Where(x => !x.Name.EndsWith(".json")).ToList())
                            {
                                // Blob names may use '|' or '/' as separators; both become
                                // Path.DirectorySeparatorChar so the key matches the LocalPath
                                // strings built with Path.Combine.
                                string localPath = Path.Combine(syncGroup.RootFolder, syncGroup.SubFolder, blob.Name.Replace('|', Path.DirectorySeparatorChar)).Replace('/', Path.DirectorySeparatorChar);
                                // Rejects names whose '..' segments resolve outside the group's
                                // folder. For example, '..|Data|Cong.dat' under Bin resolves into
                                // Data and is skipped.
                                if (!IsInsideFolder(localPath, Path.Combine(syncGroup.RootFolder, syncGroup.SubFolder)))
                                {
                                    Globals.Logger.Warn("Skipping blob outside container folder: " + blob.Name);
                                    continue;
                                }
                                // Items are matched by exact string comparison on LocalPath, so
                                // letter case must agree with the pre-listed Data paths.
                                var syncItem = syncGroup.SyncItems.Find(x => x.LocalPath == localPath);
                                if (syncItem == null)
                                {
                                    syncItem = new SyncItem();
                                    syncItem.LocalPath = localPath;
                                    syncGroup.SyncItems.Add(syncItem);
                                }
                                syncItem.Blob = blob;
                                syncItem.ExistsServer = true;
                                // A blob stored without ContentMD5 gives null, which never equals
                                // a local hash.
                                syncItem.MD5Server = blob.Properties.ContentMD5;
                            }
                        }
                        else
                        {
                            // Without the listing, server files would read as missing and be
                            // overwritten by uploads, so the group sits out this pass.
                            syncGroup.Container = null;
                        }
                    }
                }

                //**************************************************************************************************
                // Compare Server to Local
                //**************************************************************************************************

                foreach (var syncGroup in syncList) // for each container; BIN, GUI, DATA
                {
                    // Don't sync if SAS had invalid credentials or the listing failed
                    if (syncGroup.Container != null)
                    {
                        // For each item the action is chosen as follows. If the file exists on
                        // both sides with different hashes, it is downloaded when the server
                        // changed this pass and the group may download; otherwise it is uploaded
                        // if the group allows it. A file that exists only locally is uploaded
                        // unless the group is download-only. A file that exists only on the server
                        // is downloaded.
                        foreach (var syncItem in syncGroup.SyncItems) // for each file in container
                        {
                            // Determine operation by comparing if each file exists, and if MD5 changed
                            if (File.Exists(syncItem.LocalPath))
                            {
                                // The file is rehashed only when its write time has moved since
                                // the last pass; an unchanged file keeps its cached MD5Local.
                                syncItem.ModifiedLocal = File.GetLastWriteTime(syncItem.LocalPath);
                                if (syncItem.ModifiedLocal != syncItem.PrevModifiedLocal)
                                    syncItem.MD5Local = MD5Service.GetMD5Hash(syncItem.LocalPath);
                                syncItem.PrevModifiedLocal = syncItem.ModifiedLocal;

                                if (syncItem.ExistsServer)
                                {
                                    if (!syncItem.DoHashesMatch())
                                    {
                                        Globals.Logger.Info("MD5 changed (" + syncItem.Blob.Name + ")");
                                        // When the hashes differ, a server change this pass wins
                                        // over the local copy. Otherwise the local copy is pushed,
                                        // so a local Data edit made in the same pass as a server
                                        // change is overwritten.
                                        if (syncGroup.ServerHasChanged && syncGroup.Direction != SyncDirection.UploadOnly)
                                        {
                                            Globals.Logger.Info("DOWNLOADING: " + syncItem.Blob.Name);
                                            // Download file
                                            if (AzureService.DownloadItemChunked(syncItem))
                                            {
                                                ModifiedFlag.SetFlag(syncItem.Blob.Name);
                                                // Adopting the server hash keeps the item matched
                                                // until next pass, when the new write time triggers
                                                // a rehash.
                                                syncItem.MD5Local = syncItem.MD5Server;
                                            }
                                            else // download failed, attempt to delete invalid file
                                            {
                                                // With the file gone, the next pass sees the item as
                                                // server-only and downloads it again. File.Delete
                                                // raises no error if the file is already missing.
                                                File.Delete(syncItem.LocalPath);
                                            }
                                        }
                                        else if (syncGroup.Direction != SyncDirection.DownloadOnly)
                                        {

                                            // Reached only for groups that are not download-only,
                                            // which here means Data, when the server has not
                                            // changed. A download-only group with a local edit and
                                            // an unchanged server does nothing.
                                            Globals.Logger.Info("UPLOADING: " + syncItem.Blob.Name);
                                            // BlobPath is set only on the pre-listed Data items,
                                            // so this flag tracks uploads of that one file.
                                            if (syncItem.BlobPath == "Students.dat")
                                                StudentsDidChange = true;
                                            // Upload file
                                            if (AzureService.UploadItem(syncItem, syncGroup.Container))
                                            {
                                                // On a failed upload MD5Server stays as it was, so
                                                // the mismatch repeats and the upload is tried again
                                                // next pass.
                                                syncItem.MD5Server = syncItem.MD5Local;
                                            }
                                        }
                                    }
                                }
                                else // local file not in list of server blobs
                                {
                                    // No listed blob maps to this path, so Blob is null here,
                                    // which is why the log uses LocalPath.
                                    Globals.Logger.Info("local file not on server: " + syncItem.LocalPath);
                                    if (syncGroup.Direction != SyncDirection.DownloadOnly)
                                    {
                                        Globals.Logger.Info("UPLOADING: " + syncItem.LocalPath);
                                        if (syncItem.BlobPath == "Students.dat")
                                            StudentsDidChange = true;
                                        // Upload file
                                        if (AzureService.UploadItem(syncItem, syncGroup.Container))
                                        {
                                            // Blob and MD5Server stay unset, so the next pass
                                            // lists the container again and compares against the
                                            // uploaded copy.
                                            syncItem.ExistsServer = true;
                                        }
                                    }
                                }
                            }
                            else // local file does not exist
                            {
                                // Items present on neither side, such as Data files missing both
                                // locally and on the server, are left alone.
                                if (syncItem.ExistsServer)
                                {
                                    Globals.Logger.Info("New server file found: " + syncItem.Blob.Name);
                                    Globals.Logger.Info("DOWNLOADING: " + syncItem.Blob.Name);

                                    // Download file
                                    if (AzureService.DownloadItemChunked(syncItem))
                                    {
                                        // MD5Local is left unset here. It is computed next pass,
                                        // because the new file's write time differs from
                                        // PrevModifiedLocal.
                                        ModifiedFlag.SetFlag(syncItem.Blob.Name);
                                    }
                                    else // download failed, attempt to delete invalid file
                                    {
                                        File.Delete(syncItem.LocalPath);
                                    }
                                }
                            }
                        }
                    }
                    // Runs even when the container is null; a change whose listing failed is seen
                    // again next pass, as PrevLastModifiedTime was not moved on.
                    syncGroup.ServerHasChanged = false;
                }
                Console.WriteLine("DONE");
            }
            catch (Exception ex)
            {
                // Any exception ends the whole pass. Later groups and items wait for the next
                // call, and state changed so far stays as it is.
                Globals.Logger.Error(ex);
            }
        }

        //**************************************************************************************************

        private static bool IsInsideFolder(string path, string folder)
        {
            // GetFullPath collapses '..' segments. The trailing separator makes a sibling folder
            // such as Bin2 fail the prefix test for Bin, and the comparison ignores case.
            string basePath = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        //**************************************************************************************************

        private static SASSuccessCode RenewSAS(List<SyncGroup> SyncList, string congid, string pin, bool dataRequired)
        {
            // Posts CongID, PIN, registration key and machine name to the sync API. On an OK reply
            // it sets the expiry and access string of each group by index.
            try
            {
                SASResponse sasResponse = null;

                    // Acquires new SAS
                    Globals.Logger.Info("logging in: " + congid + "/" + "************".Substring(Math.Min(pin.Length, 12)));
                    // The login log above prints asterisks in place of the PIN, 12 minus its
                    // length: for example, 8 for a 4-character PIN and none from 12 characters on.
                    string regkey = RegistryService.GetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "RegistrationKey", "");
                    string machinename = Environment.MachineName;

                    string json;
                    // The two request bodies differ only in nodata, which is true when Data access
                    // is not wanted.
                    if (dataRequired)
                        json = "{ \"congid\":\"" + congid + "\", \"nodata\":" + "false" + ", \"pin\":\"" + pin + "\", \"regkey\":\"" + regkey + "\", \"machinename\":\"" + machinename + "\" }";
                    else
                        json = "{ \"congid\":\"" + congid + "\", \"nodata\":" + "true" + ", \"pin\":\"" + pin + "\", \"regkey\":\"" + regkey + "\", \"machinename\":\"" + machinename + "\" }";
                    using (var content = new StringContent(json, Encoding.UTF8, "application/json"))
                    {
                        using (var client = new HttpClient())
                        {
                            // Timeout after 30 seconds for a connection
                            client.Timeout = new TimeSpan(0, 0, 30);
                            // This setting is process-wide and allows TLS 1.0 through 1.2 before
                            // the request is sent.
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                            // .Result blocks until the reply arrives or the 30-second timeout
                            // throws, and the outer catch turns a timeout into ConnectionError.
                            HttpResponseMessage response = client.PostAsync("https://sync-api.example/api/Sync", content).Result;
                            Globals.Logger.Info("response: " + response.StatusCode.ToString());
                            var responseJson = response.Content.ReadAsStringAsync().Result;
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                            // Convert json to class SASResponse
                            sasResponse = JsonConvert.DeserializeObject<SASResponse>(responseJson);

                                // Set up SAS for each SyncGroup
                                SyncList[0].ExpiryTime = sasResponse.ExpiryOffsetBin;
                                // The six download-only groups get fixed container addresses, in
                                // the constructor's group order.
                                SyncList[0].SAS = "https://blobstore.example/clme-bin";

                                SyncList[1].ExpiryTime = sasResponse.ExpiryOffsetGui;
                                SyncList[1].SAS = "https://blobstore.example/clme-gui";

                                SyncList[2].ExpiryTime = sasResponse.ExpiryOffsetSchedule;
                                SyncList[2].SAS = "https://blobstore.example/clme-schedule";

                                SyncList[3].ExpiryTime = sasResponse.ExpiryOffsetSongs;
                                SyncList[3].SAS = "https://blobstore.example/clme-songs";

                                SyncList[4].ExpiryTime = sasResponse.ExpiryOffsetStudies;
                                SyncList[4].SAS = "https://blobstore.example/clme-studies";

                                SyncList[5].ExpiryTime = sasResponse.ExpiryOffsetTemplates;
                                SyncList[5].SAS = "https://blobstore.example/clme-templates";

                                // A missing Data access string when one was requested counts as
                                // rejected credentials, and the six other groups are already
                                // updated at that point.
                                if (dataRequired == true && string.IsNullOrWhiteSpace(sasResponse.SASData))
                                {
                                    return SASSuccessCode.InvalidCredentials;
                                }
                                else
                                {
                                    // Data takes whatever the reply carries, even when it was not
                                    // requested; that case leaves Data disabled anyway.
                                    SyncList[6].ExpiryTime = sasResponse.ExpiryOffsetData;
                                    SyncList[6].SAS = sasResponse.SASData;
                                    return SASSuccessCode.Success;
                                }
                            }
                        else
                            {
                                // Any non-OK status is treated as ConnectionError; only an OK
                                // reply lacking Data access counts as invalid credentials.
                                return SASSuccessCode.ConnectionError;
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                Globals.Logger.Error(ex);
                return SASSuccessCode.ConnectionError;
            }
        }
    }
}
