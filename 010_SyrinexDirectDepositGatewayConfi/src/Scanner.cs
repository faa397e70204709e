/*
 * Describes one scanner model and provides static helpers over scanner lists.
 * GetUniqueUpgradeCodes collects each distinct DriverUC32 code and each distinct non-empty
 * DriverUC64 code from a set of scanners. FindScannersByUpgradeCodes maps such codes back to the
 * scanners that carry them, and AddUniqueScanners and AddUniqueScanner drop repeats by ScannerId.
 * FindScanner looks up a single scanner by id.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Syrinex.Direct.DepositGateway.Configuration;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable()]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class Scanner : ConfigurationObjectBase
    {
        private Guid _scannerId = Guid.Empty;
        private string _description = string.Empty;
        private string _brand = string.Empty;
        private string _model = string.Empty;
        private string _deviceLibrary = String.Empty;
        private bool _dreamInLine;
        private bool _dreamDownStream;
        private bool _isAvailable;
        private Guid _driverUC64 = Guid.Empty;
        private bool _is64BitSupported;
        private bool _isNetworkEnabled;

        public Scanner() { }
     
        public Guid ScannerId
        {
            get { return _scannerId; }
            set { _scannerId = value; }
        }
        
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string Brand
        {
            get
            {
                return _brand;
            }
            set
            {
                _brand = value;
            }
        }

        public string Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }

        public String DeviceLibrary
        {
            get
            {
                return _deviceLibrary;
            }
            set
            {
                _deviceLibrary = value;
            }
        }

        public bool DreamInLine
        {
            get
            {
                return _dreamInLine;
            }
            set
            {
                _dreamInLine = value;
            }
        }

        public bool DreamDownStream
        {
            get
            {
                return _dreamDownStream;
            }
            set
            {
                _dreamDownStream = value;
            }
        }

        public bool IsAvailable
        {
            get
            {
                return _isAvailable;
            }
            set
            {
                _isAvailable = value;
            }
        }

        /// <summary>
        /// An auto-property with no named backing field; like the other Guid members it starts as
        /// Guid.Empty. GetUniqueUpgradeCodes adds it without the non-empty test it applies to
        /// DriverUC64.
        /// </summary>
        public Guid DriverUC32
        {
            get;
            set;
        }

        public Guid DriverUC64
        {
            get
            {
                return _driverUC64;
            }
            set
            {
                _driverUC64 = value;
            }
        }

        public bool Is64BitSupported
        {
            get
            {
                return _is64BitSupported;
            }
            set
            {
                _is64BitSupported = value;
            }
        }

        public bool IsNetworkEnabled
        {
            get
            {
                return _isNetworkEnabled;
            }
            set
            {
                _isNetworkEnabled = value;
            }
        }

        /// <summary>
        /// Returns the first scanner in list order whose ScannerId equals scannerId, or null when
        /// none matches; a null list throws.
        /// </summary>
        public static Scanner FindScanner(Guid scannerId, List<Scanner> list)
        {
            return list.Find ( (Scanner test) => { return test.ScannerId == scannerId; } );
        }

        public static List<Guid> GetUniqueUpgradeCodes(ICollection<Scanner> scanners)
        {
            List<Guid> codes = new List<Guid>();

            foreach (Scanner s in scanners)
            {
                // List.Find returns default(Guid), which is Guid.Empty, when nothing matches, so
                // an Empty result is read as "not yet collected". Example: scanners with codes (A,
                // B) and (A, Empty) give [A, B]. The second A is found and skipped, and its Empty
                // DriverUC64 fails the first test at the next check.
                if (codes.Find( (Guid id) => { return id == s.DriverUC32; } ) == Guid.Empty)
                {
                    codes.Add(s.DriverUC32);
                }

                if ((s.DriverUC64 != Guid.Empty) &&
                    (codes.Find((Guid id) => { return id == s.DriverUC64; }) == Guid.Empty))
                {
                    codes.Add(s.DriverUC64);
                }
            }

            return codes;
        }

        /// <summary>
        /// Results follow the order of upgradeCodes, and for each code DriverUC32 matches come
        /// before DriverUC64 matches, each in list order. A scanner that matches several codes
        /// appears once, at its first match, and an empty upgradeCodes list yields an empty result.
        /// </summary>
        public static List<Scanner> FindScannersByUpgradeCodes(List<Guid> upgradeCodes, List<Scanner> scanners)
        {
            List<Scanner> selectedScanners = new List<Scanner>();

            foreach (Guid id in upgradeCodes)
            {
                AddUniqueScanners(selectedScanners, scanners.FindAll((Scanner s) => { return s.DriverUC32 == id; }));
                AddUniqueScanners(selectedScanners, scanners.FindAll((Scanner s) => { return s.DriverUC64 == id; }));
            } 

            return selectedScanners;
        }

        private static void AddUniqueScanners(List<Scanner> scannerList, List<Scanner> scannersToAdd)
        {
            foreach (Scanner s in scannersToAdd)
            {
                AddUniqueScanner(scannerList, s);
            }
        }

        private static void AddUniqueScanner(List<Scanner> scannerList, Scanner scannerToAdd)
        {
            // Identity is ScannerId, not the object reference, so two distinct objects with the
            // same id count as one and only the first one added is kept.
            Scanner existing = scannerList.Find( (Scanner s) => {return s.ScannerId == scannerToAdd.ScannerId;} );
            if (existing == null)
            {
                scannerList.Add(scannerToAdd);
            }
        }
    }
}
