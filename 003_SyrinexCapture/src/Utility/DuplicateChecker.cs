using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Syrinex.Capture.Utility
{
	/// <summary>
	/// MICR duplicate history: indexes sorted by MICR over the two history files. Entries are
	/// written to one file until it holds its share of HistorySize; then writing moves to the other
	/// file, whose entries (the oldest) are dropped first. Serialized with BinaryFormatter; after
	/// deserialization the history files are reopened from staticHistoryPath.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class DuplicateChecker : IDisposable
	{
		public static string staticHistoryPath = String.Empty;

		[NonSerialized] private DuplicateCheckerHistory _history;
		[NonSerialized] private DuplicateCheckerIndexComparer _comparer;
		private DuplicateCheckerIndexList _indexList = new DuplicateCheckerIndexList();
		private DuplicateCheckerIndex _newest = null;
		private DuplicateCheckerIndex _oldest = null;
		private string _historyPath;
		private byte _fileID = 0;
		private long _fileEntries = 0;
		private long _historySize = 100000;

		public DuplicateChecker(string historyPath)
		{
			_historyPath = historyPath;
			Open();
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			if (!String.IsNullOrEmpty(staticHistoryPath))
				_historyPath = staticHistoryPath;
			Open();
		}

		private void Open()
		{
			_history = new DuplicateCheckerHistory(_historyPath);
			_comparer = new DuplicateCheckerIndexComparer(_history);
		}

		/// <summary>
		/// Number of MICR lines kept in the history.
		/// </summary>
		public long HistorySize
		{
			get { return _historySize; }
			set { _historySize = value; }
		}

		public DuplicateCheckerIndexList IndexList
		{
			get { return _indexList; }
		}

		/// <summary>
		/// Index of the MICR in IndexList, or the complement of its insertion point when not found.
		/// </summary>
		public int Search(string MICR)
		{
			return _indexList.Search(MICR, _comparer);
		}

		public void Insert(string MICR, string GUID, int index)
		{
			Insert(MICR, GUID, index, String.Empty);
		}

		/// <summary>
		/// Inserts a MICR not in the history at index, the insertion point that Search gave.
		/// </summary>
		public void Insert(string MICR, string GUID, int index, string DataDirectory)
		{
			if (_fileEntries >= Math.Max(1, _historySize / _history.HistoryFileCount))
			{
				_fileID = (byte)((_fileID + 1) % _history.HistoryFileCount);
				while (_oldest != null && _oldest.FileID == _fileID)
				{
					Remove(_oldest);
				}
				_history.ResetFile(_fileID);
				_fileEntries = 0;
				index = ~Search(MICR);
			}

			DuplicateCheckerIndex entry = new DuplicateCheckerIndex(_history.Append(MICR, GUID, _fileID, DataDirectory), _fileID);
			_indexList.Insert(index, entry);
			entry.NextOldest = _newest;
			if (_newest != null)
				_newest.Previous = entry;
			_newest = entry;
			if (_oldest == null)
				_oldest = entry;
			_fileEntries++;
		}

		private void Remove(DuplicateCheckerIndex entry)
		{
			_indexList.RemoveAt(_indexList.IndexOf(entry));
			if (entry.Previous != null)
				entry.Previous.NextOldest = entry.NextOldest;
			else
				_newest = entry.NextOldest;
			if (entry.NextOldest != null)
				entry.NextOldest.Previous = entry.Previous;
			else
				_oldest = entry.Previous;
		}

		public string GetGUID(DuplicateCheckerIndex index)
		{
			return _history.GetGuid(index.FileID, index.FileAddress);
		}

		public bool RemoveByGuid(string GUID)
		{
			for (DuplicateCheckerIndex entry = _newest; entry != null; entry = entry.NextOldest)
			{
				if (String.Compare(GetGUID(entry), GUID, true) == 0)
				{
					Remove(entry);
					return true;
				}
			}
			return false;
		}

		public string DeviceDuplicateHistoryGetItemID(string MICR)
		{
			int i = Search(MICR);
			return i < 0 ? String.Empty : GetGUID(_indexList[i]);
		}

		public string DeviceDuplicateHistoryGetDataDirectory(string MICR)
		{
			int i = Search(MICR);
			return i < 0 ? String.Empty : _history.GetDataDirectory(_indexList[i].FileID, _indexList[i].FileAddress);
		}

		/// <summary>
		/// Entries reach the history files as they are inserted, so there is nothing held back.
		/// </summary>
		public void Flush()
		{
		}

		public void Reset()
		{
			_indexList.Clear();
			_newest = _oldest = null;
			for (byte i = 0; i < _history.HistoryFileCount; i++)
			{
				_history.ResetFile(i);
			}
			_fileID = 0;
			_fileEntries = 0;
		}

		public void Dispose()
		{
			_history.Dispose();
		}
	}
}
