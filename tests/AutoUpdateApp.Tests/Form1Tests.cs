/*
 * Exercises Form1 end to end against the stub catalog. Each test writes a catalog through
 * UserProcessUpdateTests.UseCatalog, presses btnUnUpdate, btnUpdated or btnInstall, ticks grid
 * rows and then reads the count and size labels of statusStrip. Form1 finishes each action on
 * timer1, so the helpers pump the message loop until btnUpdated is enabled again, which the tests
 * take as the sign that the action is over. xUnit builds a new instance, and so a newly shown
 * Form1, for each test and disposes it afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AutoUpdateApp.Tests
{
    // Drives Form1 under Xvfb as a user would: buttons are clicked and grid rows get left clicks.
    public class Form1Tests : IDisposable
    {
        private readonly Form1 form = new Form1();

        public Form1Tests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches child controls at every depth; Single throws when the name matches no
            // control or more than one, so a renamed control fails the test here.
            return (T)form.Controls.Find(name, true).Single();
        }

        private DataGridView Grid
        {
            get { return Find<DataGridView>("gridUpdate"); }
        }

        private string Status(string name)
        {
            // The label is looked up by its Name; an unknown name gives a null item, and reading
            // its Text then throws.
            return Find<StatusStrip>("statusStrip").Items[name].Text;
        }

        // Clicks a button and lets timer1 run until the action has finished.
        private void Click(string button)
        {
            Find<Button>(button).PerformClick();
            WaitForAction();
        }

        private void WaitForAction()
        {
            // Application.DoEvents lets timer1 and other queued messages run on this thread;
            // without it the loop would block the form and wait out the full 20 seconds. The final
            // assertion turns a timeout into a failure.
            DateTime deadline = DateTime.Now.AddSeconds(20);
            while (!Find<Button>("btnUpdated").Enabled && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(Find<Button>("btnUpdated").Enabled);
        }

        // As a mouse click does, it makes the row current before the grid raises CellMouseClick.
        private void LeftClickRow(int row)
        {
            Grid.CurrentCell = Grid.Rows[row].Cells[1];
            // OnCellMouseClick is protected, so it is called through reflection with column 1, the
            // given row and a single left click at 0,0.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Grid,
                new object[] { new DataGridViewCellMouseEventArgs(1, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        }

        /// <summary>
        /// Sizes add up to 25,000,000 + 5,000,000 + 50,000 = 30,050,000 bytes, shown as 30.05MB;
        /// KB0 is the only history entry, so btnUpdated lists one row.
        /// </summary>
        private const string Catalog = @"<catalog>
  <update title='KB1' date='2026-11-10' size='25000000'/>
  <update title='KB2' date='2026-11-11' size='5000000'/>
  <update title='KB3' date='2026-11-12' size='50000'/>
  <history title='KB0' date='2026-10-01' result='Succeeded'/>
</catalog>";

        [Fact]
        public void TickingRowsShowsTheChosenCountAndSize()
        {
            UserProcessUpdateTests.UseCatalog(Catalog);
            Click("btnUnUpdate");
            LeftClickRow(0);
            LeftClickRow(1);
            // Ticking KB1 and KB2 chooses 25,000,000 + 5,000,000 = 30,000,000 bytes, which the
            // label shows as 30MB against the 30.05MB total.
            Assert.Equal("Count : 2/3", Status("labToolStripUpdateCount"));
            Assert.Equal("Size : 30MB/30.05MB", Status("labToolStripUpdateSize"));
            Assert.True(Find<Button>("btnInstall").Enabled);

            // A second click on the same row unticks it, which leaves only the 25MB of KB1.
            LeftClickRow(1);
            Assert.Equal("Count : 1/3", Status("labToolStripUpdateCount"));
            Assert.Equal("Size : 25MB/30.05MB", Status("labToolStripUpdateSize"));

            // A new search forgets the chosen size.
            Click("btnUnUpdate");
            LeftClickRow(2);
            Assert.Equal("Size : 50KB/30.05MB", Status("labToolStripUpdateSize"));

            Click("btnUpdated");
            LeftClickRow(0);
            // History rows cannot be installed: with KB0 ticked the count reads 1/1, yet
            // btnInstall stays disabled.
            Assert.Equal("Count : 1/1", Status("labToolStripUpdateCount"));
            Assert.False(Find<Button>("btnInstall").Enabled);
        }

        [Fact]
        public void InstallLeavesTheRemainingUpdatesUnticked()
        {
            string path = UserProcessUpdateTests.UseCatalog(Catalog);
            Click("btnUnUpdate");
            LeftClickRow(0);
            LeftClickRow(2);
            // A click while the install runs ticks nothing.
            Find<Button>("btnInstall").PerformClick();
            LeftClickRow(1);
            Assert.False((bool)Grid.Rows[1].Cells[0].Value);
            // btnInstall stays disabled for as long as the action runs.
            Assert.False(Find<Button>("btnInstall").Enabled);
            WaitForAction();
            // After KB1 and KB3 are installed, only KB2 is left, and it comes back unticked, so
            // nothing is chosen: 0/1.
            Assert.Equal("KB2", Grid.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
            Assert.False((bool)Grid.Rows[0].Cells[0].Value);
            Assert.Equal("Count : 0/1", Status("labToolStripUpdateCount"));

            LeftClickRow(0);
            Click("btnInstall");
            // Installing the last update empties the grid, and the catalog file then marks all
            // three updates installed.
            Assert.Equal(0, Grid.Rows.Count);
            Assert.Equal(new[] { "KB1", "KB2", "KB3" }, UserProcessUpdateTests.Installed(path));
        }
    }
}
