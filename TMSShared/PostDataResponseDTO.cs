/*
 * Result of posting data: a success flag and any error message.
 */
namespace TMSShared
{
    public class PostDataResponseDTO
    {
        public string ErrorMessage { get; set; }

        public bool Success { get; set; }
    }
}
