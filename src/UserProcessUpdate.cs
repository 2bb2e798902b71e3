/*
 * Runs the Windows Update jobs off the UI thread and keeps their results in static fields that the
 * form polls on its timer. Each start method resets state, sets the action and status text, and
 * calls BeginInvoke on a delegate bound to a UserUpdate method, passing the shared lists by ref.
 * The matching callback runs when the job ends, calls EndInvoke, and sets the count, the size and
 * isComplete. InstallUpdate needs a prior GetUnUpdated, since the indexes it receives point into
 * the lists that call filled.
 */
using System;
using System.Collections.Generic;
using WUApiLib;

namespace AutoUpdateApp
{
    class UserProcessUpdate
    {
        /// <summary>
        /// Both hold strings; they are written by the start methods and by the callbacks on the
        /// worker side, and read by the timer.
        /// </summary>
        private static object status;
        private static object action;
        /// <summary>
        /// False while a job runs; only a callback whose EndInvoke succeeded sets it true.
        /// </summary>
        private static bool isComplete;
        private static List<UpdateEntry> lstUserUpdate;
        private static List<IUpdate3> lstUnUpdate;
        /// <summary>
        /// Sum of the Size of the listed entries after a pending-update search; 0 after a history
        /// fetch or an install.
        /// </summary>
        private static long numTotalUpdatesSize;
        private static int numUserUpdateCount;

        public static string Status
        {
            get
            {
                // Before any job has run both are null, so the getter stores empty strings and
                // returns a single space.
                if (status == null)
                    status = "";
                if (action == null)
                    action = "";
                return action.ToString() + " " + status.ToString();
            }
        }

        public static bool IsComplete
        {
            get { return isComplete; }
        }

        // 用于DataGridView.DataSource来源
        public static List<UpdateEntry> GetUpdates()
        {
            // The workers clear and refill this same list instance, so the form binds a copy of it.
            return lstUserUpdate;
        }

        public static int UpdatesCount
        {
            get { return numUserUpdateCount; }
        }

        public static long UpdatesSize
        {
            get { return numTotalUpdatesSize; }
        }

        /// <summary>
        /// 获取已安装的更新的回调函数
        /// </summary>
        /// <param name="ar">异步调用返回参数</param>
        /// <remarks>
        /// 声明为 OneWay 类型
        /// </remarks>
        [System.Runtime.Remoting.Messaging.OneWay]
        static private void GetUpdatedCallbackResult(IAsyncResult ar)
        {
            // EndInvoke must be called on the delegate BeginInvoke was called on, so it is
            // recovered from the AsyncResult.
            GetUpdatedCallBack caller = (GetUpdatedCallBack)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            try
            {
                // EndInvoke writes the worker's final ref value back; the worker only adds to the
                // list it was given, so the field still holds the instance CleanUpdateList
                // prepared.
                caller.EndInvoke(ref lstUserUpdate, ar);
            }
            catch (Exception)
            {
                // EndInvoke rethrows a failure in the worker: the status shows Error, isComplete
                // stays false and the timer keeps running.
                status = Config.ActionStatus.Error.ToString();
                return;
            }
            if (ar.IsCompleted)
            {
                status = Config.ActionStatus.Finish.ToString();
                numUserUpdateCount = lstUserUpdate.Count;
                // History entries are built with Size 0, so there is no total to sum.
                numTotalUpdatesSize = 0;
                isComplete = true;
            }
        }

        /// <summary>
        /// 获取可用更新的回调函数
        /// </summary>
        /// <param name="ar">异步调用返回参数</param>
        /// <remarks>
        /// 声明为 OneWay 类型
        /// </remarks>
        [System.Runtime.Remoting.Messaging.OneWay]
        static private void GetUnUpdatedCallbackResult(IAsyncResult ar)
        {
            // 产生[异步调用的方式]
            GetUnUpdateCallBack caller = (GetUnUpdateCallBack)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            // 取得[调用结束之后的返回值的数据]
            try
            {
                caller.EndInvoke(ref lstUserUpdate, ref lstUnUpdate, ar);
            }
            catch (Exception)
            {
                status = Config.ActionStatus.Error.ToString();
                return;
            }
            // 如果结束，完成大量数据初始化
            if (ar.IsCompleted)
            {
                status = Config.ActionStatus.Finish.ToString();
                numUserUpdateCount = lstUserUpdate.Count;
                foreach (UpdateEntry entry in lstUserUpdate)
                {
                    // Starts from 0 because CleanUpdateList zeroed it; entries of 1,500,000 and
                    // 800,000 give 2,300,000.
                    numTotalUpdatesSize += entry.Size;
                }
                isComplete = true;
            }
        }

