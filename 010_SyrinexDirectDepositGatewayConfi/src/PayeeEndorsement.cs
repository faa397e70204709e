/*
 * Holds up to four endorsement text lines, a font name, a font size and a horizontal position, and
 * writes each edit to a readable change log. Each setter compares the new value with the stored
 * one. When State is not ObjectState.None and the value differs, it appends a line such as " -
 * Line1 changed from 'A' to 'B'." plus a newline to ChangeLog. State is kept out of the XML, so
 * the string constructor rebuilds only the content fields, and the log starts empty.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Syrinex.Direct.DepositGateway.Configuration;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("HorizontalLocation={HorizontalLocation} EndorsementLine1={EndorsementLine1} EndorsementLine2={EndorsementLine2} EndorsementLine3={EndorsementLine3} EndorsementLine4={EndorsementLine4} FontName={FontName} FontSize={FontSize} State={State}")]
	[XmlType(Namespace="http://schemas.depositgateway.example/direct/depositgateway/config")]
    public class PayeeEndorsement : XmlExtendable
    {
        /// <summary>
        /// Read at each set, so values assigned while this equals ObjectState.None are not logged,
        /// and changing it later does not log them afterward.
        /// </summary>
        private ObjectState _objectState;

        private string _endorsementline1 = string.Empty;
        private string _endorsementline2 = string.Empty;
        private string _endorsementline3 = string.Empty;
        private string _endorsementline4 = string.Empty;
        /// <summary>
        /// Starts at "0", the same value the setter stores for null or empty input, so an untouched
        /// position and a cleared one read alike.
        /// </summary>
        private string _horizontalLocation = "0";
        private string _endorsementfontname = string.Empty;
        private string _endorsementfontsize = string.Empty;

        /// <summary>
        /// Grows by one newline-terminated line per logged edit; only the ChangeLog setter replaces
        /// or clears it.
        /// </summary>
        private string _changelog = string.Empty;

        public PayeeEndorsement()
        {
            _changelog = String.Empty;
        }

        /// <summary>
        /// Deserializes through XmlFactory.FromXmlString into a temporary instance and copies its
        /// seven content fields straight into the backing fields, so the copy itself logs nothing.
        /// State and ChangeLog are not copied and keep this instance's field defaults.
        /// </summary>
        public PayeeEndorsement(string xml)
        {
            PayeeEndorsement config = Direct.Utility.XmlFactory.FromXmlString<PayeeEndorsement>(xml);
            _endorsementline1 = config._endorsementline1;
            _endorsementline2 = config._endorsementline2;
            _endorsementline3 = config._endorsementline3;
            _endorsementline4 = config._endorsementline4;
            _endorsementfontname = config._endorsementfontname;
            _endorsementfontsize = config._endorsementfontsize;
            _horizontalLocation = config._horizontalLocation;
        }

        /// <summary>
        /// With a state other than ObjectState.None, every later set that differs from the stored
        /// value appends to ChangeLog from the start.
        /// </summary>
        public PayeeEndorsement(ObjectState state)
        {
            _objectState = state;
        }

        public string HorizontalLocation
        {
            get
            {
                return _horizontalLocation;
            }
            set
            {
                // Null or empty becomes "0" before the comparison. With "0" stored, setting ""
                // logs nothing, while setting "12" logs " - Horizontal Location changed from '0'
                // to '12'.".
                string newValue = value;
                if(String.IsNullOrEmpty(value))
                {
                    newValue = "0";
                }

                if (_objectState != ObjectState.None)
                {
                    if (_horizontalLocation != newValue)
                    {
                        if (_horizontalLocation == string.Empty)
                        {
                            _changelog += string.Format(" - Horizontal Location changed from '' to '{0}'.\n", newValue);
                        }
                        else
                        {
                            _changelog += string.Format(" - Horizontal Location changed from '{0}' to '{1}'.\n", _horizontalLocation, newValue);
                        }
                    }
                }

                // The assignment happens whether or not anything was logged, so State controls
                // only logging, never the stored value.
                _horizontalLocation = newValue;
            }
        }

        public string EndorsementLine1
        {
            get
            {
                return _endorsementline1;
            }
            set
            {
                if (_objectState != ObjectState.None)
                {
                    // String != is an ordinal comparison, so a change in letter case alone counts
                    // as a change and is logged.
                    if (_endorsementline1 != value)
                    {
                        if (_endorsementline1 == string.Empty)
                        {
                            _changelog += string.Format(" - Line1 changed from '' to '{0}'.\n", value);
                        }
                        else
                        {
                            _changelog += string.Format(" - Line1 changed from '{0}' to '{1}'.\n", _endorsementline1, value);
                        }
                    }
                }
                _endorsementline1 = value;

            }
        }

        public string EndorsementLine2
        {
            get
            {
                return _endorsementline2;
            }
            set
            {
                if (_objectState != ObjectState.None)
                {
                    if (_endorsementline2 != value)
                    {
                        if (_endorsementline2 == string.Empty)
                        {
                            _changelog += string.Format(" - Line2 changed from '' to '{0}'.\n", value);
                        }
                        else
                        {
                            _changelog += string.Format(" - Line2 changed from '{0}' to '{1}'.\n", _endorsementline2, value);
                        }
                    }
                }
                _endorsementline2 = value;
            }
        }

        public string EndorsementLine3
        {
            get
            {
                return _endorsementline3;
            }
            set
            {

                if (_objectState != ObjectState.None)
                {
                    if (_endorsementline3 != value)
                    {
                        if (_endorsementline3 == string.Empty)
                        {
                            _changelog += string.Format(" - Line3 changed from '' to '{0}'.\n", value);
                        }
                        else
                        {
                            _changelog += string.Format(" - Line3 changed from '{0}' to '{1}'.\n", _endorsementline3, value);
                        }
                    }
                }
                _endorsementline3 = value;
            }
        }

        public string EndorsementLine4
        {
            get
            {
                return _endorsementline4;
            }
            set
            {
                if (_objectState != ObjectState.None)
                {
                    if (_endorsementline4 != value)
                    {
                        if (_endorsementline4 == string.Empty)
                        {
                            _changelog += string.Format(" - Line4 changed from '' to '{0}'.\n", value);
                        }
                        else
                        {
                            _changelog += string.Format(" - Line4 changed from '{0}' to '{1}'.\n", _endorsementline4, value);
                        }
                    }
                }
                _endorsementline4 = value;
            }
        }

        public string FontName
        {
            get
            {
                return _endorsementfontname;
            }
            set
            {

                if (_objectState != ObjectState.None)
                {
                    if (_endorsementfontname != value)
                    {
                        if (_endorsementfontname == string.Empty)
                        {
                            _changelog += string.Format(" - Font name changed from '' to '{0}'.\n", value);
                        }
                        else
                        {
                            _changelog += string.Format(" - Font name changed from '{0}' to '{1}'.\n", _endorsementfontname, value);
                        }
                    }
                }
                _endorsementfontname = value;
            }
        }

        public string FontSize
        {
            get
            {
                return _endorsementfontsize;
            }
            set
            {
                if (_objectState != ObjectState.None)
                {
                    // Unlike the line and font-name setters, this extra guard skips logging when
                    // the old and new values are both null or empty. Switching between null and ""
                    // therefore leaves ChangeLog unchanged but still stores the new value.
                    if (!(string.IsNullOrEmpty(_endorsementfontsize) && string.IsNullOrEmpty(value)))
                    {
                        if (_endorsementfontsize != value)
                        {
                            if (_endorsementfontsize == string.Empty)
                            {
                                _changelog += string.Format(" - Font size changed from '' to '{0}'.\n", value);
                            }
                            else
                            {
                                _changelog += string.Format(" - Font size changed from '{0}' to '{1}'.\n", _endorsementfontsize, value);
                            }
                        }
                    }
                }
                _endorsementfontsize = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps State out of the serialized XML, so a round trip through the string
        /// constructor does not carry it.
        /// </summary>
        [XmlIgnore()]
        public ObjectState State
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

        /// <summary>
        /// Public read/write, so XmlSerializer includes the log in its output. Assigning here
        /// replaces the whole log, for example with string.Empty to start recording again.
        /// </summary>
        public string ChangeLog
        {
            get
            {
                return _changelog;
            }
            set
            {
                _changelog = value;
            }
        }
    }
}
