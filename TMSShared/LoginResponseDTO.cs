/*
 * Login result: an outcome code and error text, then the student ID, echoed email and password,
 * API token, congregation ID and debug mode.
 */
using Newtonsoft.Json.Linq;

namespace TMSShared
{
    public class LoginResponseDTO
    {
        public LoginSuccessCode SuccessCode { get; set; }

        public string ErrorMessage { get; set; }

        public int StudentID { get; set; }

        public string PassedEmail { get; set; }

        public string PassedPassword { get; set; }

        public string APIToken { get; set; }

        public string CongID { get; set; }

        public int DebugMode { get; set; }
    }
}
