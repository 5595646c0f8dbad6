// Stand-in for the maker's token verifier (JwtManaged), which no registry serves: it refuses every token.
using System.Collections.Generic;

namespace JwtManaged
{
    /// <summary>
    /// Checks a licence token and, once a token has passed, gives its claims. Without the maker's
    /// key no token can pass, so verify always answers false and no claims are ever held.
    /// </summary>
    public class JwtVerification
    {
        private Dictionary<string, string> licenseDict = null;

        public bool verify(string jwt)
        {
            licenseDict = null;
            return false;
        }

        public Dictionary<string, string> getLicenseDict()
        {
            return licenseDict;
        }
    }
}
