using System.Xml.Serialization;
using System;

namespace Syrinex.Direct.Utility
{
    /// <summary>
    ///     A helper type that wraps up an operation result together with the exception the operation may have raised.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Result={Result}, IsSet={IsSet}, Error={Error}")]
    public class ResultOrException<T> : HasResult<T>
    {
        /// <summary>
        /// The exception that may or may not occur when running an operation.
        /// </summary>
        public Exception Error { get; set; }

        /// <summary>
        /// True if an error has been recorded or a result has been set (IsSet).
        /// </summary>        
        public bool HasErrorOrIsSet()
        {
            return Error != null || IsSet;
        }

        /// <summary>
        /// Converts the error of this instance to a serialzable one, which is useful
        /// for when a specific format is required in the XML.
        /// Returns null if no error has ocurred.        
        /// </summary>        
        public XmlSerializableError ToSerializableError()
        {
            if (Error != null)
            {
                // Error.ToString() includes the exception type and stack trace, not only Message.
                return new XmlSerializableError { Message = Error.ToString() };
            }
            return null;
        }
    }

    /// <summary>
    ///     An operation result that carries a serializable error instead of an exception.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Result={Result}, IsSet={IsSet}, Error={Error}")]
    public class ResultOrError<T> : HasResult<T>
    {
        /// <summary>
        /// The error is already in its serializable form, so no conversion is needed.
        /// </summary>
        public XmlSerializableError Error { get; set; }

        /// <summary>
        /// Returns true if an error is set or if the SetResult function has been called on this instance.
        /// </summary>        
        public bool HasErrorOrIsSet()
        {
            return Error != null || IsSet;
        }
    }

    /// <summary>
    /// This class is used to serialize errors. For right now all there is,
    /// is a message.  It needs to be a class so that the System.Xml.Serialization will create a new xml element
    /// for it (this way it will properly create an element that has no value instead of trying to set
    /// the root element as null).
    /// </summary>
    public class XmlSerializableError
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// IsSet separates "set to the default value" from "never set": SetResult(0) on an int result
    /// still sets IsSet.
    /// </summary>
    public class HasResult<T>
    {
        /// <summary>
        /// The result of an operation; it keeps its default value until SetResult is called.
        /// </summary>
        public T Result { get; set; }

        /// <summary>
        /// True if the SetResult method has been called on this instance.
        /// </summary>
        public bool IsSet { get; set; }

        /// <summary>
        /// Indicates the result has been set and that it is ready to be read.  IsSet is set to true.
        /// </summary>        
        public void SetResult(T result)
        {
            // Assigning Result directly leaves IsSet unchanged; only this method sets both.
            Result = result;
            IsSet = true;
        }
    }

}
