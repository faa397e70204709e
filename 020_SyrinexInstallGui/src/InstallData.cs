using System;
using System.Collections.Generic;
using System.Collections;

namespace Syrinex.Install.Gui
{
#if GUI_INSTALL_RESULTS // the older enum; the pages and 026 use Syrinex.Install.InstallResults
	/// <summary>
	/// InstallResults holds the outcome of the installation.
	/// </summary>
	public enum InstallResults
	{
		/// <summary>
		/// Zero is the default, so a fresh InstallData reports NotInstalled until a result is
		/// recorded.
		/// </summary>
		NotInstalled = 0,
		Successful = 1,
		Failed = 2,
	}
#endif

	/// <summary>
	/// InstallData holds the selections made by the user and the result of the installation.
	/// </summary>
	public class InstallData
	{
		/// <summary>
		/// Each installed/selected pair below starts empty and is only exposed through getters, so
		/// callers change contents but never replace the collection.
		/// </summary>
		private bool _licenseAgreement;

		private InstallSelection<InstallTier> _installedTiers = new InstallSelection<InstallTier>();
		private InstallSelection<InstallTier> _selectedTiers = new InstallSelection<InstallTier>();

		private InstallSelection<InstallProduct> _installedProducts = new InstallSelection<InstallProduct>();
		private InstallSelection<InstallProduct> _selectedProducts = new InstallSelection<InstallProduct>();

		private InstallSelection<InstallComponent> _installedComponents = new InstallSelection<InstallComponent>();
		private InstallSelection<InstallComponent> _selectedComponents = new InstallSelection<InstallComponent>();

		private InstallationTypes _selectedType;

		// Skipped until a result is recorded: 019's Success is 0, which the setter would never move from.
		private InstallResults _installResult = InstallResults.Skipped;

		/// <summary>
		/// Constructor
		/// </summary>
		public InstallData()
		{
		}

		/// <summary>
		/// Licence agreement acceptance
		/// </summary>
		public bool LicenseAgreement
		{
			get { return _licenseAgreement; }
			set { _licenseAgreement = value; }
		}

		
		/// <summary>
		/// Tiers installed in the system
		/// </summary>
		public InstallSelection<InstallTier> InstalledTiers
		{
			get { return _installedTiers; }
		}

		/// <summary>
		/// Tiers selected to be installed
		/// </summary>
		public InstallSelection<InstallTier> SelectedTiers
		{
			get { return _selectedTiers; }
		}

		/// <summary>
		/// Products installed in the system
		/// </summary>
		public InstallSelection<InstallProduct> InstalledProducts
		{
			get { return _installedProducts; }
		}

		/// <summary>
		/// Products selected to be installed
		/// </summary>
		public InstallSelection<InstallProduct> SelectedProducts
		{
			get { return _selectedProducts; }
		}

		/// <summary>
		/// Available Components
		/// </summary>
		public InstallSelection<InstallComponent> InstalledComponents
		{
			get { return _installedComponents; }
		}

		/// <summary>
		/// Selected Components
		/// </summary>
		public InstallSelection<InstallComponent> SelectedComponents
		{
			get { return _selectedComponents; }
		}

		/// <summary>
		/// Type of install Standared/Custom - settable
		/// </summary>
		public InstallationTypes SelectedType
		{
			get { return _selectedType; }
			set { _selectedType = value; }
		}

		/// <summary>
		/// Results of the install process
		/// </summary>
		public InstallResults InstallResult
		{
			get { return _installResult; }
			set 
			{
				// don't update if they are the same or change from successful to failed
				if (_installResult == value || _installResult == InstallResults.Successful) return;
				// Only Failed or Successful are accepted; setting NotInstalled never moves the
				// result back.
				if(value == InstallResults.Failed || value == InstallResults.Successful) _installResult = value; 
			}
		}
	}

