// Plain stand-in for the Windows Update Agent API (WUApiLib), a host service of Windows with no
// COM here. It holds only what AutoUpdateApp calls. Its state is the XML catalog named by the
// environment variable WUAPI_CATALOG, read on each call and written back by Install; the
// credential prompt answers with the user name in WUAPI_PROXY_USER.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace WUApiLib
{
    public enum OperationResultCode
    {
        orcNotStarted,
        orcInProgress,
        orcSucceeded,
        orcSucceededWithErrors,
        orcFailed,
        orcAborted
    }

    public interface IUpdate3
    {
        string Title { get; }
        string Description { get; }
        string SupportUrl { get; }
        DateTime LastDeploymentChangeTime { get; }
        decimal MaxDownloadSize { get; }
    }

    public interface IUpdateHistoryEntry
    {
        string Title { get; }
        string Description { get; }
        string SupportUrl { get; }
        DateTime Date { get; }
        OperationResultCode ResultCode { get; }
    }

    public interface IUpdateHistoryEntryCollection : IEnumerable
    {
    }

    public interface ISearchResult
    {
        UpdateCollectionClass Updates { get; }
    }

    public interface IInstallationResult
    {
        OperationResultCode ResultCode { get; }
    }

    public interface IUpdateDownloader
    {
        UpdateCollectionClass Updates { get; set; }
        /// <summary>
        /// Download returns nothing in this stub, while in the Windows Update Agent API it returns
        /// an IDownloadResult.
        /// </summary>
        void Download();
    }

    public interface IUpdateInstaller2
    {
        UpdateCollectionClass Updates { get; set; }
        IInstallationResult Install();
    }

    public class UpdateCollectionClass : List<IUpdate3>
    {
    }

    public class WebProxy
    {
        public string Address { get; set; }
        public string UserName { get; private set; }

        // Stands in for the credential dialog: the answer is WUAPI_PROXY_USER, none when it is empty.
        public void PromptForCredentials(object parentWindow, string title)
        {
            string user = Environment.GetEnvironmentVariable("WUAPI_PROXY_USER");
            UserName = string.IsNullOrEmpty(user) ? null : user;
        }
    }

    public class UpdateSearcherClass
    {
        // Understands the criteria "IsInstalled=0" and "IsInstalled=1".
        public ISearchResult Search(string criteria)
        {
            // Any criteria other than IsInstalled=1 search for updates that are not installed, so
            // a query such as IsInstalled=1 and Type='Software' gives not-installed updates here;
            // Windows Update honours the whole query and rejects one it cannot parse.
            bool installed = criteria.Replace(" ", "") == "IsInstalled=1";
            UpdateCollectionClass updates = new UpdateCollectionClass();
            updates.AddRange(Catalog.Load().Elements("update")
                .Where(e => ((bool?)e.Attribute("installed") ?? false) == installed)
                .Select(e => new CatalogEntry(e)));
            return new SearchResult(updates);
        }

        public int GetTotalHistoryCount()
        {
            return Catalog.Load().Elements("history").Count();
        }

        public IUpdateHistoryEntryCollection QueryHistory(int startIndex, int count)
        {
            HistoryCollection history = new HistoryCollection();
            history.AddRange(Catalog.Load().Elements("history").Skip(startIndex).Take(count)
                .Select(e => new CatalogEntry(e)));
            return history;
        }
    }

    public class UpdateSessionClass
    {
        private readonly WebProxy webProxy = new WebProxy();

        public WebProxy WebProxy
        {
            get { return webProxy; }
        }

        public IUpdateDownloader CreateUpdateDownloader()
        {
            return new Installer();
        }

        public IUpdateInstaller2 CreateUpdateInstaller()
        {
            return new Installer();
        }
    }

    internal static class Catalog
    {
        private static string Path
        {
            get { return Environment.GetEnvironmentVariable("WUAPI_CATALOG"); }
        }

        public static XElement Load()
        {
            return XElement.Load(Path);
        }

        public static void Save(XElement catalog)
        {
            catalog.Save(Path);
        }
    }

    // One <update> or <history> element of the catalog.
    internal class CatalogEntry : IUpdate3, IUpdateHistoryEntry
    {
        private readonly XElement element;

        public CatalogEntry(XElement element)
        {
            this.element = element;
        }

        public string Title { get { return (string)element.Attribute("title"); } }
        public string Description { get { return (string)element.Attribute("description"); } }
        public string SupportUrl { get { return (string)element.Attribute("supportUrl"); } }
        public DateTime Date { get { return (DateTime)element.Attribute("date"); } }
        public DateTime LastDeploymentChangeTime { get { return Date; } }
        public decimal MaxDownloadSize { get { return (decimal?)element.Attribute("size") ?? 0; } }

        public OperationResultCode ResultCode
        {
            get { return (OperationResultCode)Enum.Parse(typeof(OperationResultCode), "orc" + (string)element.Attribute("result")); }
        }
    }

    internal class HistoryCollection : List<IUpdateHistoryEntry>, IUpdateHistoryEntryCollection
    {
    }

    internal class SearchResult : ISearchResult
    {
        public SearchResult(UpdateCollectionClass updates)
        {
            Updates = updates;
        }

        public UpdateCollectionClass Updates { get; private set; }
    }

    internal class InstallationResult : IInstallationResult
    {
        public OperationResultCode ResultCode { get; set; }
    }

    internal class Installer : IUpdateDownloader, IUpdateInstaller2
    {
        public UpdateCollectionClass Updates { get; set; }

        // Nothing to fetch here: the catalog holds no payloads.
        public void Download()
        {
        }

        // Marks each update installed and logs it; one marked result="Failed" stays as it is.
        public IInstallationResult Install()
        {
            XElement catalog = Catalog.Load();
            InstallationResult result = new InstallationResult { ResultCode = OperationResultCode.orcSucceeded };
            foreach (IUpdate3 update in Updates)
            {
                XElement element = catalog.Elements("update").First(e => (string)e.Attribute("title") == update.Title);
                string outcome = (string)element.Attribute("result") == "Failed" ? "Failed" : "Succeeded";
                // One failed update makes the whole result orcFailed even when others succeeded,
                // whereas Windows Update reports orcSucceededWithErrors for such a mix.
                if (outcome == "Failed")
                    result.ResultCode = OperationResultCode.orcFailed;
                else
                    element.SetAttributeValue("installed", "true");
                catalog.Add(new XElement("history",
                    new XAttribute("title", update.Title),
                    new XAttribute("description", update.Description ?? ""),
                    new XAttribute("supportUrl", update.SupportUrl ?? ""),
                    new XAttribute("date", DateTime.Today.ToString("yyyy-MM-dd")),
                    new XAttribute("result", outcome)));
            }
            Catalog.Save(catalog);
            return result;
        }
    }
}
