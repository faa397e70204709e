/*
 * Describes one file by name and destination folder, with an id, a state, its bytes, and the name
 * and folder it had before. Two directives are equal when their names match ignoring case, and the
 * hash follows the same rule. A set or dictionary of directives therefore treats names that differ
 * only in case as one entry.
 */
namespace Syrinex.Direct.Configuration
{
using System;
using System.IO;
using System.Xml.Serialization;

using Syrinex.Direct.Utility;

[Serializable]
[XmlType(Namespace="http://schemas.solnero.com/direct/depositgateway/config")]
public class FileDirective : NameBase, ICloneable
{
    
    public FileDirective()
    {
    }
    
    /// <summary>
    /// Sets the name and destination; State stays at zero and the bytes stay null.
    /// </summary>
    public FileDirective(string name, string destinationPath)
    {
        base.Name = name;
        _destinationPath = destinationPath;
        _fileId = System.Guid.Empty;
    }
    
    private string _destinationPath;
    
    private byte[] _fileBytes;
    
    private FileDirectiveState _state;
    
    private System.Guid _fileId = System.Guid.Empty;
    
    private string _prevFileName = string.Empty;
    
    private string _prevDestinationPath = string.Empty;
    
    public System.Guid FileId
    {
        get
        {
            return this._fileId;
        }
        set
        {
            this._fileId = value;
        }
    }
    
    /// <summary>
    /// Getter only, so XmlSerializer, which skips read-only properties that are not collections,
    /// leaves the bytes out of the XML. SetFileBytes is the only way to set them.
    /// </summary>
    public byte[] FileBytes
    {
        get
        {
            return this._fileBytes;
        }
    }
    
    public string DestinationPath
    {
        get
        {
            return this._destinationPath;
        }
        set
        {
            this._destinationPath = value;
        }
    }
    
    public FileDirectiveState State
    {
        get
        {
            return this._state;
        }
        set
        {
            this._state = value;
        }
    }
    
    /// <summary>
    /// Both Prev setters store null as an empty string, so their getters never return null.
    /// </summary>
    public string PrevFileName
    {
        get
        {
            return this._prevFileName;
        }
        set
        {
            if ((value != null))
            {
                this._prevFileName = value;
            }
            else
            {
                this._prevFileName = string.Empty;
            }
        }
    }
    
    public string PrevDestinationPath
    {
        get
        {
            return this._prevDestinationPath;
        }
        set
        {
            if ((value != null))
            {
                this._prevDestinationPath = value;
            }
            else
            {
                this._prevDestinationPath = string.Empty;
            }
        }
    }
    
    public override bool Equals(object obj)
    {
        if ((obj is FileDirective))
        {
            FileDirective directive;
            directive = ((FileDirective)(obj));
            // string.Compare with ignoreCase set to true uses the current culture, which matches
            // the comparer GetHashCode uses. DestinationPath, FileId and State play no part in
            // equality.
            if ((string.Compare(Name, directive.Name, true) == 0))
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// This hashes the name ignoring case, in the same way Equals compares it. A null Name throws here.
    /// </summary>
    public override int GetHashCode()
    {
        return StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name);
    }
    
    /// <summary>
    /// For example, destination C:\out and name a.txt give C:\out\a.txt. Path.Combine returns the
    /// name alone when it is already a rooted path.
    /// </summary>
    public string GetFilePath()
    {
        return Path.Combine(this.DestinationPath, this.Name);
    }
    
    public void SetFileBytes(byte[] content)
    {
        this._fileBytes = content;
    }
    
    public object Clone()
    {
        // MemberwiseClone is shallow, so the copy shares the FileBytes array with its source.
        FileDirective directive = (this.MemberwiseClone() as FileDirective);
        return directive;
    }
}
}
