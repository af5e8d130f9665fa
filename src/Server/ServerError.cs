/*
 * Error payload from the server holding a status code, an error code and a message. ErrorType
 * classifies it by status: 0 means the server was not reached, 200 means the server answered with
 * a handled error, and any other status counts as a crash.
 */
using Newtonsoft.Json;

namespace MelleVel.Server
{
    public class ServerError
    {
        [JsonProperty("statusCode")]
        public int ResponseStatusCode;
        
        [JsonProperty("errorCode")]
        public int ErrorCode;
        
        [JsonProperty("errorMessage")]
        public string ErrorMessage;


        [JsonIgnore] 
        public ServerErrorType ErrorType
        {
            get
            {
                if (ResponseStatusCode == 0)
                {
                    return ServerErrorType.NotReachable;
                }
                else if (ResponseStatusCode == 200)
                {
                    return ServerErrorType.ServerHandled;
                }

                return ServerErrorType.ServerCrashed;
            }
        }
    }
}
