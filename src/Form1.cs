using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AutoUpdateApp
{
    public partial class Form1 : Form
    {
        // 存储被选择的可用更新项的下标
        private List<int> lstChooseUpdate;
        // 判断是否发生过更新
        private bool isUpdateAction;
        // 判断是否安装
        private bool isInstall;
        // 被选择的更新大小
        private long numChooseSize;

        public Form1()
        {
            InitializeComponent();
        }

        private void btnUpdated_Click(object sender, EventArgs e)
        {
            gridUpdate.DataSource = null;
            isUpdateAction = false;
            CleanOldInfo();
            ChangeButtonStatus(false);
            // The timer polls UserProcessUpdate.IsComplete every 500 ms; the grid is only refilled
            // on the tick that sees completion.
            timer1.Enabled = true;
            UserProcessUpdate.GetUpdated();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            gridUpdate.AutoGenerateColumns = false;
            lstChooseUpdate = new List<int>();
            isUpdateAction = false;
            isInstall = false;
            numChooseSize = 0;
        }

        private void gridUpdate_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.RowIndex > -1 && !isInstall)
            {
                // The check column is read-only, so a left click on any cell of a row flips the
                // box in code; this raises CellValueChanged, which updates the selection list.
                // While an install runs no row flips, since its worker reads that list.
                gridUpdate.Rows[e.RowIndex].Cells[0].Value = !(Boolean)gridUpdate.Rows[e.RowIndex].Cells[0].Value;
            }
        }

        private void UpdateChooseUpdateList(int intRowIndex, bool isChoose)
        {
            if (isChoose)
            {
                lstChooseUpdate.Add(intRowIndex);
                // Cells[4] is the Size column; the cast expects the bound UpdateEntry.Size to be
                // an int.
                numChooseSize += (int)gridUpdate.Rows[intRowIndex].Cells[4].Value;
            }
            else
            {
                lstChooseUpdate.Remove(intRowIndex);
                numChooseSize -= (int)gridUpdate.Rows[intRowIndex].Cells[4].Value;
            }

            // The indexes are kept ascending because the install step removes rows from the last
            // index to the first.
            lstChooseUpdate.Sort();

            // Install is offered only in the available-updates mode and only when at least one row
            // is ticked.
            btnInstall.Enabled = isUpdateAction && lstChooseUpdate.Count > 0;

            AsyncToolStrip();
        }

        private void gridUpdate_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex > -1)
            {
                UpdateChooseUpdateList(e.RowIndex, (Boolean)gridUpdate.Rows[e.RowIndex].Cells[0].Value);
            }
        }

        private void btnUninstall_Click(object sender, EventArgs e)
        {

        }

        private void btnUnUpdate_Click(object sender, EventArgs e)
        {
            gridUpdate.DataSource = null;
            // This flag marks the available-updates mode; it decides whether ticking rows can
            // enable Install.
            isUpdateAction = true;
            CleanOldInfo();
            ChangeButtonStatus(false);
            // The session must exist before the search starts, because InstallUpdate does nothing
            // when the session is null.
            UserUpdate.CreateUpdateSession(this.Parent);
            timer1.Enabled = true;
            UserProcessUpdate.GetUnUpdated();
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            isInstall = true;
            ChangeButtonStatus(false);
            timer1.Enabled = true;
            // The same list instance is passed to the worker, and the worker indexes into it.
            UserProcessUpdate.InstallUpdate(lstChooseUpdate);
        }

        private void CleanOldInfo()
        {
            lstChooseUpdate.Clear();
            numChooseSize = 0;
            labToolStripUpdateCount.Text = "Count : 0/0";
            labToolStripUpdateSize.Text = "Size : 0/0";
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The bar only shows activity: it steps by 10 each tick and wraps at 100, so it does
            // not track real progress.
            toolStripProgress.Value += 10;
            if (toolStripProgress.Value >= 100)
                toolStripProgress.Value = 0;
            labToolStripStatus.Text = "Current Action : " + UserProcessUpdate.Status;

            if (UserProcessUpdate.IsComplete)
            {
                timer1.Enabled = false;
                toolStripProgress.Value = 0;
                // The handler is detached while the grid is rebound, so filling the check column
                // does not count as the user ticking rows.
                gridUpdate.CellValueChanged -= gridUpdate_CellValueChanged;
                // A finished install leaves no row ticked: the chosen indexes no longer fit the list.
                if (isInstall)
                {
                    CleanOldInfo();
                    UserProcessUpdate.GetUpdates().ForEach(entry => entry.Choose = false);
                }
                // The workers refill one list instance; the grid binds a copy, so each result is a
                // new list to it and the rows it had before leave no current row behind.
                gridUpdate.DataSource = new List<UpdateEntry>(UserProcessUpdate.GetUpdates());
                gridUpdate.CellValueChanged += gridUpdate_CellValueChanged;
                AsyncToolStrip();
                btnUnUpdate.Enabled = true;
                isInstall = false;
                ChangeButtonStatus(true);
            }
        }

        private void ChangeButtonStatus(bool isEnable)
        {
            btnUnUpdate.Enabled = isEnable;
            btnUpdated.Enabled = isEnable;
            // Install is re-enabled here only while the isInstall flag is set.
            btnInstall.Enabled = isInstall && isEnable;
        }

        private void AsyncToolStrip()
        {
            labToolStripUpdateCount.Text = "Count : " + lstChooseUpdate.Count.ToString() + "/" + UserProcessUpdate.UpdatesCount.ToString();
            labToolStripUpdateSize.Text = "Size : " + FormatSize(numChooseSize) + "/" + FormatSize(UserProcessUpdate.UpdatesSize);
        }

        /// <summary>
        /// Sizes are bytes; the units are powers of ten. For example, 25,000,000 shows as "25MB"
        /// and 15,500 shows as "15.5KB"; sizes up to 10,000 show as bytes.
        /// </summary>
        private string FormatSize(long numSize)
        {
            if (numSize > 10000000)
                return ((float)(numSize / 1000000.0)).ToString() + "MB";
            if (numSize > 10000)
                return ((float)(numSize / 1000.0)).ToString() + "KB";
            return numSize.ToString();
        }
    }
}
