/*
 * Runs the install engine on one generated Windows-type component that has an install package, a
 * file-system task and the validations under test. It then checks the overall InstallResults:
 * Success when every validation passes, and Warning when some fail, with each failure recorded by
 * name in InstallLogResultsFile. Local TCP and HTTP listeners give the validations something to
 * reach. A port that was bound and then released gives a closed one.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Syrinex.Install;
using Xunit;

public class ValidationTests
{
    /// <summary>
    /// xUnit creates a class instance per test, so each test gets its own release folder.
    /// </summary>
    private readonly Release _release = new Release();

    /// <summary>
    /// Each parameter is an "InputName|InputValue" pair turned into a ValidationParameter element.
    /// Values are inserted into the XML without escaping.
    /// </summary>
    private static string Validation(string name, string type, params string[] parameters) =>
        $"<Validation><Name>{name}</Name><Type>{type}</Type><ValidationParameters>" +
        string.Concat(parameters.Select(p => $"<ValidationParameter><InputName>{p.Split('|')[0]}</InputName><InputValue>{p.Split('|')[1]}</InputValue></ValidationParameter>")) +
        "</ValidationParameters></Validation>";

    /// <summary>
    /// Each run installs a package with new product and upgrade codes, so nothing left in the
    /// shared store by another test matches. {{Root}} in the interpolated string becomes the token
    /// {Root}, the parameter Load sets to the install folder.
    /// </summary>
    private InstallResults Run(string validations)
    {
        string upgrade = Release.Code();
        _release.Package("checked.msi", Release.Code(), upgrade, "1.0.0.0");
        Configuration config = _release.Load($@"<Component><Name>Checked</Name><Type>Windows</Type>
  <InstallPackage><Name>checked.msi</Name><UpgradeCode>{upgrade}</UpgradeCode><Arguments><Argument Name='INSTALLDIR' Value='{{Root}}' /></Arguments></InstallPackage>
  <FileSystemTasks><FileSystemTask Name='data' Type='Create' Target='{{Root}}/data' SetPermission='false' Permissions='Read' /></FileSystemTasks>
  <Validations>{validations}</Validations></Component>",
            // Validations run as the service account: here the account this test runs as.
            $"<Parameter><Name>WindowsUsername</Name><Value>{System.Environment.UserName}</Value></Parameter><Parameter><Name>WindowsPassword</Name><Value>-</Value></Parameter>");
        return _release.Engine(config).RunInstallEngine(Release.Find(config, "Checked"));
    }

    [Fact]
    public void HttpAndTcpValidationsPassAgainstLocalListeners()
    {
        // Port 0 lets the system choose a free port, and one accept is left pending for the TCP
        // check's connection.
        var tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        tcp.AcceptSocketAsync();
        // The HTTP listener uses the next port up, e.g. 41001 when TCP got 41000; that port must
        // be free.
        int httpPort = ((IPEndPoint)tcp.LocalEndpoint).Port + 1;
        var http = new HttpListener();
        http.Prefixes.Add($"http://127.0.0.1:{httpPort}/");
        http.Start();
        // A single request is answered with an empty response, after which the background task
        // ends.
        Task.Run(() => { var context = http.GetContext(); context.Response.Close(); });
        try
        {
            Assert.Equal(InstallResults.Success, Run(
                Validation("web", "HTTP", $"Address|http://127.0.0.1:{httpPort}/") +
                Validation("port", "TCP", "Server|web=127.0.0.1", $"Port|{((IPEndPoint)tcp.LocalEndpoint).Port}")));
        }
        finally
        {
            // Both listeners are stopped even when the run throws, freeing their ports for later
            // tests.
            http.Stop();
            tcp.Stop();
        }
    }

    [Fact]
    public void FailedValidationsMakeTheInstallAWarningAndAreEachRecorded()
    {
        // Binding port 0 and stopping at once gives a port that most likely has no listener during
        // the run.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // Disk checks read the folder's ACL, which Mono does not implement: they fail here.
        Assert.Equal(InstallResults.Warning, Run(Validation("port", "TCP", "Server|127.0.0.1", $"Port|{closedPort}") +
            Validation("disk", "Disk", $"Path|{Path.GetTempPath()}", "AccessPermission|Read") +
            Validation("files", "FileSystemTask", "ValidateTier|false", $"Root|{_release.Install}")));
        // The file-system-task validation became one disk check per task ("data").
        foreach (string name in new[] { "port", "disk", "data" })
        {
            // InstallLogResultsFile.Instance is shared, so the check looks for a Failed entry with
            // each name rather than counting all entries.
            Assert.Contains(InstallLogResultsFile.Instance.InstallResults, r => r.Name == name && r.Result == InstallResults.Failed);
        }
    }
}
