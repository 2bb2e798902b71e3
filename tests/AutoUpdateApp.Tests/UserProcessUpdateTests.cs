/*
 * Tests the static UserProcessUpdate against the stub catalog. UseCatalog writes the XML to a
 * temporary file, points WUAPI_CATALOG at it and switches the Internet Explorer proxy off in the
 * registry. Run starts an action, polls IsComplete for up to 20 seconds and returns the titles
 * that GetUpdates then holds. The environment variables, the registry values and the
 * UserProcessUpdate state are shared by the whole process, so the assembly attribute below turns
 * off parallel tests for every class, Form1Tests included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoUpdateApp.Tests
{
    public class UserProcessUpdateTests
    {
        /// <summary>
        /// string.Format fills {0} with extra attributes for KB2, either nothing or
        /// result='Failed'; KB3 is already installed, so only KB1 and KB2 are to install, and KB9
        /// failed, so only KB0 counts as installed history.
        /// </summary>
        private const string Catalog = @"<catalog>
  <update title='KB1' description='d1' supportUrl='http://kb/1' date='2026-11-10' size='25000000'/>
  <update title='KB2' description='d2' supportUrl='http://kb/2' date='2026-11-11' size='5000000' {0}/>
  <update title='KB3' description='d3' supportUrl='http://kb/3' date='2026-11-12' size='50000' installed='true'/>
  <history title='KB0' description='d0' supportUrl='http://kb/0' date='2026-10-01' result='Succeeded'/>
  <history title='KB9' description='d9' supportUrl='http://kb/9' date='2026-10-02' result='Failed'/>
</catalog>";

        // Writes a catalog for the stand-in, with the IE proxy off for CreateUpdateSession.
        internal static string UseCatalog(string catalog)
        {
            // GetTempFileName creates an empty file with a new name on each call, so each test
            // gets its own catalog, which is written over it at once.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, catalog);
            Environment.SetEnvironmentVariable("WUAPI_CATALOG", path);
            SetProxy(0);
            return path;
        }

        private static void SetProxy(int proxyEnable)
        {
            // CreateSubKey opens the key under HKEY_CURRENT_USER and creates it if it is missing;
            // the server value is always written, so from test to test only the enable value
            // changes.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Config.conIEproxySettingSubKey))
            {
                key.SetValue(Config.conIEEnableProxyKey, proxyEnable);
                key.SetValue(Config.conIEProxyServerKey, "localhost:3128");
            }
        }

        private static void WaitFor(Func<bool> done)
        {
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // Returns after 20 seconds even if done never holds; callers assert afterwards, so a
            // timeout shows up as a failure.
            while (!done() && DateTime.Now < deadline)
                Thread.Sleep(10);
        }

        private static List<string> Run(Action action)
        {
            action();
            WaitFor(() => UserProcessUpdate.IsComplete);
            Assert.True(UserProcessUpdate.IsComplete);
            // The titles come from the list UserProcessUpdate keeps after the action, not from the
            // catalog file.
            return UserProcessUpdate.GetUpdates().Select(entry => entry.Title).ToList();
        }

        internal static List<string> Installed(string path)
        {
            // Reads the file the stub wrote back, so this shows what Install actually marked,
            // apart from what the app lists.
            return XElement.Load(path).Elements("update").Where(e => (string)e.Attribute("installed") == "true")
                .Select(e => (string)e.Attribute("title")).ToList();
        }

        [Fact]
        public void GetUpdatedListsOnlySucceededHistoryWithNoSize()
        {
            UseCatalog(string.Format(Catalog, ""));
            // KB9 is left out because its result is Failed; the history entries carry no size, so
            // Size and UpdatesSize both come out 0.
            Assert.Equal(new[] { "KB0" }, Run(UserProcessUpdate.GetUpdated));
            Assert.Equal(0, UserProcessUpdate.GetUpdates()[0].Size);
            Assert.Equal(1, UserProcessUpdate.UpdatesCount);
            Assert.Equal(0, UserProcessUpdate.UpdatesSize);
            Assert.Equal("GetInstallUpdates Finish", UserProcessUpdate.Status);

            // A search that throws shows Error and leaves IsComplete false.
            Environment.SetEnvironmentVariable("WUAPI_CATALOG", Path.Combine(Path.GetTempPath(), "no-such-catalog.xml"));
            UserProcessUpdate.GetUpdated();
            // IsComplete cannot be polled here because it stays false on error, so the test waits
            // for the Status text instead.
            WaitFor(() => UserProcessUpdate.Status == "GetInstallUpdates Error");
            Assert.Equal("GetInstallUpdates Error", UserProcessUpdate.Status);
            Assert.False(UserProcessUpdate.IsComplete);
        }

        [Fact]
        public void GetUnUpdatedListsUpdatesNotInstalledWithTheirTotalSize()
        {
            UseCatalog(string.Format(Catalog, ""));
            // Unlike the GetUpdated test, this one creates the update session before searching for
            // updates to install.
            UserUpdate.CreateUpdateSession(null);
            Assert.Equal(new[] { "KB1", "KB2" }, Run(UserProcessUpdate.GetUnUpdated));
            Assert.Equal(2, UserProcessUpdate.UpdatesCount);
            // This is 25,000,000 for KB1 plus 5,000,000 for KB2; the 50,000 of KB3 is left out
            // because it is already installed.
            Assert.Equal(30000000, UserProcessUpdate.UpdatesSize);
        }

        [Fact]
        public void InstallTakesTheChosenUpdatesOffTheListAndIntoTheHistory()
        {
            string path = UseCatalog(string.Format(Catalog, ""));
            UserUpdate.CreateUpdateSession(null);
            Run(UserProcessUpdate.GetUnUpdated);
            // Index 1 is the position of KB2 in the list the last GetUnUpdated left, so KB2 is
            // installed and KB1 remains.
            Assert.Equal(new[] { "KB1" }, Run(() => UserProcessUpdate.InstallUpdate(new List<int> { 1 })));
            Assert.Equal(new[] { "KB2", "KB3" }, Installed(path));
            // KB2 now shows in the history next to KB0, since the stub's Install logs it as
            // Succeeded; KB9 stays out.
            Assert.Equal(new[] { "KB0", "KB2" }, Run(UserProcessUpdate.GetUpdated));
        }

        [Fact]
        public void FailedInstallTakesNothingOff()
        {
            string path = UseCatalog(string.Format(Catalog, "result='Failed'"));
            UserUpdate.CreateUpdateSession(null);
            Run(UserProcessUpdate.GetUnUpdated);
            // The stub installs KB1 but reports orcFailed for the call because KB2 fails, and the
            // app then keeps both titles on its list even though the catalog marks KB1 installed.
            Assert.Equal(new[] { "KB1", "KB2" }, Run(() => UserProcessUpdate.InstallUpdate(new List<int> { 0, 1 })));
            Assert.Equal("InstallUpdates Error", UserProcessUpdate.Status);
            Assert.Equal(new[] { "KB1", "KB3" }, Installed(path));
        }

        [Fact]
        public void WithTheProxyOnAndNoUserNameInstallInstallsNothing()
        {
            string path = UseCatalog(string.Format(Catalog, ""));
            Environment.SetEnvironmentVariable("WUAPI_PROXY_USER", null);
            SetProxy(1);
            // The proxy is on only while the session is created and is off again before the
            // search, so the session must read the setting when it is created; with
            // WUAPI_PROXY_USER cleared, the prompt yields no user name.
            UserUpdate.CreateUpdateSession(null);
            SetProxy(0);
            Assert.Equal(new[] { "KB1", "KB2" }, Run(UserProcessUpdate.GetUnUpdated));
            // Without a proxy user name the install changes nothing: both updates stay listed and
            // the catalog still has only KB3 installed.
            Assert.Equal(new[] { "KB1", "KB2" }, Run(() => UserProcessUpdate.InstallUpdate(new List<int> { 0 })));
            Assert.Equal(new[] { "KB3" }, Installed(path));
        }
    }
}
