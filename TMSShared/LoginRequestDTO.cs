/*
 * Login request fields; device and uuid serialize under lower-case JSON names, while the others
 * keep their property names.
 */
using Newtonsoft.Json;

namespace TMSShared
{
    [JsonObject]
    public class LoginRequestDTO
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string NewPassword { get; set; }

        [JsonProperty("device")]
        public string Device { get; set; }

        [JsonProperty("uuid")]
        public string Uuid { get; set; }
    }
}
