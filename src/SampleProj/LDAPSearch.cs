using System.DirectoryServices;

namespace SampleProj
{
    class LDAPSearch
    {
        public void SearchUsers()
        {
            DirectoryEntry rootEntry = new DirectoryEntry("base LDAP address here", "userName", "password", AuthenticationTypes.Secure);

            // The searcher starts at rootEntry and, by default, searches the whole subtree.
            DirectorySearcher ds = new DirectorySearcher(rootEntry);

            ds.Filter = "LDAP Filter Here";
            
            SearchResultCollection results = ds.FindAll();
        }
    }
}
