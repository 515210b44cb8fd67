/*
 * Binds to a directory with secure authentication, applies an LDAP filter and runs FindAll; the
 * results are disposed without being read.
 */
using System.DirectoryServices;

namespace SampleProj
{
    class LDAPSearch
    {
        public void SearchUsers()
        {
            using (DirectoryEntry rootEntry = new DirectoryEntry("base LDAP address here", "userName", "password", AuthenticationTypes.Secure))
            using (DirectorySearcher ds = new DirectorySearcher(rootEntry))
            {
                ds.Filter = "LDAP Filter Here";

                using (SearchResultCollection results = ds.FindAll())
                {
                }
            }
        }
    }
}
