/*
 * Records one client's registration: client and scanner ids, a sequence prefix, and a device id
 * with its length, where the length starts at the minimum of 6. Equality compares all five values,
 * while hashing uses only the client id, and Clone copies every property into a new instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [XmlType(Namespace = "http://schemas.imaging.example/direct/depositgateway/config")]
    public class BranchClientRegistration : ICloneable
    {
        Guid _clientId = Guid.Empty;
        int _deviceIdLength = MinDeviceIdLength;
        int _sequencePrefix = 0;
        int _deviceId = 0;
        Guid _scannerId = Guid.Empty;

        public const int MinDeviceIdLength = 6;

        public const int MaxDeviceIdLength = 9;
        
        public BranchClientRegistration()
        {

        }

        public BranchClientRegistration(Guid clientId, int sequencePrefix)
        {
            this._clientId = clientId;
            this._sequencePrefix = sequencePrefix;
        }

        public Guid ClientId
        {
            get { return this._clientId; }
            set { _clientId = value; }
        }

        public Guid ScannerId
        {
            get { return _scannerId; }
            set { _scannerId = value; }
        }

        public int SequencePrefix
        {
            get { return _sequencePrefix; }
            set { _sequencePrefix = value; }
        }

        public int DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        public int DeviceIdLength
        {
            get { return _deviceIdLength; }
            set { _deviceIdLength = value; }
        }

        /// <summary>
        /// A DeviceId of 0 means the sequence prefix is used. With DeviceId 0 and SequencePrefix 12
        /// the result is 12, while DeviceId 345678 gives 345678 whatever the prefix is.
        /// </summary>
        public int GetConfiguredPrefix()
        {
            if (this.DeviceId == 0)
            {
                return this.SequencePrefix;
            }
            return this.DeviceId;
        }

        /// <summary>
        /// A null or non-registration argument fails the is test and returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is BranchClientRegistration)
            {
                BranchClientRegistration checkReg = (BranchClientRegistration)obj;
                return EqualsExcludingDeviceId(checkReg) && this.DeviceId == checkReg.DeviceId
                    && this.DeviceIdLength == checkReg.DeviceIdLength;
            }
            return false;
        }

        /// <summary>
        /// Hashing on ClientId alone stays consistent with Equals, since equal registrations always
        /// share a ClientId; registrations for one client land in the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ClientId.GetHashCode();
        }

        /// <summary>
        /// Ignores DeviceId and DeviceIdLength, so two registrations that differ only in their
        /// device details count as matching.
        /// </summary>
        public bool EqualsExcludingDeviceId(BranchClientRegistration reg)
        {
            return this.ClientId == reg.ClientId
                && this.ScannerId == reg.ScannerId
                && this.SequencePrefix == reg.SequencePrefix;
        }

        public object Clone()
        {
            return new BranchClientRegistration()
            {
                ClientId = ClientId,
                DeviceId = DeviceId,
                DeviceIdLength = DeviceIdLength,
                ScannerId = ScannerId,
                SequencePrefix = SequencePrefix
            };
        }
    }
}
