using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.Xsl;

namespace Syrinex.Direct.DepositGateway.Configuration
{
	/// <summary>
	/// Checks whether an XSLT template can be compiled.
	/// </summary>
	public class XSLTValidator
	{
		public XSLTValidator( string template)
		{
			_Template = template;
			bValid = true;
		}

		public ArrayList GetErrors()
		{
			return errors;
		}

		public bool Validate()
		{
			try
			{
				// Each call discards earlier messages, so GetErrors reflects only the latest run.
				errors.Clear();
				bValid = true;
				using (StringReader tr = new StringReader(_Template))
				{
					using (XmlTextReader xtr = new XmlTextReader(tr))
					{
						// Without a resolver, imports, includes and external entities are not
						// fetched while loading.
						xtr.XmlResolver = null;
						// Loading compiles the stylesheet; any compile or XML error surfaces as an
						// exception, which is caught below.
						XslCompiledTransform transf = new XslCompiledTransform();
						transf.Load(xtr, XsltSettings.Default, null);
					}
				}
			}
			catch (Exception ex)
			{
				bValid = false;
				errors.Add(ex.Message);
			}

			return bValid;
		}

		/// <summary>
		/// Not attached to any reader in this class.
		/// </summary>
		private void ValidationCallBack(object sender, ValidationEventArgs args)
		{
			bValid = false;
			errors.Add(args.Message);
		}

		private string _Template ;
		/// <summary>
		/// Per instance, so each validator keeps its own list and result flag.
		/// </summary>
		private ArrayList errors = new ArrayList();
		private bool bValid;
	}
}
