/*
 * Drives the hub's administration calls through a logged-in HubClient and checks what the hub
 * stores and returns. It covers accounts and users with unique logins, paged and sorted log
 * records, and notification mail sent to an SMTP server process that the test starts itself. Each
 * test runs inside OnHub, which owns the login session, and removes what it added so the shared
 * hub is left as it was. The mail test also turns notifications off again before it stops its
 * server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using BraleTra.Core;
using BraleTra.ServiceTypes;
using FenvaFen.ServiceReference1;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The hub administration's screens as they call the hub through HubClient: receiver accounts
    /// and users, the system and user logs, the e-mail notifications (through the SMTP stand-in).
    /// Its general settings are in HubTests' reload test.
    /// </summary>
    [Collection("Hub")]
    public class HubAdminTests
    {
        private readonly HubFixture _hub;

        public HubAdminTests(HubFixture hub)
        {
            _hub = hub;
        }

        /// <summary>
        /// Logs in once and hands the test both the HubClient wrapper and its WCF client. The
        /// session is aborted afterwards, even when an assertion throws.
        /// </summary>
        private static void OnHub(Action<HubClientTests.TestHubClient, ClientPointClient> test)
        {
            var client = HubClientTests.Login();
            try
            {
                test(client, client.WcfClient);
            }
            finally
            {
                client.Abort();
            }
        }

        /// <summary>
        /// A user logs in with the password it was last saved with; a login that is taken is
        /// refused, for accounts and users alike.
        /// </summary>
        [Fact]
        public void AccountsAndUsersAreSavedListedEditedAndDeleted_TakenLoginsAreRefused()
        {
            OnHub((client, hub) =>
                {
                    var account = new RcAccountInfo { uuid = UUID.Random(), Login = "station", Password = "one", Description = "roof", Enabled = true };
                    hub.RcAccountAdd(account);
                    // The edit replaces the password stored under the same uuid.
                    account.Password = "two";
                    hub.RcAccountEdit(account);
                    Assert.Equal("two", hub.RcAccountGetList().Single(a => a.uuid == account.uuid).Password);
                    // A new uuid with a login that is already taken must be refused with a fault.
                    Assert.ThrowsAny<FaultException>(() => hub.RcAccountAdd(new RcAccountInfo { uuid = UUID.Random(), Login = "station" }));
                    hub.RcAccountDelete(account.uuid);
                    Assert.DoesNotContain(hub.RcAccountGetList(), a => a.uuid == account.uuid);

                    var user = new UserInfo { uuid = UUID.Random(), Login = "operator", Password = "old", Enabled = true };
                    hub.UserAdd(user);
                    user.Password = "new";
                    hub.UserEdit(user);
                    Assert.Equal("new", hub.UserGetList().Single(u => u.uuid == user.uuid).Password);
                    Assert.ThrowsAny<FaultException>(() => hub.UserAdd(new UserInfo { uuid = UUID.Random(), Login = "operator" }));
                    // A separate client session checks the saved password by logging in with it:
                    // the old password is refused and the new one accepted.
                    var session = HubFixture.Open(() => new ClientPointClient(new InstanceContext(new Callback()), "NetTcpBinding_IClientPoint"));
                    try
                    {
                        Assert.ThrowsAny<FaultException>(() => session.ClientLogin(UUID.Random(), "operator", "old"));
                        session.ClientLogin(UUID.Random(), "operator", "new");
                    }
                    finally
                    {
                        session.Abort();
                    }
                    hub.UserDelete(user.uuid);
                    Assert.DoesNotContain(hub.UserGetList(), u => u.uuid == user.uuid);
                });
        }

        /// <summary>
        /// The system log as its screen pages it (50 a page, by creation time, the last page
        /// first), cleared as the screen and the general settings clear it; the user log's pages of
        /// 25 sorted by a column.
        /// </summary>
        [Fact]
        public void SystemLogIsPagedByFiftyAndCleared_UserLogRecordsAreAddedEditedDeletedAndSorted()
        {
            OnHub((client, hub) =>
                {
                    // Starts from an empty system log. The count is only required to reach 60,
                    // since the check allows for other records besides the test's own.
                    hub.ClearTable("SystemLog");
                    for (int i = 0; i < 60; i++)
                        SystemLog.Write(LogRecordType.Info, "record " + i);
                    var count = hub.LogCount(LogType.System, null);
                    Assert.True(count >= 60);
                    // This is the offset of the last page of 50. With 60 records, (59 / 50) × 50 =
                    // 50, a page holding records 50 to 59. Sorted by CreateTime with true, the
                    // newest test record comes last on that page.
                    var last = hub.LogList(LogType.System, (count - 1) / 50 * 50, 50, "CreateTime", true);
                    Assert.Equal("record 59", last.Last(r => r.Data.StartsWith("record")).Data);
                    Assert.Equal(50, hub.LogList(LogType.System, 0, 50, "CreateTime", true).Length);
                    hub.ClearTable("SystemLog");
                    Assert.Equal(0, hub.LogCount(LogType.System, null));
                    SystemLog.Write(LogRecordType.Info, "again");
                    // LogCleanup is expected to empty the log again, removing even the record just
                    // written.
                    hub.LogCleanup();
                    Assert.Equal(0, hub.LogCount(LogType.System, null));

                    for (int i = 0; i < 30; i++)
                        hub.LogUserAdd(new LogRecord { AuthorName = "author " + i.ToString("00"), Data = "note " + i });
                    var users = hub.LogCount(LogType.User, null);
                    // With false the order is descending, so the page opens with author 29.
                    var page = hub.LogList(LogType.User, 0, 25, "AuthorName", false);
                    Assert.Equal(25, page.Length);
                    Assert.Equal("author 29", page[0].AuthorName);
                    var record = page[0];
                    record.Data = "edited";
                    hub.LogUserEdit(record);
                    Assert.Equal("edited", hub.LogList(LogType.User, 0, 25, "AuthorName", false)[0].Data);
                    hub.LogUserDelete(record.uuid);
                    Assert.Equal(users - 1, hub.LogCount(LogType.User, null));
                    // Once that record is deleted, author 28 moves to the top and the count has
                    // dropped by one.
                    Assert.Equal("author 28", hub.LogList(LogType.User, 0, 25, "AuthorName", false)[0].AuthorName);
                    // Removes this test's remaining records, asking for a page as large as the
                    // earlier count so that they all come back in one call.
                    foreach (var added in hub.LogList(LogType.User, 0, users, "CreateTime", true).Where(r => r.AuthorName.StartsWith("author ")))
                        hub.LogUserDelete(added.uuid);
                });
        }

        /// <summary>
        /// The notification settings the screen applies come back; its test mail and the system
        /// log's records of the level chosen and above reach the SMTP server the settings name,
        /// with the login and for each recipient; a server that cannot be reached is an error of
        /// the test.
        /// </summary>
        [Fact]
        public void TestMailAndRecordsOfTheLevelReachTheSmtpServer_SettingsComeBack()
        {
            var port = HubFixture.FreePort();
            var folder = Path.Combine(Path.GetTempPath(), "smtp" + port);
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmtpServer.exe");
            var mono = Type.GetType("Mono.Runtime") != null;
            var args = port + " \"" + folder + "\"";
            var server = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args) { UseShellExecute = false });
            // Reads every stored mail; before the server has created its folder, there are none.
            Func<string[]> mails = () => Directory.Exists(folder) ? Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).ToArray() : new string[0];
            OnHub((client, hub) =>
                {
                    // The first port is another free one where nothing listens, so the first test
                    // mail must fail. ReceiveEmail2 is left unset.
                    var settings = new NotifSettings
                        {
                            Enabled = true, NotifLevel = LogRecordType.Warning, ServAddr = "127.0.0.1", ServPort = HubFixture.FreePort(),
                            Login = "hub", Password = "secret", SenderEmail = "hub@example.org", ReceiveEmail1 = "one@example.org", ReceiveEmail3 = "three@example.org"
                        };
                    try
                    {
                        Assert.ThrowsAny<FaultException>(() => hub.NotifTest(settings));
                        settings.ServPort = port;
                        // The server process may not be listening yet, so the test mail is retried
                        // until one send succeeds.
                        HubFixture.Until(() =>
                            {
                                try
                                {
                                    hub.NotifTest(settings);
                                    return true;
                                }
                                catch (FaultException)
                                {
                                    return false;
                                }
                            });
                        // There must be exactly one mail, because the failed attempts stored none.
                        // The stored text holds the SMTP commands as well as the message, so the
                        // login and one RCPT TO for each set recipient can be checked.
                        var test = mails().Single();
                        Assert.Contains("AUTH hub\r\n", test);
                        Assert.Contains("RCPT TO:<one@example.org>", test);
                        Assert.Contains("RCPT TO:<three@example.org>", test);
                        Assert.Contains("Subject: " + LocalResources.Properties.Resources.NotifEvent, test);

                        hub.NotifSave(settings);
                        var saved = hub.NotifGet();
                        Assert.Equal(new object[] { true, LogRecordType.Warning, port, "secret", "three@example.org" },
                                     new object[] { saved.Enabled, saved.NotifLevel, saved.ServPort, saved.Password, saved.ReceiveEmail3 });
                        // Info is below the saved Warning level and Error is above it, so only the
                        // second record may be mailed.
                        SystemLog.Write(LogRecordType.Info, "quiet event");
                        SystemLog.Write(LogRecordType.Error, "loud event");
                        HubFixture.Until(() => mails().Any(m => m.Contains("loud event")));
                        Assert.Contains(mails(), m => m.Contains("loud event") && m.Contains("RCPT TO:<three@example.org>"));
                        Assert.DoesNotContain(mails(), m => m.Contains("quiet event"));
                    }
                    finally
                    {
                        // Turns notifications off again so later log records are not sent to a
                        // server that no longer runs, and only then stops the server.
                        settings.Enabled = false;
                        hub.NotifSave(settings);
                        server.Kill();
                    }
                });
        }
    }
}
