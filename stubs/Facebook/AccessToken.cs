// Stand-in for the Facebook SDK's access token of the signed-in user.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; }

        public IEnumerable<string> Permissions { get; }
    }
}
