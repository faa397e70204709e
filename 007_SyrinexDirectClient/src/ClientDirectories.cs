/*
 * Works out and creates the folders the client keeps its files in: a per-user folder under the
 * local application data root and two folders under the machine-wide application data root, each
 * with a Data subfolder where one is built. MakeDefaults fills the path fields from those roots
 * and the suffix constants, and CreateDirectories then creates any of them that do not exist yet.
 * Default hands out one lazily built instance that has already run MakeDefaults, so callers get
 * filled-in paths. The setters replace single paths without rebuilding the paths derived from
 * them.
 */
using System;
using System.IO;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Client
{
    public class ClientDirectories
    {
        #region Constants

        /// <summary>
        /// This suffix will be used to create the application data paths.
        /// </summary>
        public const string PathSuffix = @"Syrinex\Direct\";

        /// <summary>
        /// Only the machine-wide "long" path uses this suffix, so that folder sits apart from the
        /// two built from PathSuffix.
        /// </summary>
        public const string CommonPathSuffix = @"Example Vendor\Direct\";

        /// <summary>
        /// Appended to both the user folder and the machine-wide short folder to form the two cache
        /// paths.
        /// </summary>
        public const string DataPathSuffix = @"Data\";
        #endregion

        #region Instance Variables

        /// <summary>
        /// All five paths start empty and stay empty until MakeDefaults or a setter fills them.
        /// </summary>
        private string _userDataDir = string.Empty;
        private string _commonApplicationDataLong = string.Empty;
        private string _userDirectory = string.Empty;
        private string _commonDataCachePath = string.Empty;
        private string _commonApplicationDataShort = string.Empty;


        #endregion

        #region Constructors

        static ClientDirectories()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Builds every path from its root and suffix, passing each result through
        /// ThrowIfNotValidFolderPath and storing what it returns.
        /// </summary>
        public void MakeDefaults()
        {
            _userDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PathSuffix).ThrowIfNotValidFolderPath();
            // Depends on the user folder set on the line above, so these two assignments must keep
            // their order. For example, "<LocalAppData>\Syrinex\Direct\" becomes
            // "<LocalAppData>\Syrinex\Direct\Data\".
            _userDataDir = Path.Combine(UserApplicationData, DataPathSuffix).ThrowIfNotValidFolderPath();
            _commonApplicationDataLong = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CommonPathSuffix).ThrowIfNotValidFolderPath();
            _commonApplicationDataShort = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), PathSuffix).ThrowIfNotValidFolderPath();
            // Reads through the virtual CommonApplicationDataShort property rather than the field,
            // so a subclass override of that getter changes the cache path built here.
            _commonDataCachePath = Path.Combine(CommonApplicationDataShort, DataPathSuffix).ThrowIfNotValidFolderPath();
        }

        /// <summary>
        /// Needs filled-in paths, from MakeDefaults or the setters; an empty path makes
        /// Directory.CreateDirectory throw ArgumentException. A folder that already exists is left
        /// untouched.
        /// </summary>
        public void CreateDirectories()
        {
            if (!Directory.Exists(_userDirectory))
            {
                Directory.CreateDirectory(_userDirectory);
            }
            if (!Directory.Exists(_commonApplicationDataShort))
            {
                Directory.CreateDirectory(_commonApplicationDataShort);
            }
            if (!Directory.Exists(_commonDataCachePath))
            {
                Directory.CreateDirectory(_commonDataCachePath);
            }
            if (!Directory.Exists(_userDirectory))
            {
                Directory.CreateDirectory(_userDirectory);
            }
            if (!Directory.Exists(_commonApplicationDataLong))
            {
                Directory.CreateDirectory(_commonApplicationDataLong);
            }
            if (!Directory.Exists(_userDataDir))
            {
                Directory.CreateDirectory(_userDataDir);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Built lazily on first read, and MakeDefaults runs before the instance is handed out.
        /// </summary>
        public static ClientDirectories Default
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClientDirectories();
                    _instance.MakeDefaults();
                }
                return _instance;
            }
        }

        public string CommonApplicationDataLong
        {
            get { return _commonApplicationDataLong; }
            set { _commonApplicationDataLong = value; }
        }

        public virtual string CommonApplicationDataShort
        {
            get { return _commonApplicationDataShort; }
            set { _commonApplicationDataShort = value; }
        }

        /// <summary>
        /// Gets the 'Data\' path in the CommonApplicationData directory
        /// </summary>
        public string CommonDataCachePath
        {
            get
            {
                return _commonDataCachePath;
            }
        }

        /// <summary>
        /// Gets the 'Data\' path in the user's application data directory
        /// </summary>
        public string UserApplicationDataCache
        {
            get
            {
                return _userDataDir;
            }
        }

        /// <summary>
        /// Gets or sets the user's application data directory
        /// </summary>
        public string UserApplicationData
        {
            // Setting this after MakeDefaults does not update UserApplicationDataCache, which
            // keeps the Data folder derived from the earlier value.
            get
            {
                return _userDirectory;
            }
            set
            {
                _userDirectory = value;
            }
        }

        #endregion

        private static ClientDirectories _instance;
    }
}
