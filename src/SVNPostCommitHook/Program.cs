/*
 * Runs as a process whose only step sends the commit details.
 */
namespace SVNPostCommitHook
{
    class Program
    {
        static void Main()
        {
            SVNPostCommit.SendCheckInDetails();
        }
    }
}
