/*
 * End-to-end tests that build a throwaway Subversion repository in a random temporary folder,
 * install the built hook as its post-commit script, and commit through the svn client so that
 * Subversion starts the hook itself. The constructor picks a free loopback port and starts a
 * Python aiosmtpd server on it. That server prints each mail it receives into a shared buffer,
 * which Mails splits into single messages. CreateRepositoryWithHook rewrites a copy of the hook's
 * settings file so mail goes to that server and the log and svnlook paths point where each test
 * wants. xUnit builds a new instance for each test, so Dispose stops the server and deletes the
 * folder after every test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// Installs the built hook as a repository's post-commit hook, as Subversion runs it, with an
/// SMTP server on a loopback port that prints each mail it receives.
/// </summary>
public class PostCommitHookTests : IDisposable
{
    /// <summary>
    /// A random name keeps each instance's repository, working copy, hook and log apart from any
    /// other instance's, and Dispose removes the whole folder.
    /// </summary>
    private readonly string _root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    /// <summary>
    /// Written from the server's output thread and read from the test thread, so every access locks
    /// on it.
    /// </summary>
    private readonly StringBuilder _received = new StringBuilder();
    private readonly Process _smtpServer;
    private readonly int _port;

    public PostCommitHookTests()
    {
        Directory.CreateDirectory(_root);
        // Port 0 makes the system choose a free port, and the listener is stopped right away so
        // the SMTP server can bind that same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var startInfo = new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l localhost:" + _port)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        // Unbuffered output makes each printed mail reach the redirected stream as it is printed,
        // not when Python exits.
        startInfo.EnvironmentVariables["PYTHONUNBUFFERED"] = "1";
        _smtpServer = Process.Start(startInfo);
        // Lines arrive on a background thread, and each is appended under the same lock that Mails
        // takes.
        _smtpServer.OutputDataReceived += (sender, e) => { lock (_received) _received.AppendLine(e.Data); };
        _smtpServer.BeginOutputReadLine();
        // A connection succeeds only once the server is listening, so this holds the constructor
        // until the server is ready or WaitFor gives up.
        WaitFor(() => { try { new TcpClient("localhost", _port).Close(); return true; } catch (SocketException) { return false; } });
    }

    public void Dispose()
    {
        // Killing the server and waiting for it to exit ends the process before its folder is
        // deleted.
        _smtpServer.Kill();
        _smtpServer.WaitForExit();
        Directory.Delete(_root, true);
    }

    [Fact]
    public void ACommitMailsItsAuthorAndWhatItChanged()
    {
        string workingCopy = CreateRepositoryWithHook("/usr/bin/svnlook");
        // Each of the four files takes exactly one kind of change in the second commit: contents,
        // deletion, properties only, or both, with added.txt as a fifth case.
        foreach (string name in new[] { "contents.txt", "deleted.txt", "properties.txt", "both.txt" })
        {
            File.WriteAllText(Path.Combine(workingCopy, name), name);
        }
        Svn(workingCopy, "add contents.txt deleted.txt properties.txt both.txt");
        // The --username value is recorded as the commit's author, which the hook puts into its
        // mail.
        Svn(workingCopy, "commit -m first --username alice");

        File.AppendAllText(Path.Combine(workingCopy, "contents.txt"), " changed");
        Svn(workingCopy, "rm deleted.txt");
        Svn(workingCopy, "propset reviewed yes properties.txt");
        File.AppendAllText(Path.Combine(workingCopy, "both.txt"), " changed");
        Svn(workingCopy, "propset reviewed yes both.txt");
        File.WriteAllText(Path.Combine(workingCopy, "added.txt"), "added");
        Svn(workingCopy, "add added.txt");
        Svn(workingCopy, "commit -m second --username bob");

        // One mail is expected for each commit, so the second commit's mail is at index 1. It is
        // seen only through the server's printed output, hence the wait.
        WaitFor(() => Mails().Length == 2);
        // The buffer was filled with AppendLine, so the platform newline splits the mail back into
        // lines.
        string[] lines = Mails()[1].Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        // Each assertion matches a whole line, so the hook's wording and its spacing after each
        // colon must match exactly.
        Assert.Contains("Following actions were taken in the previous commit by: bob", lines);
        Assert.Contains("Added:   added.txt", lines);
        Assert.Contains("Deleted:   deleted.txt", lines);
        Assert.Contains("Updated contents for:   contents.txt", lines);
        Assert.Contains("Updated only the properties for:   properties.txt", lines);
        Assert.Contains("Updated contents and properties for:   both.txt", lines);
    }

    [Fact]
    public void AFailedStepIsLoggedAndNoMailIsSent()
    {
        // Setting SVNLookFilePath to a file that does not exist makes the hook fail, while Run
        // still requires the commit itself to exit with zero.
        string workingCopy = CreateRepositoryWithHook(Path.Combine(_root, "missing-svnlook"));
        File.WriteAllText(Path.Combine(workingCopy, "added.txt"), "added");
        Svn(workingCopy, "add added.txt");
        Svn(workingCopy, "commit -m first --username alice");

        // The log goes to the LogFilePath set in CreateRepositoryWithHook, and only the entry's
        // shape is checked: it opens with a TimeStamp and has a Message line.
        string log = File.ReadAllText(Path.Combine(_root, "Log.txt"));
        Assert.StartsWith("TimeStamp: ", log);
        Assert.Contains(Environment.NewLine + "Message: ", log);
        // The absence of a mail cannot be waited for, so a fixed second gives any mail time to
        // show before the buffer is checked to be empty.
        Thread.Sleep(1000);
        Assert.Empty(Mails());
    }

    private string CreateRepositoryWithHook(string svnLookFilePath)
    {
        string repository = Path.Combine(_root, "repository");
        string hook = Path.Combine(_root, "hook", "SVNPostCommitHook.exe");
        Run("/usr/bin/svnadmin", "create " + repository, _root);
        Directory.CreateDirectory(Path.GetDirectoryName(hook));
        // The hook is copied next to its own edited .config, so the test output folder's config
        // stays unchanged for other tests.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SVNPostCommitHook.exe"), hook);

        XDocument config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SVNPostCommitHook.exe.config"));
        // Settings are found by their name attribute. Single throws when a setting is missing or
        // appears twice, which stops the test before any commit.
        Func<string, XElement> value = name => config.Descendants("setting").Single(setting => (string)setting.Attribute("name") == name).Element("value");
        value("FromAddress").Value = "svn@example.org";
        value("MailSubject").Value = "Commit";
        // ToAdress holds a serialized string array, so its children are replaced by one string
        // element.
        value("ToAdress").Element("ArrayOfString").ReplaceNodes(new XElement("string", "team@example.org"));
        value("SMTPHost").Value = "localhost";
        value("SMTPPort").Value = _port.ToString();
        value("EnableSMTPSSL").Value = "False";
        value("LogFilePath").Value = Path.Combine(_root, "Log.txt");
        // This is set for each test, so one test runs the real svnlook and the other a missing
        // file.
        value("SVNLookFilePath").Value = svnLookFilePath;
        value("RepositoryPath").Value = repository;
        config.Save(hook + ".config");

        string postCommit = Path.Combine(repository, "hooks", "post-commit");
        // The script does not pass on the arguments Subversion gives the hook, so the hook finds
        // the repository only through RepositoryPath.
        File.WriteAllText(postCommit, "#!/bin/sh\nexec /usr/bin/mono " + hook + "\n");
        // Subversion runs a hook only when its file is executable.
        Run("/bin/chmod", "+x " + postCommit, _root);

        Run("/usr/bin/svn", "checkout file://" + repository + " workingcopy", _root);
        return Path.Combine(_root, "workingcopy");
    }

    private string[] Mails()
    {
        lock (_received)
        {
            // The server prints this marker before each message. Skip(1) drops the text before the
            // first marker, so each element holds one mail.
            return _received.ToString().Split(new[] { "---------- MESSAGE FOLLOWS ----------" }, StringSplitOptions.None).Skip(1).ToArray();
        }
    }

    private static void Svn(string workingCopy, string arguments)
    {
        Run("/usr/bin/svn", arguments, workingCopy);
    }

    private static void Run(string fileName, string arguments, string workingDirectory)
    {
        // Without the shell, the file runs directly in the given working directory.
        using (Process process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, WorkingDirectory = workingDirectory }))
        {
            process.WaitForExit();
            // A nonzero exit fails the test at the step that caused it.
            Assert.Equal(0, process.ExitCode);
        }
    }

    private static void WaitFor(Func<bool> condition)
    {
        // It checks up to 100 times, 100 ms apart, which is about ten seconds. On timeout it
        // returns without failing, so the caller's assertions report the problem.
        for (int tries = 0; tries < 100 && !condition(); tries++)
        {
            Thread.Sleep(100);
        }
    }
}
