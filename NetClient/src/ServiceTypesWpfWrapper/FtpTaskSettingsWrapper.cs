/*
 * Adapts a task's settings for an FTP upload so the view can pick the target account from a list.
 * The constructor makes sure an account is present. GetFtpAccounts refills the choice list from
 * the server on a thread-pool thread. CurrentSetting writes the chosen account back into
 * TaskSettings and raises change notifications for both itself and FtpAccountWrapper, while Label
 * and ToString read that account's Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace NetClient.ServiceTypesWpfWrapper
{
    public class FtpTaskSettingsWrapper : TaskSettingsWrapper
    {
        private readonly SmartCollection<FtpAccount> _ftpAccountList = new SmartCollection<FtpAccount>();

        public FtpTaskSettingsWrapper(TaskSettings taskSettings, TaskTemplateWrapper4Wpf template)
            : base(taskSettings, template)
        {
            // A task stored without an account gets a new custom placeholder, so the Name reads in
            // Label and ToString have an account to work on.
            if (taskSettings.FtpAccount == null)
                taskSettings.FtpAccount = CustomFtpAccount;
        }

        public FtpAccountWpfWrapper FtpAccountWrapper
        {
            get { return new FtpAccountWpfWrapper(TaskSettings.FtpAccount, Template.Client); }
        }

        public override string PathLabelBlock
        {
            get { return Resources.SaveToFolder; }
        }

        public FtpAccount CustomFtpAccount
        {
            get { return new FtpAccount {Name = Resources.CustomAccount}; }
        }

        public override object CurrentSetting
        {
            get { return TaskSettings.FtpAccount; }
            set
            {
                // The cast yields null for any value that is not an FtpAccount.
                TaskSettings.FtpAccount = value as FtpAccount;
                RaisePropertyChanged("CurrentSetting");
                RaisePropertyChanged("FtpAccountWrapper");
            }
        }

        public override object[] AvailableSettings
        {
            get { return _ftpAccountList.ToArray<FtpAccount>(); }
        }

        public override string TypeLabel
        {
            get { return Resources.UploadFileToFtpServer; }
        }

        public override string Label
        {
            get { return TaskSettings.FtpAccount.Name; }
        }

        public override string ToString()
        {
            return TaskSettings.FtpAccount.Name;
        }

        public void GetFtpAccounts(Client client)
        {
            // Cleared on the calling thread before the background load starts, so the old choices
            // disappear at once.
            _ftpAccountList.Clear();
            System.Threading.ThreadPool.QueueUserWorkItem(
                x =>
                    {
                        try
                        {
                            _ftpAccountList.AddRange(client.WcfClient.FtpGetList().ToList());

                            // ReSharper disable LoopCanBeConvertedToQuery
                            var setCustom = false;
                            // Matches each loaded account by Uuid against the current account,
                            // read through a fresh FtpAccountWrapper; a hit swaps in the server's
                            // own instance.
                            foreach (var ftpAccount in
                                _ftpAccountList.Where(
                                    fa => fa.Uuid == FtpAccountWrapper.FtpAccount.Uuid))
                            {
                                // !! Должен выполняться только один раз !!
                                CurrentSetting = ftpAccount;
                                setCustom = true;
                            }
                            // Example: the server returns [A, B]. If the current account has B's
                            // Uuid, CurrentSetting becomes B and the list is [new custom, A, B];
                            // if nothing matches, the current account itself goes first, giving
                            // [current, A, B].
                            _ftpAccountList.Insert(0, setCustom ? CustomFtpAccount : TaskSettings.FtpAccount);
                            // ReSharper restore LoopCanBeConvertedToQuery
                        }
                        catch (Exception e)
                        {
                            // A failed load is only logged, so the list may stay empty.
                            Log.Write(e);
                        }
                    });
        }

        public override void CheckValid()
        {
        }
    }
}
