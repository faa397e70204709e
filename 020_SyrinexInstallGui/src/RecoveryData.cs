using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using Syrinex.Install.Msi;

namespace Syrinex.Install.Gui
{
	/// <summary>
	/// Data used to recover from interupted installation
	/// </summary>
	public class RecoveryData
	{
		/// <summary>
		/// Name of the data file used to hold recovery data
		/// </summary>
		private const string RecoveryFile = "InstallationRecovery.xml";

		/// <summary>
		/// The install components that were installed before
		/// </summary>
		private InstallSelection<RecoveryComponent> _components = new InstallSelection<RecoveryComponent>();

		/// <summary>
		/// Constructor
		/// </summary>
		public RecoveryData()
		{

		}

		/// <summary>
		/// Properties to be deserialized from xml file
		/// </summary>
		[XmlArray("RecoveryComponents"), XmlArrayItem("Component")]
		public InstallSelection<RecoveryComponent> Components
		{
			get { return _components; }
			set { _components = value; }
		}

		/// <summary>
		/// Load recovery data from the recovery file
		/// </summary>
		/// <returns></returns>
		public static RecoveryData Load()
		{
			// An empty folder makes the file path relative to the current working directory.
			return Load(string.Empty);
		}


		/// <summary>
		/// Load recovery data from the recovery file
		/// </summary>
		/// <param name="recoveryFolder">File Path</param>
		/// <returns></returns>
		public static RecoveryData Load(string recoveryFolder)
		{

			// With an empty folder the result is just the file name.
			string recoveryFile = Path.Combine(recoveryFolder, RecoveryFile);

			RecoveryData data = null;
			try
			{
				// A missing file is not an error: it yields empty recovery data.
				if (File.Exists(recoveryFile))
				{
					using (FileStream fs = File.Open(recoveryFile, FileMode.Open, FileAccess.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(RecoveryData));
						data = (RecoveryData)serializer.Deserialize(fs);
					}
				}
				else
				{
					data = new RecoveryData();
				}
			}
			catch (Exception ex)
			{
				// Any read or parse failure is wrapped with the file path so the caller can report
				// which file failed.
				throw new Exception(string.Format("Could not load recovery data file '{0}'.", recoveryFile), ex);
			}

			return data;
		}

		/// <summary>
		/// Write serialized recovery data to the recovery file
		/// </summary>
		public void Save()
		{
			Save(string.Empty);
		}

		/// <summary>
		/// Write serialized recovery data to the recovery file
		/// </summary>
		public void Save(string recoveryFolder)
		{
			string recoveryFile = Path.Combine(recoveryFolder, RecoveryFile);
			bool opened = false;

			try
			{
				// GetDirectoryName of a bare file name is empty, which Directory.Exists reports as
				// false, and CreateDirectory would then throw on the empty path.
				if (!string.IsNullOrEmpty(Path.GetDirectoryName(recoveryFile)) && !Directory.Exists(Path.GetDirectoryName(recoveryFile)))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(recoveryFile));
				}
				// FileMode.Create truncates an existing file, so each save replaces the previous
				// recovery data.
				using (FileStream fs = File.Open(recoveryFile, FileMode.Create, FileAccess.Write))
				{
					opened = true;
					XmlSerializer serializer = new XmlSerializer(typeof(RecoveryData));
					serializer.Serialize(fs, this);
				}
			}
			catch (Exception ex)
			{
				// A partly written file is deleted so a later Load does not fail on broken XML. A
				// failure before the file was opened leaves the previous recovery data in place.
				if (opened) File.Delete(recoveryFile);
				throw new Exception(string.Format("Could not save recovery data file '{0}'.", recoveryFile), ex);
			}
		}


		/// <summary>
		/// Adds the upgraded install components to this recovery data.
		/// </summary>
		/// <param name="components">The install components to add to this recovery data object.</param>
		public void AddComponents(InstallSelection<InstallComponent> components)
		{
			foreach (InstallComponent component in components)
			{
				// Only components marked Upgrade are recorded; other statuses are skipped.
				if (component.Status == InstallStatus.Upgrade) AddComponent(component);
			}
		}

		/// <summary>
		/// Adds an install component to this recovery data.
		/// </summary>
		/// <param name="component">The install component to add to this recovery data object.</param>
		public void AddComponent(InstallComponent component)
		{
			
			RecoveryComponent data = new RecoveryComponent();
			data.InstallComponent = component;
			// Tier must be non-null; its name is stored so the tier can be found again after
			// reload.
			data.TierName = component.Tier.Name;
			data.Status = component.Status;
			data.MsiProduct = component.MsiProduct;

			// Upgrade lists are kept only for upgrades, matching how LoadInstallationRecovery
			// restores them.
			if (data.Status == InstallStatus.Upgrade)
			{
				data.Upgrades = component.Component.Upgrades;
			}

			// RecoveryComponent does not override Equals, so every call adds a new entry.
			_components.SetSelected(data);
		}
	}

	/// <summary>
	/// Represents the data needed to rollback a component as part of installation recovery.
	/// </summary>
	public class RecoveryComponent
	{

		/// <summary>
		/// Public fields so XmlSerializer writes and reads them.
		/// </summary>
		public InstallComponent InstallComponent;

		public string TierName;

		public InstallStatus Status;

		public TorvodexProduct MsiProduct;

		public List<Upgrade> Upgrades;
	}
}
