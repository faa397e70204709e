/*
 * Runs the install engine end to end against a Release fixture that xUnit creates fresh for each
 * test. The fixture writes release files, loads a Configuration from component and parameter XML,
 * builds packages, and creates engines. The tests cover token resolution in parameters, file
 * system tasks with config edits and a zip, package installs, detection of installed products by
 * upgrade code, an upgrade that backs up, restores and migrates files, a hotfix that replaces only
 * older files, and the results file. The package tests install real products, so state outside the
 * fixture's folders changes too.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ionic.Zip;
using Syrinex.Install;
using Syrinex.Install.Msi;
using Xunit;

public class InstallEngineTests
{
    private readonly Release _release = new Release();

    [Fact]
    public void ConfigurationResolvesSpecialFoldersEnvironmentAndParameters()
    {
        Configuration config = _release.Load("", "<Parameter><Name>Data</Name><Value>{!ApplicationData}/syrinex</Value></Parameter>" +
            "<Parameter><Name>Home</Name><Value>{%HOME}</Value></Parameter>");
        Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/syrinex", config.ReleaseDefinition.FindParameter("Data").Value);
        Assert.Equal(Environment.GetEnvironmentVariable("HOME"), config.ReleaseDefinition.FindParameter("Home").Value);
        Assert.Equal(_release.ReleasePath, config.ReleasePath);
        Assert.Equal("2.0.0.0", config.ReleaseVersion.ToString());
    }

    [Fact]
    public void ComponentOfFilesConfigEditsAndZipIsInstalled()
    {
        // The greeting value is replaced through the config file parameter, and the logs value
        // supplies the folder name read by the logs task.
        _release.Write("files/app.config", "<configuration><appSettings><add key='greeting' value='PLACEHOLDER' /><add key='logs' value='logfiles' /></appSettings></configuration>");
        _release.Write("docs/readme.txt", "read me");
        _release.Write("docs/guide/faq/intro.txt", "intro");
        // Task order matters. app.config is copied before the logs task reads its folder name from
        // it by XPath, filling {0} with "logfiles". docs is copied before the move renames it to
        // help.
        Configuration config = _release.Load(@"<Component><Name>Files</Name><Type>Zip</Type><InstallDir>{Root}</InstallDir>
  <FileSystemTasks>
    <FileSystemTask Name='root' Type='Create' Target='{Root}' SetPermission='false' />
    <FileSystemTask Name='config' Type='Copy' Source='files/app.config' Target='{Root}/app.config' Overwrite='true' />
    <FileSystemTask Name='logs' Type='Create' Target='{^Root}/{0},{Root}/app.config,/configuration/appSettings/add[@key=""logs""]/@value' SetPermission='false' />
    <FileSystemTask Name='docs' Type='Copy' Source='docs' Target='{Root}/docs' Overwrite='true' SetPermission='false' />
    <FileSystemTask Name='move' Type='Move' Source='{Root}/docs' Target='{Root}/help' Overwrite='true' />
  </FileSystemTasks>
  <ConfigFiles><ConfigFile><Name>app.config</Name><ConfigFileParameters><ConfigFileParameter><Name>Greeting</Name><Settings>
    <Setting Find=""/configuration/appSettings/add[@key='greeting']/@value"" Value='{0}' Type='Replace' Search='XPath' />
  </Settings></ConfigFileParameter></ConfigFileParameters></ConfigFile></ConfigFiles>
  <ZipSettings><ZipFolders><ZipFolder><FolderPath>docs</FolderPath><ArchivePath>help</ArchivePath></ZipFolder></ZipFolders>
    <OutputFileName>bundle.zip</OutputFileName><OutputFolderPath>{Root}</OutputFolderPath></ZipSettings>
</Component>", "<Parameter><Name>Greeting</Name><Value>hello</Value></Parameter>");

        // A single run performs the file tasks, the config edits and the zip for the component.
        Assert.Equal(InstallResults.Success, _release.Engine(config).RunInstallEngine(Release.Find(config, "Files")));

        // The edited app.config now holds the Greeting parameter's value, "hello".
        Assert.Equal("hello", XDocument.Load(Path.Combine(_release.Install, "app.config")).Descendants("add").First().Attribute("value").Value);
        Assert.True(Directory.Exists(Path.Combine(_release.Install, "logfiles")));
        Assert.True(File.Exists(Path.Combine(_release.Install, "help", "readme.txt")));
        Assert.False(Directory.Exists(Path.Combine(_release.Install, "docs")));
        using (ZipFile zip = ZipFile.Read(Path.Combine(_release.Install, "bundle.zip")))
        {
            // Names are sorted so the check does not depend on entry order, and nested folders
            // keep their paths under the archive path help.
            Assert.Equal(new[] { "help/guide/faq/intro.txt", "help/readme.txt" }, zip.EntryFileNames.OrderBy(n => n).ToArray());
        }
    }

    [Fact]
    public void MsiComponentIsInstalledAndItsFolderBecomesInstallDir()
    {
        string upgrade = Release.Code();
        // The package gets a fresh product code and shares the test's upgrade code, so it can
        // later be found through that code.
        _release.Package("web.msi", Release.Code(), upgrade, "2.0.0.0");
        Configuration config = _release.Load($@"<Component><Name>Web</Name><Type>Windows</Type>
  <InstallPackage><Name>web.msi</Name><UpgradeCode>{upgrade}</UpgradeCode><Arguments><Argument Name='INSTALLDIR' Value='{{Root}}' /></Arguments></InstallPackage>
</Component>", "<Parameter><Name>InstallDir</Name><Value /></Parameter>");

        Assert.Equal(InstallResults.Success, _release.Engine(config).RunInstallEngine(Release.Find(config, "Web")));

        Assert.Equal("2.0.0.0", ProductController.FindRelatedTORVODEXProducts(upgrade).Single().VersionString);
        // The InstallDir parameter starts empty and is set to the folder the package went to.
        Assert.Equal(_release.Install, config.ReleaseDefinition.FindParameter("InstallDir").Value);
        Assert.Equal(InstallStatus.Installed, Release.Find(config, "Web").Status);
    }

    [Fact]
    public void InstalledComponentsAreDetectedByUpgradeCode()
    {
        string upgrade = Release.Code();
        ProductController.InstallTorvodexProduct(_release.Package("old.msi", Release.Code(), upgrade, "1.5.0.0"), $"INSTALLDIR={_release.Install}", UILevel.None);
        ProductController.InstallTorvodexProduct(_release.Package("older.msi", Release.Code(), upgrade, "1.2.0.0"), "", UILevel.None);
        Configuration config = _release.Load($@"<Component><Name>Web</Name><InstallPackage><Name>web.msi</Name><UpgradeCode>{upgrade}</UpgradeCode></InstallPackage></Component>
<Component><Name>Other</Name><InstallPackage><Name>other.msi</Name><UpgradeCode>{Release.Code()}</UpgradeCode></InstallPackage></Component>");

        InstallEngine.DetectInstalledComponents(config);

        Assert.Equal("1.5.0.0", Release.Find(config, "Web").MsiProduct.VersionString);
        Assert.Equal(_release.Install, Release.Find(config, "Web").Component.InstallDir);
        // A fresh upgrade code matches no installed product, so nothing is detected.
        Assert.Null(Release.Find(config, "Other").MsiProduct);
    }

    [Fact]
    public void UpgradeBacksUpUninstallsInstallsRestoresAndMigrates()
    {
        string upgrade = Release.Code(), oldProduct = Release.Code();
        ProductController.InstallTorvodexProduct(_release.Package("v1.msi", oldProduct, upgrade, "1.0.0.0"), $"INSTALLDIR={_release.Install}", UILevel.None);
        Directory.CreateDirectory(_release.Install);
        // These files stand for data left by version 1 that the upgrade must carry over.
        File.WriteAllText(Path.Combine(_release.Install, "settings.xml"), "<settings>kept</settings>");
        File.WriteAllText(Path.Combine(_release.Install, "web.config"), "<configuration><old>1</old></configuration>");
        _release.Package("v2.msi", Release.Code(), upgrade, "2.0.0.0");
        _release.Write("Migration/web.xsl", "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
            "<xsl:template match='/configuration'><configuration><migrated><xsl:value-of select='old' /></migrated></configuration></xsl:template></xsl:stylesheet>");
        Configuration config = _release.Load($@"<Component><Name>Web</Name><Type>Windows</Type>
  <InstallPackage><Name>v2.msi</Name><UpgradeCode>{upgrade}</UpgradeCode><Version>2.0.0.0</Version><Arguments><Argument Name='INSTALLDIR' Value='{{Root}}' /></Arguments></InstallPackage>
  <Upgrades><Upgrade><Version Major='1' />
    <BackupFiles><File><Name>settings.xml</Name><Path>.</Path><Restore>true</Restore></File></BackupFiles>
    <MigrateFiles><File><Name>web.config</Name><Path>.</Path><XslFile>web.xsl</XslFile></File></MigrateFiles>
  </Upgrade></Upgrades>
</Component>");
        InstallEngine.DetectInstalledComponents(config);
        InstallComponent web = Release.Find(config, "Web");
        // The status is forced to Upgrade after detection, so the run follows the upgrade path.
        web.Status = InstallStatus.Upgrade;

        using (Release.Msiexec())
        {
            Assert.Equal(InstallResults.Success, _release.Engine(config).RunInstallEngine(web));
        }

        Assert.Equal("2.0.0.0", ProductController.FindRelatedTORVODEXProducts(upgrade).Single().VersionString);
        Assert.Equal("<settings>kept</settings>", File.ReadAllText(Path.Combine(_release.Install, "settings.xml")));
        // The stylesheet copied the old element's text "1" into migrated.
        Assert.Equal("1", XDocument.Load(Path.Combine(_release.Install, "web.config")).Root.Element("migrated").Value);
    }

    [Fact]
    public void HotfixReplacesOlderFilesOnlyAndBacksThemUp()
    {
        string upgrade = Release.Code();
        ProductController.InstallTorvodexProduct(_release.Package("app.msi", Release.Code(), upgrade, "2.0.0.0"), $"INSTALLDIR={_release.Install}", UILevel.None);
        string bin = Path.Combine(_release.Install, "bin");
        Directory.CreateDirectory(bin);
        File.WriteAllText(Path.Combine(bin, "old.dll"), "installed");
        File.WriteAllText(Path.Combine(bin, "new.dll"), "installed");
        // The installed old.dll is a day old and its hotfix copy is from now, so it is newer and
        // replaces it. The installed new.dll is from now and its hotfix copy is two days old, so
        // it is kept.
        File.SetLastWriteTime(Path.Combine(bin, "old.dll"), DateTime.Now.AddDays(-1));
        File.SetLastWriteTime(_release.Write("Hotfix/old.dll", "hotfix"), DateTime.Now);
        File.SetLastWriteTime(_release.Write("Hotfix/new.dll", "hotfix"), DateTime.Now.AddDays(-2));
        Configuration config = _release.Load($@"<Component><Name>Patch</Name><Type>Hotfix</Type>
  <InstallPackage><Name>app.msi</Name><UpgradeCode>{upgrade}</UpgradeCode></InstallPackage>
  <HotFix><HotFixFiles><HotFixFile><Name>old.dll</Name><Path>bin</Path><Type>Dll</Type></HotFixFile><HotFixFile><Name>new.dll</Name><Path>bin</Path><Type>Dll</Type></HotFixFile></HotFixFiles></HotFix>
</Component>");

        Assert.Equal(InstallResults.Success, _release.Engine(config).RunInstallEngine(Release.Find(config, "Patch")));

        Assert.Equal("hotfix", File.ReadAllText(Path.Combine(bin, "old.dll")));
        Assert.Equal("installed", File.ReadAllText(Path.Combine(bin, "new.dll")));
        // Exactly one backup of the replaced old.dll must exist somewhere under appdata, holding
        // the installed content.
        string backup = Directory.GetFiles(Path.Combine(_release.Root, "appdata"), "old.dll", SearchOption.AllDirectories).Single();
        Assert.Equal("installed", File.ReadAllText(backup));
    }

    [Fact]
    public void ResultsFileRecordsEachComponentsResult()
    {
        // No missing.msi is written to the release, so the install cannot find its package.
        Configuration config = _release.Load("<Component><Name>Broken</Name><InstallPackage><Name>missing.msi</Name></InstallPackage></Component>");
        // The static Instance is replaced so the result is recorded in this test's own file.
        InstallLogResultsFile.Instance = new InstallLogResultsFile(Path.Combine(_release.Root, "results.xml"));

        Assert.Equal(InstallResults.Failed, _release.Engine(config).RunInstallEngine(Release.Find(config, "Broken")));
        // Results reach the file only when Save is called.
        InstallLogResultsFile.Instance.Save();

        XElement result = XDocument.Load(Path.Combine(_release.Root, "results.xml")).Descendants("InstallLogResult").Single();
        Assert.Equal("Broken", result.Attribute("name").Value);
        Assert.Equal("Failed", result.Attribute("result").Value);
        Assert.Contains("package path", result.Element("Message").Value);
    }
}
