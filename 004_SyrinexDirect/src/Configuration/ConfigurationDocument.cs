/*
 * Wraps one configuration object together with its source, a display title, a modified flag and
 * the configuration's type, so they can be shown in a property grid under the given categories.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex.ComponentModel;

namespace Syrinex.Direct.Configuration
{
	[TypeConverter(typeof(UntitledExpandableObjectConverter))]
	[ComVisible(false)]
	public class ConfigurationDocument
	{
		public ConfigurationDocument(){}

		public ConfigurationDocument(Type configType, object src)
		{
			_configurationType = configType;
			this.Source = src;
		}
		public ConfigurationDocument(ConfigurationBase cfg, object src)
		{
			this.Configuration = cfg;
			// Takes the runtime type of cfg, so a null cfg throws NullReferenceException here.
			_configurationType = cfg.GetType();
			this.Source = src;
		}
		private string _title = string.Empty;
		private ConfigurationBase _configuration = null;
		private Object _source = null;
		private bool _modified = false;
		private Type _configurationType = null;

		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[System.ComponentModel.Category("Configuration Properties")]
		public ConfigurationBase Configuration 
		{
			get
			{return _configuration;}
			set
			{_configuration = value;}
		}
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[System.ComponentModel.Category("Data Source")]
		public Object Source 
		{
			get
			{return _source;}
			set
			{_source = value;}
		}
		[Browsable(false)]
		public string Title 
		{
			get
			{return _title;}
			set
			{
				// A null title is stored as an empty string, so Title never returns null.
				if (value == null)
				{
					_title = string.Empty;
				}
				else
				{
					_title = value;
				}
			}
		}
		[Browsable(false)]
		public bool Modified
		{
			get
			{return _modified;}
			set
			{_modified = value;}
		}

		/// <summary>
		/// Read-only and set only by the two-argument constructors. Assigning Configuration later
		/// does not update it, and the parameterless constructor leaves it null.
		/// </summary>
		public Type ConfigurationType
		{
			get
			{return _configurationType;}
		}
	}
}