        /// <summary>
        /// 安装已下载的可用更新的回调函数
        /// </summary>
        /// <param name="ar">异步调用返回参数</param>
        /// <remarks>
        /// 声明为 OneWay 类型
        /// </remarks>
        [System.Runtime.Remoting.Messaging.OneWay]
        static private void InstallUpdatedCallbackResult(IAsyncResult ar)
        {
            InstallUpdateCallBack caller = (InstallUpdateCallBack)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            bool isInstall;
            try
            {
                // Rethrows any exception from UserUpdate.InstallUpdate, which then lands in the
                // catch.
                isInstall = caller.EndInvoke(ref lstUserUpdate, ref lstUnUpdate, ar);
            }
            catch (Exception)
            {
                status = Config.ActionStatus.Error.ToString();
                return;
            }
            if (ar.IsCompleted)
            {
                // A failed install, or one with no session, shows as Error.
                status = (isInstall ? Config.ActionStatus.Finish : Config.ActionStatus.Error).ToString();
                // A successful install removes the installed rows, so this is the count of what
                // remains.
                numUserUpdateCount = lstUserUpdate.Count;
                numTotalUpdatesSize = 0;
                isComplete = true;
            }
        }

        public static void GetUpdated()
        {
            CleanUpdateList();
            action = Config.ActionKind.GetInstallUpdates.ToString();
            status = Config.ActionStatus.Working.ToString();
            GetUpdatedCallBack actioner = new GetUpdatedCallBack(UserUpdate.GetUpdated);
            AsyncCallback callResult = new AsyncCallback(GetUpdatedCallbackResult);
            // The worker fills the list in place; the state argument is null because the callback
            // gets the delegate from the AsyncResult.
            actioner.BeginInvoke(ref lstUserUpdate, callResult, null);
        }

        public static void GetUnUpdated()
        {
            CleanUpdateList();
            action = Config.ActionKind.GetUnInstallUpdates.ToString();
            status = Config.ActionStatus.Working.ToString();
            GetUnUpdateCallBack actioner = new GetUnUpdateCallBack(UserUpdate.GetUnUpdate);
            AsyncCallback callResult = new AsyncCallback(GetUnUpdatedCallbackResult);
            // Both lists go to the worker, which fills them at matching indexes.
            actioner.BeginInvoke(ref lstUserUpdate, ref lstUnUpdate, callResult, null);
        }

        /// <summary>
        /// The lists are not cleared here, because the worker looks up the pending updates at the
        /// row indexes the caller chose.
        /// </summary>
        public static void InstallUpdate(List<int> lstChooseUpdate)
        {
            isComplete = false;
            action = Config.ActionKind.InstallUpdates.ToString();
            status = Config.ActionStatus.Working.ToString();
            InstallUpdateCallBack actioner = new InstallUpdateCallBack(UserUpdate.InstallUpdate);
            AsyncCallback callResult = new AsyncCallback(InstallUpdatedCallbackResult);
            // lstChooseUpdate is the caller's own list, not a copy, and the worker reads it while
            // running.
            actioner.BeginInvoke(ref lstUserUpdate, ref lstUnUpdate, lstChooseUpdate, callResult, null);
        }

        /// <summary>
        /// Creates the lists on first use and afterwards clears them in place, so one instance of
        /// each lives on across jobs.
        /// </summary>
        private static void CleanUpdateList()
        {
            isComplete = false;
            if (lstUserUpdate == null)
                lstUserUpdate = new List<UpdateEntry>();
            else
                lstUserUpdate.Clear();
            if (lstUnUpdate == null)
                lstUnUpdate = new List<IUpdate3>();
            else
                lstUnUpdate.Clear();
            // The count is not reset; it keeps its last value until the next callback sets it.
            numTotalUpdatesSize = 0;
        }
    }

    /// <summary>
    /// One row of the update grid; the columns bind Choose, Title, Date, SupportUrl and Size by
    /// name.
    /// </summary>
    public class UpdateEntry
    {
        bool isChoose;
        string strTitle, strDescription, strSupportUrl, strDate;
        /// <summary>
        /// Bytes; the form reads this cell as an int to add it to its chosen total.
        /// </summary>
        int numSize;

        public bool Choose
        {
            get { return isChoose; }
            set { isChoose = value; }
        }

        public string Title
        {
            get { return strTitle; }
            set { strTitle = value; }
        }

        public string Description
        {
            get { return strDescription; }
            set { strDescription = value; }
        }

        public string SupportUrl
        {
            get { return strSupportUrl; }
            set { strSupportUrl = value; }
        }

        public string Date
        {
            get { return strDate; }
            set { strDate = value; }
        }

        public int Size
        {
            get { return numSize; }
            set { numSize = value; }
        }
    }
}
