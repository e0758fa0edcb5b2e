using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BraleTra.ServiceTypes;
using NetClient.ServiceTypesWpfWrapper;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// Task templates run on a receiver's file through the hub, as the hub administration asks
    /// for them: the template as its editor makes it, the file converted to RINEX by the stand-in
    /// converter and saved, the news of the run (also as HubClient hands them to the task list),
    /// the task log and its statistic.
    /// </summary>
    [Collection("Hub")]
    public class TaskTests
    {
        private readonly HubFixture _hub;

        public TaskTests(HubFixture hub)
        {
            _hub = hub;
        }

        /// <summary>
        /// A message as a receiver sends and logs it: id, body length, ",fields@" and the checksum.
        /// </summary>
        private static string Message(string id, string fields)
        {
            var text = id + (fields.Length + 4).ToString("X3") + "," + fields + "@";
            var bytes = Encoding.ASCII.GetBytes(text);
            return text + BraleTra.Core.Channels.CRC8.ComputeChecksum(bytes, bytes.Length).ToString("X2");
        }

        /// <summary>
        /// Two epochs of a receiver's log: date, time, satellites 3 and 17, their pseudoranges.
        /// </summary>
        private static byte[] RawFile()
        {
            var epochs = new[] { 43200000, 43201000 }.Select(time => Message("RD", "2024,5,31") + Message("RT", time.ToString())
                + Message("SI", "3,17") + Message("RC", "0.07,0.075") + "||000");
            return Encoding.ASCII.GetBytes(string.Concat(epochs));
        }

        private static TaskTemplate Template(params TaskSettings[] tasks)
        {
            return new TaskTemplate { TemplateId = Guid.NewGuid().ToString(), Name = "test", Tasks = tasks };
        }

        [Fact]
        public void TemplateConvertsTheFileAndSavesIt_ARunThatFailsIsLogged_BothCountedInTheirPeriod()
        {
            var callback = new Callback();
            var client = _hub.Login("<password>", callback);
            var admin = HubClientTests.Login();
            var news = new HubClientTests.Subscriber();
            var before = client.HubSettGet().HubSettings;
            var port = HubFixture.FreePort();
            var folder = Path.Combine(Path.GetTempPath(), "tasks" + port);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "site0531.jps"), RawFile());
            var receiver = HubFixture.StartReceiver(port.ToString(), folder, "TASK01");
            var slot = client.ConnectGetList().ConnectionSet[6];
            var period = new TimePeriod { Start = DateTime.Now.AddMinutes(-1), Finish = DateTime.Now.AddMinutes(1) };
            var hatanaka = BraleTra.Config.HatanakaDirectory;
            try
            {
                client.TasksStatusSubscribe(0, DateTime.Now, 0);
                admin.TaskStatuseSubscribe(news);
                slot.Properties[Constants.AddressProperty] = "127.0.0.1";
                slot.Properties[Constants.PortProperty] = port.ToString();
                client.ConnectEdit(slot);
                ReceiverStaticInfo rc = null;
                HubFixture.Until(() => (rc = client.ReceiverGetList().FirstOrDefault(r => r.RcSettings.ID == "TASK01")) != null);
                var file = client.ReceiverGetFiles(rc.uuid, true).Single();

                // The template as its editor makes it: a task that saves into the hub's folder for
                // raw files, by receiver, here converted to RINEX.
                var output = Path.Combine(folder, "out");
                var settings = client.HubSettGet().HubSettings;
                settings.DefaultRawPath = output;
                settings.SeparateBy = "%RECEIVER_ID%";
                client.HubSettSet(settings);
                admin.HubSettGet();
                HubFixture.Until(() => admin.HubParams.HubSettings?.DefaultRawPath == output);
                var editor = new TaskTemplateWrapper4Wpf(admin) { Name = "convert" };
                editor.AddNewTaskSettingsWrapper(TaskType.Save);
                editor.TaskSettingsWrappers.Single().TaskSettings.RinexConvert = true;
                editor.AddSettingsToBase();
                var convert = editor.GetWrappersArrayFromServer().Cast<TaskTemplateWrapper4Wpf>().Single(t => t.Name == "convert").TaskTemplate;
                client.ExecuteTask(file.Uuid, new UUID(convert.TemplateId));
                HubFixture.Until(() => { lock (callback.Tasks) return callback.Tasks.OfType<FileElement[]>().Any(); });
                var rinex = File.ReadAllText(Path.Combine(output, "TASK01", "site1520.24o"));
                Assert.Contains(" 24  5 31 12  0  1.0000000  0  2G03G17", rinex);
                Assert.Contains("20985472.060", rinex);
                lock (callback.Tasks)
                {
                    Assert.Equal("TASK01", callback.Tasks.OfType<GroupTaskInfo>().Single().ReceiverId);
                    // In the order they happen: the task, each step added and updated, the task's end.
                    Assert.Matches("^GroupTaskInfo( Cashing)+( Converting)+( Storing)+ FileElement\\[]$",
                                   string.Join(" ", callback.Tasks.Select(t => t is SubTaskUpdate ? ((SubTaskUpdate)t).Type.ToString() : t.GetType().Name)));
                }
                Assert.All(client.GetSubtasks().Where(s => s.FileUuid == file.Uuid), s => Assert.Equal(Result.Finished, s.SubTaskResult));
                HubFixture.Until(() => news.Received<GroupTaskInfo>().Any() && news.Received<SubTaskUpdate>().Any(u => u.Type == SubTaskType.Storing));
                Assert.Equal("TASK01", news.Received<GroupTaskInfo>().Single().ReceiverId);
                Assert.Contains(news.Received<SubTaskUpdate>(), u => u.FileUuid == file.Uuid && u.Type == SubTaskType.Storing);

                // A file saved as it is, then a batch file that is missing.
                var batch = Template(new TaskSettings { Type = TaskType.Save, OutputPath = Path.Combine(folder, "raw") },
                                     new TaskSettings { Type = TaskType.RunBatFile, OutputPath = "\"" + Path.Combine(folder, "missing.bat") + "\"", Attempts = 1 });
                client.TaskTemplateAdd(batch);
                client.ExecuteTask(file.Uuid, new UUID(batch.TemplateId));
                HubFixture.Until(() => client.TaskLogList(0, 0, new TaskFilter { ReceiverId = "TASK01" }).All(r => r.State != TaskStatus.Progress));
                var log = client.TaskLogList(0, 0, new TaskFilter { ReceiverId = "TASK01", TimePeriod = period });
                Assert.Equal(new[] { TaskStatus.Finished, TaskStatus.Faulted }, log.Select(r => r.State).ToArray());
                Assert.Equal(Result.Faulted, client.GetSubtasks().Single(s => s.FileUuid == file.Uuid && s.Type == SubTaskType.RunBatch).SubTaskResult);
                Assert.Equal(RawFile(), File.ReadAllBytes(Path.Combine(folder, "raw", "site0531.jps")));

                var statistic = client.GetAutoTasksStatistic(period).Single(s => s.ReceiverId == "TASK01");
                Assert.Equal(new[] { 2, 1, 1, 0 }, new[] { statistic.FilesCount, statistic.Finished, statistic.Faulted, statistic.InProgress });
                Assert.Equal(rc.Name + " (TASK01)", statistic.Receiver);
                Assert.DoesNotContain(client.GetAutoTasksStatistic(new TimePeriod { Start = period.Finish, Finish = period.Finish.AddDays(1) }), s => s.ReceiverId == "TASK01");

                // A stored template comes back into its editor whole: a batch task with no command
                // line yet, and its conversion to RINEX 2.11 extended with a valued "-DB"; a version
                // chosen then drops the switches it lacks.
                var stored = Template(new TaskSettings { Type = TaskType.RunBatFile });
                stored.RinexConvertSettings.CommandLine = "-C5 -BDU -V 1 -DB 5";
                client.TaskTemplateAdd(stored);
                var loaded = editor.GetWrappersArrayFromServer().Cast<TaskTemplateWrapper4Wpf>().Single(t => t.TaskTemplate.TemplateId == stored.TemplateId);
                Assert.Single(loaded.TaskSettingsWrappers);
                Assert.Equal("2.11 extended", loaded.RinexSettingsWrapper.Version);
                Assert.Single(loaded.RinexSettingsWrapper.CommandLine.Split(' '), a => a == "-DB");
                loaded.RinexSettingsWrapper.Version = "2.10";
                loaded.RinexSettingsWrapper.EditSetting();
                Assert.DoesNotContain("-C5", loaded.TaskTemplate.RinexConvertSettings.CommandLine.Split(' '));

                // A Hatanaka compression that fails fails its step and the run, and keeps the
                // RINEX files it was given.
                Directory.CreateDirectory(hatanaka);
                File.WriteAllText(Path.Combine(hatanaka, "RNX2CRZ_compr.bat"), "#!/bin/sh\nexit 1\n");
                System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(hatanaka, "RNX2CRZ_compr.bat")).WaitForExit();
                var compress = Template(new TaskSettings { Type = TaskType.Save, OutputPath = Path.Combine(folder, "crx"), RinexConvert = true });
                compress.RinexConvertSettings.IsHatanakaCompress = true;
                client.TaskTemplateAdd(compress);
                client.ExecuteTask(file.Uuid, new UUID(compress.TemplateId));
                HubFixture.Until(() => client.TaskLogList(0, 0, new TaskFilter { ReceiverId = "TASK01" }).Count(r => r.State == TaskStatus.Faulted) == 2);
                Assert.Equal(TaskStatus.Faulted, client.TaskLogList(0, 0, new TaskFilter { ReceiverId = "TASK01" }).Last().State);
                Assert.Equal(Result.Faulted, client.GetSubtasks().Single(s => s.FileUuid == file.Uuid && s.Type == SubTaskType.Compress).SubTaskResult);
                Assert.Single(Directory.GetFiles(hatanaka, "*.24o", SearchOption.AllDirectories));
            }
            finally
            {
                if (Directory.Exists(hatanaka)) Directory.Delete(hatanaka, true);
                client.HubSettSet(before);
                admin.Abort();
                slot.Enabled = false;
                client.ConnectEdit(slot);
                receiver.Kill();
                HubFixture.Until(() => client.ReceiverGetList().Length == 0);
                client.Abort();
            }
        }
    }
}
