/*
 * Holds the bearer credential and base address used to post students.
 */
namespace CLMESync
{
    public static class Constants
    {
        public static string AppSecret = "APP_SECRET_PLACEHOLDER";
        public static string WebAPPURI = "https://webapp.example";

    }
}
