/*
 * Wraps the Windows Update Agent COM API: reads the successful entries of the update history,
 * searches for updates not yet installed, and downloads and installs chosen ones. Installation
 * uses the static session that CreateUpdateSession builds, which must run first; with no session
 * InstallUpdate does nothing and returns false.
 */
using System;
using System.Collections.Generic;
using WUApiLib;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AutoUpdateApp
{
    class UserUpdate
    {
        // 更新搜索会话
        static private UpdateSessionClass session;

        static public void GetUpdated(ref List<UpdateEntry> lstUpdate)
        {
            UpdateSearcherClass updateSearch = new UpdateSearcherClass();

            if (updateSearch.GetTotalHistoryCount() > 0)
            {
                // Asks for every history entry, starting at index 0.
                IUpdateHistoryEntryCollection hisUpdateEntry = updateSearch.QueryHistory(0, updateSearch.GetTotalHistoryCount());
                foreach (IUpdateHistoryEntry entry in hisUpdateEntry)
                {
                    // Only entries that succeeded are listed.
                    if (entry.ResultCode == OperationResultCode.orcSucceeded)
                    {
                        UpdateEntry newEntry = new UpdateEntry();
                        newEntry.Title = entry.Title;
                        newEntry.Description = entry.Description;
                        newEntry.SupportUrl = entry.SupportUrl;
                        newEntry.Date = entry.Date.ToLongDateString();
                        newEntry.Size = 0;
                        lstUpdate.Add(newEntry);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the updates not installed. lstUnUpdate holds each update at the same index as its
        /// entry in lstUpdate, so that InstallUpdate can take the chosen rows from it.
        /// </summary>
        static public void GetUnUpdate(ref List<UpdateEntry> lstUpdate, ref List<IUpdate3> lstUnUpdate)
        {
            UpdateSearcherClass updateSearch = new UpdateSearcherClass();

            // The search string selects updates that are not installed.
            foreach (IUpdate3 update in updateSearch.Search("IsInstalled=0").Updates)
            {
                UpdateEntry newEntry = new UpdateEntry();
                newEntry.Title = update.Title;
                newEntry.Description = update.Description;
                newEntry.SupportUrl = update.SupportUrl;
                newEntry.Date = update.LastDeploymentChangeTime.ToLongDateString();
                // The maximum download size becomes the row's byte size.
                newEntry.Size = (int)update.MaxDownloadSize;
                lstUpdate.Add(newEntry);
                lstUnUpdate.Add(update);
            }
        }

        // lstUpdate 用于近缓存，更新时不发挥作用
        // lstUnUpdate 从中取得更新项
        static public bool InstallUpdate(ref List<UpdateEntry> lstUpdate, ref List<IUpdate3> lstUnUpdate, List<int> lstChooseUpdate)
        {
            bool isInstall = false;

            if (session != null)
            {
                IUpdateDownloader downLoader = session.CreateUpdateDownloader();
                IUpdateInstaller2 updateInstall = (IUpdateInstaller2)session.CreateUpdateInstaller();
                downLoader.Updates = new UpdateCollectionClass();
                // Maps chosen row indexes to updates; chosen [0, 2] takes the first and third
                // update.
                for (int i = 0; i < lstChooseUpdate.Count; i++)
                {
                    downLoader.Updates.Add(lstUnUpdate[lstChooseUpdate[i]]);
                }
                //下载更新
                downLoader.Download();
                //update和下载更新一个方法
                updateInstall.Updates = downLoader.Updates;
                //安装更新
                IInstallationResult result = updateInstall.Install();
                // Rows are removed only when the whole install succeeded; otherwise both lists are
                // left as they were and false is returned.
                if (result.ResultCode == OperationResultCode.orcSucceeded)
                {
                    // Removes from the highest index down so earlier removals do not shift later
                    // ones: chosen [1, 3] removes 3, then 1. This needs the indexes sorted
                    // ascending and distinct.
                    for (int i = lstChooseUpdate.Count - 1; i >= 0; i--)
                    {
                        lstUnUpdate.RemoveAt(lstChooseUpdate[i]);
                        lstUpdate.RemoveAt(lstChooseUpdate[i]);
                    }
                    isInstall = true;
                }
            }
            return isInstall;
        }

        static public void CreateUpdateSession(object sender)
        {
            // Each call replaces any earlier session.
            session = new UpdateSessionClass();
            // 注册表为IE设置
            RegistryKey WinRegistry = Registry.CurrentUser.OpenSubKey(Config.conIEproxySettingSubKey);
            // 判断代理设置
            if (Convert.ToInt32(WinRegistry.GetValue(Config.conIEEnableProxyKey)) == 1)
            {
                session.WebProxy.Address = WinRegistry.GetValue(Config.conIEProxyServerKey).ToString();
                // Shows a credentials prompt owned by sender; with no user name entered the
                // session is dropped, and a later install returns false.
                session.WebProxy.PromptForCredentials(sender, "Input Your Passport!");
                if (session.WebProxy.UserName == null)
                {
                    session = null;
                }
            }
            WinRegistry.Close();
        }
    }
}
