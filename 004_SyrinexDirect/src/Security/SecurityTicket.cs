/*
 * Pairs an encrypted ASP.NET forms-authentication ticket with a base64 session key and serializes
 * to XML in the security schema namespace, keeping unknown attributes and elements in
 * ExtendedAttributes and ExtendedElements. Creation runs from NewSecurityTicket<T> through
 * FromRandomNumberGenerator to the overload that builds a FormsAuthenticationTicket, then to the
 * one that encrypts it and encodes the key. ComputeHash signs user data with a keyed hash keyed by
 * the session key.
 */
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Xml;

using System.Web.Security;
using System.Data;
using System.Xml.Serialization;

namespace Syrinex.Direct.Security
{
    [XmlType(Namespace = Direct.DirectConstants.SecuritySchemaNamespace)]
    public class SecurityTicket
    {
        public SecurityTicket()
        {
        }

        private string _ticket = string.Empty;

        public string Ticket
        {
            get { return _ticket; }
            // Null becomes empty, so Ticket and SessionKey are never null when encoded below.
            set { _ticket = value == null ? string.Empty : value; }
        }

        private string _sessionKey = string.Empty;

        public string SessionKey
        {
            get { return _sessionKey; }
            set { _sessionKey = value == null ? string.Empty : value ; }
        }

        private XmlAttribute[] _extendedAttributes = new XmlAttribute[0];

        [XmlAnyAttribute]
        public XmlAttribute[] ExtendedAttributes
        {
            get { return _extendedAttributes; }
            set { _extendedAttributes = value; }
        }

        private XmlElement[] _extendedElements = new XmlElement[0];

        [XmlAnyElement]
        public XmlElement[] ExtendedElements
        {
            get { return _extendedElements; }
            set { _extendedElements = value; }
        }

        /// <summary>
        /// FormsAuthentication.Decrypt uses the application's configured machine key, so the ticket
        /// must be decrypted under the same configuration that encrypted it.
        /// </summary>
        public FormsAuthenticationTicket ToFormsAuthTicket()
        {
            return FormsAuthentication.Decrypt(Ticket);
        }

        /// <summary>
        /// The session key is decoded from base64 on each call; e.g. with HMACSHA256 as T the
        /// result is the base64 of a 32-byte MAC.
        /// </summary>
        public string ComputeHash<T>(string userData) where T: System.Security.Cryptography.KeyedHashAlgorithm, new()
        {
            return ComputeHash<T>(Convert.FromBase64String(SessionKey), Ticket, userData);
        }
        /// <summary>
        /// The message is the UTF-16 bytes of ticket followed by those of userData; ticket "ab" and
        /// userData "c" give 4 + 2 = 6 bytes. The same key, ticket and user data give the same
        /// result each time.
        /// </summary>
        private string ComputeHash<T>(byte[] key, string ticket, string userData) where T: System.Security.Cryptography.KeyedHashAlgorithm, new()
        {
            T hasher = new T();
            hasher.Key = key; 
            byte[] ticketBuff = Encoding.Unicode.GetBytes(ticket);
            byte[] userBuff = Encoding.Unicode.GetBytes(userData);
            byte[] message = new byte[ticketBuff.Length + userBuff.Length];
            ticketBuff.CopyTo(message, 0);
            userBuff.CopyTo(message, ticketBuff.Length);

            return Convert.ToBase64String(hasher.ComputeHash(message));
        }

        /// <summary>
        /// Draws 64 random bytes from RNGCryptoServiceProvider for the session key.
        /// </summary>
        public static SecurityTicket NewSecurityTicket<T>(string username, TimeSpan duration, string userData) where T : RandomNumberGenerator, new()
        {            
            return FromRandomNumberGenerator<RNGCryptoServiceProvider>(64, username, duration, userData);
        }
        public static SecurityTicket FromRandomNumberGenerator<T>(int length, string username, TimeSpan duration, string userData) where T: RandomNumberGenerator, new()
        {
            byte[] randomData = new byte[length];
            T rng = new T();
            rng.GetBytes(randomData);
            return NewSecurityTicket(username, duration, userData, randomData);
        }
        /// <summary>
        /// Builds a version 1, non-persistent ticket issued now and expiring now plus duration;
        /// userData is carried inside the ticket.
        /// </summary>
        public static SecurityTicket NewSecurityTicket(string username, TimeSpan duration, string userData, byte[] randomData)
        {
            FormsAuthenticationTicket fat = new FormsAuthenticationTicket(
                1,                                              // version
                username,                                       // user name
                DateTime.Now,                                   // issue time
                DateTime.Now.Add(duration),                     // expiration time
                false,                                          // persist cookie
                userData);                                      // user data
            return NewSecurityTicket(randomData, fat);
        }
        /// <summary>
        /// The session key is not part of the encrypted ticket; it travels only as the base64
        /// SessionKey.
        /// </summary>
        public static SecurityTicket NewSecurityTicket(byte[] sessionKey, FormsAuthenticationTicket authTicket)
        {
            SecurityTicket securityTicket = new SecurityTicket();
            securityTicket.Ticket =  FormsAuthentication.Encrypt(authTicket);
            securityTicket.SessionKey = Convert.ToBase64String(sessionKey);

            return securityTicket;
        }
    }
}