	/// <summary>
	/// Collection to hold objects selected by the user
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class InstallSelection<T> : IEnumerable<T>
	{
		/// <summary>
		/// The map of selected objects
		/// </summary>
		private List<T> _selected = new List<T>();

		/// <summary>
		/// Number of <T> objects selected
		/// </summary>
		public int Count { get { return _selected.Count; } }

		/// <summary>
		/// Clear all selections
		/// </summary>
		public void ClearSelected()
		{
			_selected.Clear();
		}

		/// <summary>
		/// Determine if <T> object is selected
		/// </summary>
		/// <param name="selection"><T> object to check</param>
		/// <returns>True if selected</returns>
		public bool IsSelected(T selection)
		{
			foreach (T item in _selected)
			{
				// Linear scan; a null entry in the list would throw here, and a null argument
				// returns false unless an entry equals null.
				if (item.Equals(selection)) return true;
			}
			return false;
		}

		/// <summary>
		/// Set <T> object selected
		/// </summary>
		/// <param name="selection"><T> object to set selected</param>
		public void SetSelected(T selection)
		{
			SetSelected(selection, true);
		}

		/// <summary>
		/// Set <T> object selected/unselected
		/// </summary>
		/// <param name="selection"><T> object</param>
		/// <param name="selected">Boolean true/false to set selected/unselected</param>
		public void SetSelected(T selection, bool selected)
		{
			if (selected)
			{
				// Adding an item already present does nothing, so selections never hold
				// duplicates.
				if (!_selected.Contains(selection)) _selected.Add(selection);
			}
			else
			{
				// Removing an item that is not present does nothing.
				_selected.Remove(selection);
			}
		}

		#region IEnumerable<T>

		/// <summary>
		/// Implement standard GetEnumerator method used by the IEnumerator interface.
		/// </summary>
		/// <returns>A GenericEnumerator, which can iterate over the list in this container.</returns>
		public IEnumerator<T> GetEnumerator()
		{
			// The enumerator reads the live list, so adding or removing during a foreach is not
			// detected and can skip or repeat items.
			return new InstallSelectionEnumerator<T>(_selected);
		}

		/// <summary>
		/// This method is required by the IEnumerable interface.
		/// </summary>
		/// <returns>Returns a new enumerator for this object.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new InstallSelectionEnumerator<T>(_selected);
		}


		/// <summary>
		/// Add installed object for serialization
		/// </summary>
		/// <param name="obj"></param>
		public void Add(object obj)
		{
			// Used by XmlSerializer to fill the collection on load; the cast throws if the object
			// is not a T, and duplicates are dropped by SetSelected.
			SetSelected((T)obj);
		}

		#endregion

	}


	/// <summary>
	/// GenericEnumerator iterates over objects in a generic list specialised on <T>
	/// </summary>
	/// <typeparam name="T">Type argument for list</typeparam>
	public class InstallSelectionEnumerator<T> : IEnumerator<T>
	{
		/// <summary>
		/// The list of objects over which we are enumerating.
		/// </summary>
		private List<T> _list;

		/// <summary>
		/// -1 indicates that we haven't yet got any data from this enumerator.
		/// n indicates that the current position is on the n-th element of the collection.
		/// </summary>
		private int _position = -1;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="list">The list over which we are enumerating.</param>
		public InstallSelectionEnumerator(List<T> list)
		{
			_list = list;
		}

		/// <summary>
		/// Returns the data in the list that this enumeration object is currently referencing.
		/// </summary>
		/// <returns>The data from the list that this enumeration object is currently referencing.</returns>
		public T Current
		{
			get
			{
				// Reading before MoveNext or after it returns false throws because the position is
				// outside the list.
				return _list[_position];
			}
		}

		/// <summary>
		/// Clean-up method required by the IEnumerator interface.
		/// </summary>
		public void Dispose()
		{
			return;
		}

		/// <summary>
		/// Returns the current element; required by the IEnumerator interface.
		/// </summary>
		object IEnumerator.Current
		{
			get
			{
				return _list[_position];
			}
		}

		/// <summary>
		/// Steps the internal pointer to the next item in the list.
		/// </summary>
		/// <returns>If another element was available the method will return true, false otherwise.</returns>
		public bool MoveNext()
		{
			// Position keeps growing on repeated calls past the end; Reset returns it to -1.
			_position++;
			if (_position < _list.Count) return true;
			else return false;
		}

		/// <summary>
		/// Resets the position reference to the colection to the element before the first one.
		/// This is required by the IEnumerator interface.
		/// </summary>
		public void Reset()
		{
			_position = -1;
		}
	}
}
