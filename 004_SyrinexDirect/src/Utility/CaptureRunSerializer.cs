/*
 * Reads and writes a CaptureRun as XML, with images either inline in the items or restored after
 * loading through a local-file image provider, as InlineImages chooses. File access runs under a
 * named mutex keyed by the run id. Reading always tries decryption and falls back to plain XML;
 * writing encrypts only when EnableDataProtection is set.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using Syrinex.EvvaDex;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Utility
{
	public class CaptureRunSerializer
	{
		/// <summary>
		/// Matches an 8-4-4-4-12 hex GUID only when it is directly followed by ".xml". The
		/// lookahead keeps the extension out of the match, so a path ending in "&lt;guid&gt;.xml"
		/// yields just the GUID.
		/// </summary>
		private static Regex _guidRegEx = new Regex("[A-F0-9]{8}[-][A-F0-9]{4}[-][A-F0-9]{4}[-][A-F0-9]{4}[-][A-F0-9]{12}(?=[.]xml)", RegexOptions.IgnoreCase);

		private bool _inlineImages;
		private bool _enableDataProtection;
		private string _dataProtectionEntropy = "";


		public CaptureRunSerializer()
		{
		}

		public bool EnableDataProtection
		{
			get { return _enableDataProtection; }
			set { _enableDataProtection = value; }
		}

		public string DataProtectionEntropy
		{
			get { return _dataProtectionEntropy; }
			set { _dataProtectionEntropy = value; }
		}

		public bool InlineImages
		{
			get { return _inlineImages; }
			set { _inlineImages = value; }
		}

		public CaptureRun Deserialize(string path)
		{
			string runId = GetRunIdFromPath(path);
			CaptureRun serializedRun = null;
			// The mutex name is the GUID taken from the file name, which matches the run.Id string
			// Serialize locks on when the file is named after the run.
			this.ExecuteWithNamedMutex(runId, () =>
			{
				using (FileStream fs = new FileStream(path.ThrowIfNotValidFilePath(), FileMode.Open, 
					FileAccess.Read, FileShare.Read))
				{
					serializedRun = this.Deserialize(fs);
				}
			});
			return serializedRun;
		}

		public CaptureRun Deserialize(Stream stream)
		{
			return (_inlineImages) ? DeserializeCore(stream) : DeserializeImagesDecoupled(stream);
		}

		public void Serialize(string path, CaptureRun run)
		{
			this.ExecuteWithNamedMutex(run.Id.ToString(), () =>
			{
				using (FileStream fs = new FileStream(path, FileMode.Create, 
					FileAccess.ReadWrite, FileShare.Read))
				{
					Serialize(fs, run);
				}
			});
		}

		public void Serialize(Stream stream, CaptureRun run)
		{
			if (_inlineImages)
				SerializeImagesInline(stream, run);
			else
				SerializeImagesDecoupled(stream, run);
		}

		#region Private Methods

		private CaptureRun DeserializeCore(Stream stream)
		{
			MerchantDataProtection mdp = new MerchantDataProtection(this.DataProtectionEntropy);
			byte[] buffer = mdp.ReadFullStream(stream);
			// The stream is rewound so it can be read again as plain XML if decryption yields
			// nothing. It must therefore be seekable, and the using block disposes it, so the
			// caller cannot use it after this call.
			stream.Position = 0L;
			using (stream)
			{
				using (MemoryStream ms = new MemoryStream(buffer.Length))
				{
					mdp.PopulateStream(buffer, ms);
					ms.Position = 0L;
					using (MemoryStream tempStream = mdp.DecryptTextStream(ms))
					{
						object deserializedObj = null;
						var serializer = XmlSerializerFactory.GetSerializer(typeof(CaptureRun));
						// A null result from DecryptTextStream is treated as unencrypted content.
						if (tempStream == null)
						{
							deserializedObj = serializer.Deserialize(stream);						
						}
						else
						{
							tempStream.Position = 0L;
							deserializedObj = serializer.Deserialize(tempStream);
						}                                                                                                                  
						return (CaptureRun)deserializedObj;
					}
				}
			}
		}

		private CaptureRun DeserializeImagesDecoupled(Stream stream)
		{
			CaptureRun run = DeserializeCore(stream);
			foreach (CaptureItemBase item in run.Items)
			{
				// Each item, including removed items below, gets its own provider tied to the run.
				// This restores image access for runs written with images decoupled.
				item.ImageProvider = new Imaging.LocalFileImageProvider(run);
			}

			foreach (CaptureItemBase removedItem in run.RemovedItems)
			{
				removedItem.ImageProvider = new Imaging.LocalFileImageProvider(run);
			}
			return run;
		}
		

		private void SerializeImagesInline(Stream stream, CaptureRun run)
		{
			// Only run.Items are switched; RemovedItems keep whatever inline setting they had.
			SetItemImages(run);
			SerializeCore(stream, run);
		}

		private void SerializeImagesDecoupled(Stream stream, CaptureRun run)
		{
			UnSetItemImages(run);
			SerializeCore(stream, run);
		}

		private void SerializeCore(Stream stream, CaptureRun run)
		{
			var serializer = XmlSerializerFactory.GetSerializer(typeof(CaptureRun));
			serializer.Serialize(stream, run);
			// Encryption runs after the XML is written, by handing the same stream to EncryptFile
			// with the configured entropy.
			if (EnableDataProtection)
			{
				MerchantDataProtection mdp = new MerchantDataProtection(this.DataProtectionEntropy);
				stream = mdp.EncryptFile(stream);
			}
		}

		private void SetItemImages(CaptureRun run)
		{
			foreach (CaptureItemBase item in run.Items)
				item.SetImagesInline(true);
		}

		private void UnSetItemImages(CaptureRun run)
		{
			foreach (CaptureItemBase item in run.Items)
				item.SetImagesInline(false);
		}	

		private void ExecuteWithNamedMutex(string name, Action exec)
		{
			GloballyAccessibleMutex m = new GloballyAccessibleMutex(name);
			// 30000 is the wait limit. If the mutex is not acquired, m is cleared, so exec still
			// runs but nothing is released afterwards.
			bool mutexAcquired = m.AcquireMutex(30000);
			if (mutexAcquired == false)
				m = null;
			try
			{
				exec();
			}
			finally
			{
				if (m != null)
					m.ReleaseMutex();
			}
		}

		private string GetRunIdFromPath(string path)
		{
			var id = path;

			var match = _guidRegEx.Match(path);
			// With no match, the whole path becomes the mutex name.
			if (match.Length > 0)
				id = match.Value;

			return id;
		}

		#endregion Private Methods
	}
}
