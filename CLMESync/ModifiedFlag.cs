/*
 * Records whether a sync pass changed any local file, and collects the changed blob names one per
 * line until Reset clears both.
 */
using System;

namespace CLMESync
{
    public class ModifiedFlag
    {
        public bool IsChanged;
        public string FileList { get; internal set; }

        public void Reset()
        {
            IsChanged = false;
            FileList = "";
        }

        internal void SetFlag(string blobName)
        {
            IsChanged = true;
            FileList += blobName + Environment.NewLine;
        }
    }
}
