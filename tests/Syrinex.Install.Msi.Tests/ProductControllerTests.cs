/*
 * Tests ProductController's install API. The tests write plain-text packages of key=value lines
 * into a per-run temp folder and set the MSI_STANDIN_DIR and MONO_REGISTRY_PATH environment
 * variables to folders under it. Each test uses freshly generated product and upgrade codes, so
 * products left by other tests never match. Each test then checks the product by upgrade-code
 * lookup, installation context, component path or package property. Setup and msiexec programs are
 * shell scripts made executable with chmod. The uninstall test puts its script's folder first on
 * PATH and restores PATH in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Syrinex.Install.Msi;
using Xunit;

/// <summary>
/// Runs against the msi stand-in, whose store and registry folders this class points at a temp folder.
/// </summary>
public class ProductControllerTests
{
    /// <summary>
    /// Named with a 32-hex-digit GUID ("N" format), so separate runs never share files. Nothing in
    /// this class deletes it afterwards.
    /// </summary>
    internal static readonly string Root = Path.Combine(Path.GetTempPath(), "msi-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Runs once, before the first test instance is created, so the variables are set before
    /// ProductController is first called. They are process-wide and stay set for the rest of the
    /// process.
    /// </summary>
    static ProductControllerTests()
    {
        Directory.CreateDirectory(Root);
        Environment.SetEnvironmentVariable("MSI_STANDIN_DIR", Path.Combine(Root, "store"));
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
    }

    /// <summary>
    /// Each call gets a new GUID file name, so packages never overwrite each other. The package
    /// holds the given codes and version, a fixed name and publisher, and one component whose path
    /// is bin/app.dll under the install folder.
    /// </summary>
    internal static string Package(string productCode, string upgradeCode, string version)
    {
        string path = Path.Combine(Root, Guid.NewGuid().ToString("N") + ".msi");
        File.WriteAllText(path, $"ProductCode={productCode}\nUpgradeCode={upgradeCode}\nProductVersion={version}\nProductName=Branch Capture\n" +
            "Manufacturer=Syrinex\nComponent.{11111111-2222-3333-4444-555555555555}=bin/app.dll\n");
        return path;
    }

    /// <summary>
    /// Braced ("B" format), upper-case GUID text, the form the assertions compare ProductCode
    /// against.
    /// </summary>
    private static string Code() => Guid.NewGuid().ToString("B").ToUpperInvariant();

    [Fact]
    public void InstalledMsiIsFoundByUpgradeCodeWithItsComponentPath()
    {
        string product = Code(), upgrade = Code(), folder = Path.Combine(Root, "app");
        // Before the install the upgrade code matches nothing, so the string overload returns an
        // empty list. The lookup after the install uses the Guid overload of the same method.
        Assert.Empty(ProductController.FindRelatedTORVODEXProducts(upgrade));
        // INSTALLDIR is passed quoted inside the property string, and the lookup below expects it
        // back unquoted as InstallLocation.
        Assert.Equal(MsiReturnCodes.Success, ProductController.InstallTorvodexProduct(Package(product, upgrade, "2.1.0.5"), $"INSTALLDIR=\"{folder}\"", UILevel.None));

        TorvodexProduct found = ProductController.FindRelatedTORVODEXProducts(new Guid(upgrade)).Single();
        Assert.Equal(product, found.ProductCode);
        Assert.Equal("2.1.0.5", found.VersionString);
        Assert.Equal(folder, found.InstallLocation);
        Assert.Equal("Branch Capture", found.InstalledProductName);
        Assert.Equal("Syrinex", found.PublisherName);

        // The component path is an empty string while bin/app.dll does not exist, and becomes the
        // full file path once the file is created. An unknown component code also gives an empty
        // string.
        Assert.Equal("", ProductController.GetComponentPath(product, "{11111111-2222-3333-4444-555555555555}"));
        Directory.CreateDirectory(Path.Combine(folder, "bin"));
        File.WriteAllText(Path.Combine(folder, "bin/app.dll"), "x");
        Assert.Equal(Path.Combine(folder, "bin/app.dll"), ProductController.GetComponentPath(product, "{11111111-2222-3333-4444-555555555555}"));
        Assert.Equal("", ProductController.GetComponentPath(product, Code()));
    }

    [Fact]
    public void MachineInstallIsInTheSystemContext()
    {
        string product = Code();
        // ALLUSERS=1 asks for a per-machine install, which is reported as the "System" context.
        ProductController.InstallTorvodexProduct(Package(product, Code(), "1.0.0"), "ALLUSERS=1", UILevel.None);
        Assert.Equal("System", ProductController.GetExistingInstallationContext(product));
    }

    [Fact]
    public void PackagePropertyIsReadAndAMissingOneThrows()
    {
        string package = Package(Code(), Code(), "3.2.1");
        Assert.Equal("3.2.1", ProductController.GetProductProperty(package, "ProductVersion"));
        // A property the package does not define throws ApplicationException rather than returning
        // null or an empty string.
        Assert.Throws<ApplicationException>(() => ProductController.GetProductProperty(package, "NoSuchProperty"));
    }

    [Fact]
    public void SetupProgramRunsWithTheCommandLineAndGivesItsExitCode()
    {
        // The script writes its arguments to a file named args beside itself and exits with 3.
        // That lets the test check both that the command line arrives unchanged and that the exit
        // code comes back cast to MsiReturnCodes.
        string setup = Script("setup.exe", "echo \"$@\" > \"$(dirname \"$0\")/args\"\nexit 3");
        Assert.Equal((MsiReturnCodes)3, ProductController.InstallTorvodexProduct(setup, "/quiet A=1", UILevel.None));
        Assert.Equal("/quiet A=1", File.ReadAllText(Path.Combine(Path.GetDirectoryName(setup), "args")).Trim());
        // A package path that does not exist is rejected with ArgumentException.
        Assert.Throws<ArgumentException>(() => ProductController.InstallTorvodexProduct(Path.Combine(Root, "missing.msi"), "", UILevel.None));
    }

    [Fact]
    public void UninstallRunsMsiexecForAProductCodeOnly()
    {
        string product = Code(), upgrade = Code();
        ProductController.InstallTorvodexProduct(Package(product, upgrade, "1.0"), "", UILevel.None);
        // When its first argument is -X, the script deletes the product's file in the
        // MSI_STANDIN_DIR folder, named after the second argument. Any other first argument, or a
        // file that cannot be removed, makes it exit nonzero.
        string msiexec = Script("msiexec.exe", "[ \"$1\" = -X ] && rm \"$MSI_STANDIN_DIR/$2.product\"");
        string path = Environment.GetEnvironmentVariable("PATH");
        // Prepending the folder with ':' makes this script the first msiexec found on PATH.
        Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(msiexec) + ":" + path);
        try
        {
            // Text that is not a product code gives InstallFailure. The installed code gives
            // Success and removes the product, so the lookup after the finally block is empty.
            Assert.Equal(MsiReturnCodes.InstallFailure, ProductController.UninstallTorvodexProduct("not-a-code"));
            Assert.Equal(MsiReturnCodes.Success, ProductController.UninstallTorvodexProduct(product));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }
        Assert.Empty(ProductController.FindRelatedTORVODEXProducts(upgrade));
    }

    [Fact]
    public void MalformedUpgradeCodeIsRejected()
    {
        // The string overload throws ArgumentException for text that does not parse as a GUID.
        Assert.Throws<ArgumentException>(() => ProductController.FindRelatedTORVODEXProducts("not-a-guid"));
    }

    /// <summary>
    /// A shell script in a folder of its own (the test's Windows program).
    /// </summary>
    private static string Script(string name, string body)
    {
        // Each script gets its own GUID-named folder, so fixed names such as setup.exe never clash
        // and the args file stays private to its test.
        string folder = Path.Combine(Root, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
        // chmod is awaited, so the file is executable before the caller runs it. The shebang line
        // makes /bin/sh run it.
        System.Diagnostics.Process.Start("chmod", "+x " + path).WaitForExit();
        return path;
    }
}
