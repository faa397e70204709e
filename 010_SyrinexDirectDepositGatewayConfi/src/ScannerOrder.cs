/*
 * Carries one scanner order for a merchant location: the scanner model and quantity, unit cost,
 * shipping address and contact, billing accounts, payment method, maintenance agreement, dates,
 * audit fields and an ObjectState. Every property reads and writes its backing field directly.
 * Nothing in this class computes a total or checks that the ids refer to each other.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable()]
    [XmlType(Namespace = "http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class ScannerOrder
    {
        /// <summary>
        /// Guid ids start as Guid.Empty, so an order with no assigned id or merchant link reads as
        /// Guid.Empty rather than null.
        /// </summary>
        private Guid _scannerOrderId = Guid.Empty;
        private Guid _merchantId = Guid.Empty;
        private Guid _merchantLocationId = Guid.Empty;
        /// <summary>
        /// These three references stay null until assigned, because neither constructor creates
        /// them; code reading ShippingAddress, ShippingContact or Scanner must allow for null.
        /// </summary>
        private CustomerAddress _shippingAddress;
        private CustomerContact _shippingContact;
        private Scanner _scanner;
        /// <summary>
        /// Quantity and per-unit price are stored separately as int and decimal, and no total is
        /// stored here; for example, 3 units at 249.50 multiply to 748.50.
        /// </summary>
        private int _scannerCount;
        private decimal _scannerUnitCost;
        private string _paymentMethod = string.Empty;
        private string _maintenanceAgreement = string.Empty;
        private string _scannerBillingAccount = string.Empty;
        private string _productBillingAccount = string.Empty;
        /// <summary>
        /// Delivery and order dates are non-nullable and start at DateTime.MinValue, whereas the
        /// created and last-modified dates are nullable and start as null. To test whether a date
        /// was set, compare with MinValue for the first pair and use HasValue for the second.
        /// </summary>
        private DateTime _deliveryDate = DateTime.MinValue;
        private DateTime _orderDate = DateTime.MinValue;
        private DateTime? _createdDate;
        /// <summary>
        /// String fields start as string.Empty and stay non-null unless a caller assigns null.
        /// </summary>
        private string _createdBy = string.Empty;
        private DateTime? _lastModified;
        private string _modifiedBy = string.Empty;
        private string _comments = string.Empty;
        private ObjectState _objectState;


        public ScannerOrder() { }

        /// <summary>
        /// Only this constructor sets the state; the parameterless one leaves ObjectState at the
        /// enum's default value.
        /// </summary>
        public ScannerOrder(ObjectState objectState)
        {
            _objectState = objectState;
        }

        public Guid ScannerOrderId
        {
            get
            {
                return _scannerOrderId;
            }
            set
            {
                _scannerOrderId = value;
            }
        }
        public Guid MerchantId
        {
            get
            {
                return _merchantId;
            }
            set
            {
                _merchantId = value;
            }
        }

        public Guid MerchantLocationId
        {
            get
            {
                return _merchantLocationId;
            }
            set
            {
                _merchantLocationId = value;
            }
        }
        public CustomerAddress ShippingAddress
        {
            get
            {
                return _shippingAddress;
            }
            set
            {
                _shippingAddress = value;
            }
        }

        public CustomerContact ShippingContact
        {
            get
            {
                return _shippingContact;
            }
            set
            {
                _shippingContact = value;
            }
        }

        public Scanner Scanner
        {
            get
            {
                return  _scanner;
            }
            set
            {
                _scanner = value;
            }
        }
        public int ScannerCount
        {
            get
            {
                return _scannerCount;
            }
            set
            {
                _scannerCount = value;
            }
        }

        public decimal ScannerUnitCost
        {
            get
            {
                return _scannerUnitCost;
            }
            set
            {
                _scannerUnitCost = value;
            }
        }
        public string PaymentMethod
        {
            get
            {
                return _paymentMethod;
            }
            set
            {
                _paymentMethod = value;
            }
        }

        public string MaintenanceAgreement
        {
            get
            {
                return _maintenanceAgreement;
            }
            set
            {
                _maintenanceAgreement = value;
            }
        }

        public string ScannerBillingAccount
        {
            get
            {
                return _scannerBillingAccount;
            }
            set
            {
                _scannerBillingAccount = value;
            }
        }

        public string ProductBillingAccount
        {
            get
            {
                return _productBillingAccount;
            }
            set
            {
                _productBillingAccount = value;
            }
        }
        public DateTime DeliveryDate
        {
            get
            {
                return _deliveryDate;
            }
            set
            {
                _deliveryDate = value;
            }
        }

        public DateTime OrderDate
        {
            get
            {
                return _orderDate;
            }
            set
            {
                _orderDate = value;
            }
        }

        public DateTime? CreatedDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                _createdDate = value;
            }
        }

        public string CreatedBy
        {
            get
            {
                return _createdBy;
            }
            set
            {
                _createdBy = value;
            }
        }


        public DateTime? LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                _lastModified = value;
            }
        }

        public string ModifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                _modifiedBy = value;
            }
        }

        public string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                _comments = value;
            }
        }


        /// <summary>
        /// The property shares its name with its type, which C# permits; unlike the other classes
        /// here, it is not called State.
        /// </summary>
        public ObjectState ObjectState
        {
            get
            {
                return _objectState;
            }
            set
            {
                _objectState = value;
            }
        }
    }
}
