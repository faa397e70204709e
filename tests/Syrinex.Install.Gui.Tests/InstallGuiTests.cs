/*
 * Tests pieces of the installer's interface: configuration input rows that validate and save a
 * parameter's value, the install result kept by InstallData, the failure message from
 * RecoveryData.Save, and an end-to-end silent install driven by a saved selection file. The
 * assembly attribute below stops xUnit from running any two tests of this assembly at once. The
 * silent-install test writes a release configuration and a per-user selection into a temporary
 * folder, then checks what landed on disk.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Syrinex.Install;
using Syrinex.Install.Gui;
using Syrinex.Install.Gui.Handlers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InstallGuiTests
{
	/// <summary>
	/// Name, display name and type all take the type string, so validation messages name the type,
	/// as in "String is empty". The second constructor argument is left null.
	/// </summary>
	private static ConfigurationInputHandler Row(string type, string value, bool nullable = false)
	{
		return new ConfigurationInputHandler(new ConfigParameter { Name = type, DisplayName = type, Type = type, Value = value, Nullable = nullable }, null);
	}

	[Fact]
	public void ConfigurationRowsValidateTheirInputAndSaveIt()
	{
		string error;
		Assert.False(Row("String", "").ValidateInput(out error));
		Assert.Equal("String is empty, but a value is required", error);
		// A Folder value must be an absolute path.
		Assert.False(Row("Folder", "relative/dir").ValidateInput(out error));
		Assert.StartsWith("Path is not rooted", error);
		Assert.False(Row("Integer", "12x").ValidateInput(out error));
		// A File value must name an existing file.
		Assert.False(Row("File", "/no/such/file").ValidateInput(out error));
		// A nullable parameter accepts an empty value that a required one refuses.
		Assert.True(Row("String", "", nullable: true).ValidateInput(out error));
		Assert.True(Row("Integer", "42").ValidateInput(out error));

		ConfigurationInputHandler folder = Row("Folder", "/tmp/a");
		// Setting Value changes only the row; the parameter keeps "/tmp/a" until SaveInput copies
		// the new value across.
		folder.Value = "/tmp/b";
		Assert.True(folder.ValidateInput(out error));
		folder.SaveInput();
		Assert.Equal("/tmp/b", folder.Parameter.Value);
	}

	[Fact]
	public void InstallResultIsRecordedAndSuccessIsNotUndone()
	{
		InstallData data = new InstallData();
		// A new InstallData does not start out as Success.
		Assert.NotEqual(InstallResults.Success, data.InstallResult);
		data.InstallResult = InstallResults.Warning;
		// The test expects a Warning to read back as Skipped.
		Assert.Equal(InstallResults.Skipped, data.InstallResult);
		data.InstallResult = InstallResults.Failed;
		Assert.Equal(InstallResults.Failed, data.InstallResult);
		data.InstallResult = InstallResults.Success;
		// Once Success is recorded, a later Failed leaves it unchanged.
		data.InstallResult = InstallResults.Failed;
		Assert.Equal(InstallResults.Success, data.InstallResult);
	}

	[Fact]
	public void RecoverySaveThatFailsBeforeOpeningTheFileReportsTheSaveFailure()
	{
		// The folder cannot be created under a file, so Save fails in its directory step.
		string file = Path.GetTempFileName();
		// Assert.Throws needs exactly System.Exception here, not a subclass such as IOException.
		Exception ex = Assert.Throws<Exception>(() => new RecoveryData().Save(Path.Combine(file, "recovery")));
		Assert.StartsWith("Could not save recovery data file", ex.Message);
		File.Delete(file);
	}

	[Fact]
	public void SilentInstallerInstallsTheSavedSelectionWithItsCredentials()
	{
		string root = Path.Combine(Path.GetTempPath(), "install-gui-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(root);
		File.WriteAllText(Path.Combine(root, "app.txt"), "app");
		string config = Path.Combine(root, "InstallerConfiguration.xml");
		// The Files component creates {Target} and copies app.txt into it, and the Other component
		// creates root/other. Both belong to tier App. The release default for Target is
		// root/unused, which the saved selection overrides.
		File.WriteAllText(config, $@"<Configuration>
  <GlobalSettings><GlobalSetting Name='ReleaseVersion' Value='1.0.0.0' /><GlobalSetting Name='ReleasePath' Value='{root}' />
    <GlobalSetting Name='AppDataFolder' Value='{root}/appdata' /></GlobalSettings>
  <ReleaseDefinition>
    <Components>
      <Component><Name>Files</Name><InstallDir>{{Target}}</InstallDir><Products><Product>Direct</Product></Products>
        <FileSystemTasks><FileSystemTask Name='dir' Type='Create' Target='{{Target}}' SetPermission='false' />
          <FileSystemTask Name='copy' Type='Copy' Source='app.txt' Target='{{Target}}/app.txt' Overwrite='true' /></FileSystemTasks></Component>
      <Component><Name>Other</Name><Products><Product>Direct</Product></Products>
        <FileSystemTasks><FileSystemTask Name='dir' Type='Create' Target='{root}/other' SetPermission='false' /></FileSystemTasks></Component>
    </Components>
    <ConfigParameters><Parameter><Name>Target</Name><Value>{root}/unused</Value></Parameter></ConfigParameters>
  </ReleaseDefinition>
  <InstallConfig><Products><Product><Name>Direct</Name></Product></Products>
    <Tiers><Tier><Name>App</Name><Components><Component><Name>Files</Name></Component><Component><Name>Other</Name></Component></Components></Tier></Tiers></InstallConfig>
</Configuration>");

		// Writes one user's saved selection with only Files selected, Target set to root/<user>,
		// and credentials. The password is "any password" encrypted under the saved key, and
		// EncryptedKey holds that saved key encrypted under the first string passed to Encrypt.
		string Saved(string user)
		{
			string file = Path.Combine(root, user + ".xml");
			File.WriteAllText(file, $@"<InstallConfigFile>
  <selectedProducts><Product><Name>Direct</Name></Product></selectedProducts>
  <selectedTiers><Tier><Name>App</Name></Tier></selectedTiers>
  <selectedComponents><Component><Name>Files</Name></Component></selectedComponents>
  <configParameters><Parameter><Name>Target</Name><Value>{root}/{user}</Value></Parameter>
    <Parameter><Name>WindowsUsername</Name><Value>{user}</Value></Parameter>
    <Parameter><Name>WindowsPassword</Name><Value>{Encrypt("a saved key of 24 bytes or more", "any password")}</Value></Parameter></configParameters>
  <EncryptedKey>{Encrypt("ENCRYPTION_KEY_PLACEHOLDER", "a saved key of 24 bytes or more")}</EncryptedKey>
</InstallConfigFile>");
			return file;
		}

		// Running for the current user installs into root/<user> instead of the release default.
		new SilentInstaller(Saved(Environment.UserName), config, true, new InstallEngine());
		Assert.Equal("app", File.ReadAllText(Path.Combine(root, Environment.UserName, "app.txt")));
		// The tier lists Other, but it is not in the saved selection, so its folder must not
		// appear.
		Assert.False(Directory.Exists(Path.Combine(root, "other")));
	}

	/// <summary>
	/// A value as the saved file holds it: TripleDES of the key's bytes (zero-padded; its first block is the IV), zero padding, base64.
	/// </summary>
	private static string Encrypt(string key, string text)
	{
		using (TripleDES des = TripleDES.Create())
		{
			// Key bytes past 24 are dropped: "a saved key of 24 bytes or more" is 31 bytes, so
			// only its first 24 are used, and a shorter key leaves zeros at the end.
			byte[] k = new byte[24], iv = new byte[8];
			Array.Copy(Encoding.UTF8.GetBytes(key), k, Math.Min(24, Encoding.UTF8.GetByteCount(key)));
			Array.Copy(k, iv, 8);
			des.Key = k;
			des.IV = iv;
			// Zero padding fills the text to a multiple of 8 bytes: "any password" is 12 bytes and
			// encrypts to 16. TripleDES.Create defaults to CBC mode, so the IV applies.
			des.Padding = PaddingMode.Zeros;
			byte[] data = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
		}
	}
}
