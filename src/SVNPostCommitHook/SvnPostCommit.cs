/*
 * Builds a plain-text commit summary by running svnlook twice against the configured repository,
 * once for the author and once for the changed paths, and then emails it over SMTP using addresses
 * and credentials from Settings. SendCheckInDetails drives the flow and calls MailSender last.
 * Every step sits inside one try block, so any failure, including ones MailSender does not catch
 * itself, ends up as a formatted entry appended to the log file. No revision or transaction option
 * is passed, so svnlook reports on the repository's youngest revision.
 */
using SVNPostCommitHook.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace SVNPostCommitHook
{
    public class SVNPostCommit
    {
        public static void SendCheckInDetails()
        {
            using (Process process = new Process())
            {
                try
                {
                    #region Find the Author of the Commit
                    //SVNLOOK author [--revision REV | --transaction TXN] REPOS_PATH
                    process.StartInfo = new ProcessStartInfo();
                    process.StartInfo.FileName = Settings.Default.SVNLookFilePath;
                    // The path is quoted so that a repository path containing spaces stays a
                    // single argument.
                    process.StartInfo.Arguments = "author \"" + Settings.Default.RepositoryPath + "\"";
                    // UseShellExecute must be false for RedirectStandardOutput to work. FileName
                    // must point at svnlook itself, and a path that cannot be launched makes Start
                    // throw Win32Exception.
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.Start();
                    // Reading all output before WaitForExit avoids a deadlock when the child fills
                    // the redirected pipe buffer.
                    String output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    process.Close();

                    StringBuilder message = new StringBuilder("Following actions were taken in the previous commit by: ");
                    message.AppendLine(output);
                    #endregion


                    #region Find all the files that were changed, added, updated or deleted in this commit
                    //SVNLOOK changed [--revision REVISION | --transaction TRANSACTION] REPOS_PATH
                    process.StartInfo.Arguments = "changed \"" + Settings.Default.RepositoryPath + "\"";
                    // The same Process and StartInfo are reused and only Arguments changes, so the
                    // executable and output redirection carry over from the first run.
                    process.Start();
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    var stringSeparators = new string[] { Environment.NewLine };
                    // Splits on Environment.NewLine; RemoveEmptyEntries discards blank lines, such
                    // as the one after a trailing newline.
                    var filesChanged = output.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries).ToList();


                    foreach (string changedFile in filesChanged)
                    {
                        // The first two characters form the status code: column one is for content
                        // and column two for properties. A line shorter than two characters makes
                        // Substring throw ArgumentOutOfRangeException, which abandons the whole
                        // report and goes to the first catch below. Example: "_U trunk/a.txt"
                        // matches "_U" and appends "Updated only the properties for:
                        // trunk/a.txt", with the space left over from Remove(0, 2).
                        switch (changedFile.Substring(0, 2))
                        {
                            case "A ":
                                message.Append("Added: ");
                                message.AppendLine(changedFile.Remove(0, 2));
                                break;
                            case "D ":
                                message.Append("Deleted: ");
                                message.AppendLine(changedFile.Remove(0, 2));
                                break;
                            case "U ":
                                message.Append("Updated contents for: ");
                                message.AppendLine(changedFile.Remove(0, 2));
                                break;
                            case "_U":
                                message.Append("Updated only the properties for: ");
                                message.AppendLine(changedFile.Remove(0, 2));
                                break;
                            case "UU":
                                message.Append("Updated contents and properties for: ");
                                message.AppendLine(changedFile.Remove(0, 2));
                                break;
                            // Any other code is skipped, so those changes do not appear in the
                            // mail.
                            default:
                                break;
                        }
                    }
                    #endregion
                   
                    // Reached only if both svnlook runs and the parsing succeeded; exceptions that
                    // MailSender lets through are handled by the catches below.
                    MailSender(message.ToString());
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    string exception = string.Format("TimeStamp: {0}{1}Message: {2}{3}ActualValue: {4}{5}ParameterName: {6}{7}StackTrace: {8}{9}", DateTime.Now, Environment.NewLine,
                                        ex.Message, Environment.NewLine, ex.ActualValue, Environment.NewLine, ex.ParamName, Environment.NewLine, ex.StackTrace, Environment.NewLine);

                    // Each handler appends to LogFilePath, or to Log.txt when that setting is null
                    // or empty. Every entry ends with a newline, so consecutive failures stay
                    // separated. An exception thrown while writing the log escapes this method.
                    File.AppendAllText(!string.IsNullOrEmpty(Settings.Default.LogFilePath) ? Settings.Default.LogFilePath : "Log.txt", exception);
                }
                catch (IOException ex)
                {
                    string exception = string.Format("TimeStamp: {0}{1}Message: {2}{3}StackTrace: {4}{5}", DateTime.Now, Environment.NewLine,
                                        ex.Message, Environment.NewLine, ex.StackTrace, Environment.NewLine);

                    File.AppendAllText(!string.IsNullOrEmpty(Settings.Default.LogFilePath) ? Settings.Default.LogFilePath : "Log.txt", exception);
                }
                catch (ObjectDisposedException ex)
                {
                    // ObjectDisposedException derives from InvalidOperationException, so this
                    // handler must stay above the InvalidOperationException one or it could never
                    // run.
                    string exception = string.Format("TimeStamp: {0}{1}Message: {2}{3}ObjectName: {4}{5}StackTrace: {6}{7}", DateTime.Now, Environment.NewLine,
                                       ex.Message, Environment.NewLine, ex.ObjectName, Environment.NewLine, ex.StackTrace, Environment.NewLine);

                    File.AppendAllText(!string.IsNullOrEmpty(Settings.Default.LogFilePath) ? Settings.Default.LogFilePath : "Log.txt", exception);
                }
                catch (InvalidOperationException ex)
                {
                    string exception = string.Format("TimeStamp: {0}{1}Message: {2}{3}StackTrace: {4}{5}", DateTime.Now, Environment.NewLine,
                                        ex.Message, Environment.NewLine, ex.StackTrace, Environment.NewLine);

                    File.AppendAllText(!string.IsNullOrEmpty(Settings.Default.LogFilePath) ? Settings.Default.LogFilePath : "Log.txt", exception);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // Win32Exception comes from Process.Start when the configured svnlook path
                    // cannot be launched.
                    string exception = string.Format("TimeStamp: {0}{1}Message: {2}{3}ErrorCode:{4}{5}NativeErrorCode: {6}{7}StackTrace: {8}{9}", DateTime.Now, Environment.NewLine,
                                       ex.Message, Environment.NewLine, ex.ErrorCode, Environment.NewLine, ex.NativeErrorCode, Environment.NewLine, ex.StackTrace, Environment.NewLine);

                    File.AppendAllText(!string.IsNullOrEmpty(Settings.Default.LogFilePath) ? Settings.Default.LogFilePath : "Log.txt", exception);
                }
                catch (Exception ex)
                {
                    // Catch-all for anything else, including failures from MailSender other than
                    // SmtpException.
                    string exception = string.Format("TimeStamp: {0}{1}Message: {2}{3}StackTrace: {4}{5}", DateTime.Now, Environment.NewLine,
                                        ex.Message, Environment.NewLine, ex.StackTrace, Environment.NewLine);

                    File.AppendAllText(!string.IsNullOrEmpty(Settings.Default.LogFilePath) ? Settings.Default.LogFilePath : "Log.txt", exception);
                }
            }
        }

        /// <summary>
        /// Composes the message from Settings and sends it synchronously. Only SmtpException is
        /// caught and logged here; errors from building the addresses, such as an empty or
        /// malformed FromAddress or ToAdress entry, propagate to SendCheckInDetails.
        /// </summary>
        static void MailSender(string mailContent)
        {
            using (MailMessage message = new MailMessage())
            {
                try
                {
                    message.From = new MailAddress(Settings.Default.FromAddress);
                    message.Subject = Settings.Default.MailSubject;
                    message.Priority = MailPriority.Low;
                    // Every configured recipient string is added; a single entry may hold several
                    // comma-separated addresses, since MailAddressCollection.Add parses that form.
                    foreach (var item in Settings.Default.ToAdress)
                    {
                        message.To.Add(item);
                    }
                    message.IsBodyHtml = false;

                    message.Body = mailContent;
                    using (SmtpClient client = new SmtpClient())
                    {
                        client.Host = Settings.Default.SMTPHost;
                        client.Port = Settings.Default.SMTPPort;
                        client.EnableSsl = Settings.Default.EnableSMTPSSL;
                        // FromAddress doubles as the SMTP login name and is paired with
                        // FromAddressPassword.
                        NetworkCredential credentials = new NetworkCredential(Settings.Default.FromAddress, Settings.Default.FromAddressPassword);
                        client.Credentials = credentials;
                        client.Send(message);
                    }
                }
                catch (SmtpException ex)
                {
                    string exception = string.Format("TimeStamp: {0}{1}Message: {2}{3}StatusCode:{4}{5}StackTrace: {6}{7}", DateTime.Now, Environment.NewLine,
                                                ex.Message, Environment.NewLine, ex.StatusCode, Environment.NewLine, ex.StackTrace, Environment.NewLine);
                    // Uses the same fallback to Log.txt as SendCheckInDetails.
                    File.AppendAllText(!string.IsNullOrEmpty(Settings.Default.LogFilePath) ? Settings.Default.LogFilePath : "Log.txt", exception);
                }
            }
        }
    }
}
