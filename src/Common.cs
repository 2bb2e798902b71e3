/*
 * Shared definitions: the registry location and value names that UserUpdate.CreateUpdateSession
 * reads to copy the Internet Settings proxy, text prefixes for the status strip, the enums whose
 * names UserProcessUpdate turns into its status text, and the three delegate types that
 * UserProcessUpdate binds to UserUpdate's methods and runs with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using WUApiLib;

namespace AutoUpdateApp
{
    internal static class Config
    {
        public const string conIEproxySettingSubKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\";
        public const string conIEEnableProxyKey = "ProxyEnable";
        public const string conIEProxyServerKey = "ProxyServer";
        public const string conCurrentStatus = "Current Action : ";
        public const string conUpdatesCount = "Count : ";
        public const string conUpdatesSize = "Size : ";
        public const string conSymbolDiv = "/";
        public const string conStringDiv = " ";

        /// <summary>
        /// Each name, through ToString, becomes the first word of UserProcessUpdate.Status, for
        /// example "GetUnInstallUpdates Working".
        /// </summary>
        public enum ActionKind
        {
            /// <summary>
            /// 取得安装更新项
            /// </summary>
            GetInstallUpdates,
            /// <summary>
            /// 取得可用更新项
            /// </summary>
            GetUnInstallUpdates,
            /// <summary>
            /// 安装更新项
            /// </summary>
            InstallUpdates
        }

        /// <summary>
        /// Start is never set.
        /// </summary>
        public enum ActionStatus
        {
            Start,
            /// <summary>
            /// Working is set when a job starts; a callback later replaces it with Finish or Error.
            /// </summary>
            Working,
            Finish,
            Error
        }
    }

    /// <summary>
    /// 取得所有可用更新的委托定义
    /// </summary>
    /// <param name="lstUpdate">用于显示的</param>
    /// <param name="lstUnUpdate">所有UpdateCollection类</param>
    public delegate void GetUnUpdateCallBack(ref List<UpdateEntry> lstUpdate, ref List<IUpdate3> lstUnUpdate);

    /// <summary>
    /// 取得安装更新的委托定义
    /// </summary>
    /// <param name="lstUpdate">所有UpdateEntry</param>
    public delegate void GetUpdatedCallBack(ref List<UpdateEntry> lstUpdate);

    /// <summary>
    /// 安装更新的委托定义
    /// </summary>
    public delegate bool InstallUpdateCallBack(ref List<UpdateEntry> lstUpdate, ref List<IUpdate3> lstUnUpdate, List<int> lstChooseUpdate);
}
