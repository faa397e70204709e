/*
 * Builds a release folder under a new temp folder for each instance and writes files and packages
 * into its release subfolder. It generates an InstallerConfiguration.xml whose single tier, App,
 * lists the given components, loads it through Configuration.LoadConfiguration and wraps it in an
 * InstallEngine. The static constructor points MSI_STANDIN_DIR and MONO_REGISTRY_PATH at one
 * shared folder. Msiexec puts a shell script first on PATH until the returned object is disposed.
 * Parallel test runs are turned off for the assembly, because environment variables and PATH are
 * process-wide.
 */
using System;
using System.IO;
using System.Linq;
using Syrinex.Install;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A release folder in the temp folder with its InstallerConfiguration.xml; the msi stand-in keeps its store there.
/// </summary>
internal class Release
{
    /// <summary>
    /// A fresh folder per instance, and ValidationTests creates one instance per test through its
    /// field initializer.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "install-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Unlike Root, this folder has a fixed name and is shared by every Release and every run. A
    /// product installed in one test stays there until it is uninstalled.
    /// </summary>
    static Release()
    {
        string store = Path.Combine(Path.GetTempPath(), "install-tests-msi");
        Environment.SetEnvironmentVariable("MSI_STANDIN_DIR", store);
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
    }

    public Release()
    {
        Directory.CreateDirectory(Path.Combine(Root, "release"));
    }

    public string ReleasePath => Path.Combine(Root, "release");

    public string Install => Path.Combine(Root, "install");

    /// <summary>
    /// Creates any missing parent folders, overwrites an existing file and returns the full path.
    /// </summary>
    public string Write(string relativePath, string content)
    {
        string path = Path.Combine(ReleasePath, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, content);
        return path;
    }

    /// <summary>
    /// A package of the msi stand-in in the release's InstallPackages folder.
    /// </summary>
    public string Package(string name, string productCode, string upgradeCode, string version) =>
        Write("InstallPackages/" + name, $"ProductCode={productCode}\nUpgradeCode={upgradeCode}\nProductVersion={version}\nProductName=Syrinex {name}\nManufacturer=Syrinex\n");

    /// <summary>
    /// The tier must name each component, so the regex pulls each name that directly follows an
    /// opening Component tag and repeats only the names. Root is always set to the Install folder,
    /// extra parameters follow it, and the file is rewritten on each call.
    /// </summary>
    public Configuration Load(string components, string parameters = "")
    {
        string names = string.Empty;
        foreach (string name in System.Text.RegularExpressions.Regex.Matches(components, "<Component><Name>([^<]*)</Name>").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value))
        {
            names += $"<Component><Name>{name}</Name></Component>";
        }
        string file = Write("InstallerConfiguration.xml", $@"<Configuration>
  <GlobalSettings>
    <GlobalSetting Name='ReleaseVersion' Value='2.0.0.0' />
    <GlobalSetting Name='ReleasePath' Value='{ReleasePath}' />
    <GlobalSetting Name='AppDataFolder' Value='{Root}/appdata' />
  </GlobalSettings>
  <ReleaseDefinition>
    <Components>{components}</Components>
    <ConfigParameters><Parameter><Name>Root</Name><Value>{Install}</Value></Parameter>{parameters}</ConfigParameters>
  </ReleaseDefinition>
  <InstallConfig><Tiers><Tier><Name>App</Name><Components>{names}</Components></Tier></Tiers></InstallConfig>
</Configuration>");
        return Configuration.LoadConfiguration(file);
    }

    public InstallEngine Engine(Configuration config)
    {
        // Package, hotfix and migration folders are given as bare names. Package writes into
        // InstallPackages, matching PathToPackages.
        return new InstallEngine { CurrentConfig = config, PathToPackages = "InstallPackages", PathToHotfixFiles = "Hotfix", PathToMigrationFiles = "Migration" };
    }

    /// <summary>
    /// Looks only in the first tier, which is the single App tier that Load writes.
    /// </summary>
    public static InstallComponent Find(Configuration config, string name) => config.InstallConfig.Tiers[0].FindComponent(name);

    public static string Code() => Guid.NewGuid().ToString("B").ToUpperInvariant();

    /// <summary>
    /// msiexec for the uninstall: drops the product from the stand-in's store, and its files as an uninstall does.
    /// </summary>
    public static IDisposable Msiexec()
    {
        // The folder name is fixed and the script is rewritten on each call. The script reads
        // InstallLocation from the product file named after its second argument, empties that
        // folder when a location is set, and deletes the product file.
        string folder = Path.Combine(Path.GetTempPath(), "install-tests-bin");
        Directory.CreateDirectory(folder);
        string script = Path.Combine(folder, "msiexec.exe");
        File.WriteAllText(script, "#!/bin/sh\nf=\"$MSI_STANDIN_DIR/$2.product\"\nloc=$(sed -n 's/^InstallLocation=//p' \"$f\")\n" +
            "[ -n \"$loc\" ] && rm -rf \"$loc\"/*\nrm \"$f\"\n");
        System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
        return new PathEntry(folder);
    }

    private class PathEntry : IDisposable
    {
        /// <summary>
        /// PATH is captured in the field initializer, which runs before the constructor prepends
        /// the folder, so Dispose restores the value seen at creation.
        /// </summary>
        private readonly string _path = Environment.GetEnvironmentVariable("PATH");
        public PathEntry(string folder) { Environment.SetEnvironmentVariable("PATH", folder + ":" + _path); }
        public void Dispose() { Environment.SetEnvironmentVariable("PATH", _path); }
    }
}
