/*
 * Pairs a name with a target directory for extracted zip content. Equality ignores case on both
 * the name and the directory, and GetFilePath joins the two.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Web;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex.Extensions;

namespace Syrinex.Direct.Configuration {
	[DebuggerDisplay("Name={Name} IndexName={IndexName} CopyToDirectory={CopyToDirectory}")]
	public class ZipDirective : NameBase {


		public ZipDirective() : base() {
		}

		/// <summary>
		/// Name is set through the base class. CopyToDirectory is validated, so a directory that
		/// does not exist throws.
		/// </summary>
		public ZipDirective(string name, string copyToDir) {
			Name = name;
			CopyToDirectory = copyToDir;
		}

		byte[] _zipFile = null;
		
		public byte[] ZipFile { get { return _zipFile; } set { _zipFile = value; } }

		string _copyToDirectory;

		public string CopyToDirectory {
			get { return _copyToDirectory; }
			set {
				// The directory must already exist when the property is set. Directory.Exists
				// returns false for null, so null is rejected too.
				if(!Directory.Exists(value)) {
					throw new ArgumentException(String.Format("Directory '{0}' does not exist", value));
				}
				_copyToDirectory = value;
			}
		}

            public override bool Equals(object obj) {            
                if(obj is ZipDirective) {
                    var lhs = obj as ZipDirective;
                    if(String.Compare(CopyToDirectory, lhs.CopyToDirectory, true) == 0 && String.Compare(Name, lhs.Name, true) == 0) {
                        return true;
                    }
                }
                return false;
            }

            public override int GetHashCode() {
                return Name.GetHashCode();
            }

            /// <summary>
            /// For Name reports and CopyToDirectory C:\out, this returns C:\out\reports.
            /// </summary>
            public string GetFilePath() {
                return Path.Combine(CopyToDirectory, Name);
            }

        public void Save(byte[] content) {
        }
    }
}
