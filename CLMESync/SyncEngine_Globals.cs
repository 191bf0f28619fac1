using Microsoft.WindowsAzure.Storage.Blob;

namespace CLMESync
{
}
