/*
 * Result codes for success, rejected credentials and connection failure, numbered zero to two.
 */
using TMSSync;
using TMSSync.Services;

namespace TMSSync
{
    public enum SuccessCode
    {
        Success = 0,
        InvalidCredentials = 1,
        ConnectionError = 2
    }
}
