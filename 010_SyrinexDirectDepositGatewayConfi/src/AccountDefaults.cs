/*
 * Defines AccountDefault, a record of four strings identified by AccountId, and
 * AccountDefaultsList, a CollectionBase list that keeps a Dictionary beside its InnerList for
 * lookup by account id. Add, Remove, Clear and the index setter each update both stores. Any new
 * method that changes the list must do the same, or Find will disagree with the list contents.
 * Find accepts either the string key or a Guid, which it converts with Guid.ToString().
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Xml.Serialization;
using System.ComponentModel;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class AccountDefault
    {
        #region Properties

        private String  _accountId      = String.Empty;
        private String  _account        = String.Empty; 
        private String  _accountName    = String.Empty;

        private String _defaultValue    = String.Empty;
        #endregion
        #region AccountId
        public String AccountId
        {
            get
            {
                return(_accountId);
            }
            set
            {
                _accountId = value;
            }
        }
        #endregion
        #region Account
        public String Account
        {
            get
            {
                return (_account);
            }
            set
            {
                _account = value;
            }
        }
        #endregion
        #region AccountName
        public String AccountName
        {
            get
            {
                return (_accountName);
            }
            set
            {
                _accountName = value;
            }
        }
        #endregion
        #region DefaultValue        

        public String DefaultValue
        {
            get
            {
                return (_defaultValue);
            }
            set
            {
                _defaultValue = value;
            }
        }

        #endregion

    }

    [Serializable]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class AccountDefaultsList : CollectionBase
    {
        /// <summary>
        /// Keyed by AccountId, so ids must be unique and non-null. XmlSerializer ignores private
        /// fields and fills a collection by calling its public Add, so this dictionary is rebuilt
        /// through Add during deserialization.
        /// </summary>
        private Dictionary<String, AccountDefault> _lookUp = new Dictionary <String, AccountDefault>();

        #region Constructors

        public AccountDefaultsList()
        {
        }

        #endregion

        #region Methods

        #region Add
        /// <summary>
        /// The item goes into InnerList first; if its AccountId is null or already present,
        /// Dictionary.Add then throws, and the item remains in InnerList without a lookup entry.
        /// </summary>
        public void Add(AccountDefault accDefault)
        {
            InnerList.Add(accDefault);
            _lookUp.Add(accDefault.AccountId, accDefault);
        }
        #endregion
        #region Remove
        public void Remove(AccountDefault accDefault)
        {
            InnerList.Remove(accDefault);
            _lookUp.Remove(accDefault.AccountId);
        }
        #endregion
        #region Find

        /// <summary>
        /// Checks ContainsKey before reading, so an unknown id returns null instead of throwing
        /// KeyNotFoundException; a null id still throws ArgumentNullException from ContainsKey.
        /// </summary>
        public AccountDefault Find(String acccountId)
        {
            if (_lookUp.ContainsKey(acccountId))
            {
                return (_lookUp[acccountId]);
            }

            return (null);
        }

        /// <summary>
        /// Guid.ToString() gives 32 lowercase hex digits grouped 8-4-4-4-12 with hyphens and no
        /// braces, so a key stored in upper case or with braces is not found.
        /// </summary>
        public AccountDefault Find(Guid acccountId)
        {
            if (_lookUp.ContainsKey(acccountId.ToString()))
            {
                return _lookUp[acccountId.ToString()];
            }

            return (null);
        }
        #endregion
        #region Clear
        public void Clear()
        {
            InnerList.Clear();
            _lookUp.Clear();
        }
        #endregion

        #endregion

        #region Indexers

        #region this[int index]
        public AccountDefault this[int index]
        {
            get
            {
                return (AccountDefault)InnerList[index];
            }
            set
            {
                // Removes the old item's key before replacing the item, then writes the new key
                // through the dictionary indexer, which overwrites rather than throws if another
                // item already used that id.
                _lookUp.Remove(((AccountDefault)InnerList[index]).AccountId);
                InnerList[index] = value;

                _lookUp[value.AccountId] = value;
            }
        }
        #endregion
        #endregion
    }
}
