/*
 * Lets a gateway configuration either share each settings object with a parent configuration or
 * keep its own copy, chosen per setting by UseDefault flags that all start true. While a flag is
 * true, the child holds the parent's own instance, not a copy. Switching the flag to false
 * replaces that instance with a Clone, so later local edits stay local. OnParentChanged moves the
 * event subscriptions from the old parent to the new one and pulls in every defaulted setting. The
 * change handlers re-share a setting whenever the parent replaces it.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Syrinex.Direct.Utility;
using Syrinex.EvvaDex.ComponentModel;
namespace Syrinex.Direct.Configuration
{
	public abstract class DefaultableGatewayConfigurationBase : GatewayConfigurationBase
	{
		#region Construction
		/// <summary>
		/// Flags keep their initializer values, and no parent is attached here, so nothing is
		/// shared until Parent is set.
		/// </summary>
		public DefaultableGatewayConfigurationBase()
		{
		}
		#endregion Construction

		#region Public Properties
		/// <summary>
		/// All flags begin true, so a newly attached parent supplies every setting until a flag is
		/// turned off.
		/// </summary>
		private bool _useDefaultDirectConfiguration = true;
		private bool _useDefaultClientZip = true;		
		private bool _useDefaultCaptureEngineUploadServiceConfiguration = true;
		private bool _useDefaultAggregationWebServiceConfiguration = true;
		private bool _useDefaultClientCaptureRunControlConfiguration = true;
		private bool _useDefaultClientGuiConfiguration = true;
		private bool _useDefaultClientConfiguration = true;

		public bool UseDefaultAggregationWebServiceConfiguration
		{
			get
			{return _useDefaultAggregationWebServiceConfiguration;}
			set
			{
				_useDefaultAggregationWebServiceConfiguration = value;
				// With no Parent yet, setting true only records the flag; OnParentChanged picks up
				// the parent's value once a parent is assigned.
				if (value && Parent != null)
				{
					AggregationWebServiceConfiguration = Parent.AggregationWebServiceConfiguration;
				}
				else if (value == false && AggregationWebServiceConfiguration != null)
				{//Copy the global configuration to the local instance.
					// Cloning breaks the sharing with the parent's instance, so edits made here
					// afterwards stay local. Assigning false again clones the current local copy
					// once more, keeping its values.
					AggregationWebServiceConfiguration = (CaptureServerConfiguration)
						AggregationWebServiceConfiguration.Clone();
				}
			}
		}
		public bool UseDefaultCaptureEngineUploadServiceConfiguration
		{
			get
			{return _useDefaultCaptureEngineUploadServiceConfiguration;}
			set
			{
				_useDefaultCaptureEngineUploadServiceConfiguration = value;
				if (value && Parent != null)
				{
					CaptureEngineUploadServiceConfiguration = Parent.CaptureEngineUploadServiceConfiguration;
				}
				else if (value == false && CaptureEngineUploadServiceConfiguration != null)
				{//Copy the global configuration to the local instance.
					CaptureEngineUploadServiceConfiguration = (CaptureServerConfiguration)
						CaptureEngineUploadServiceConfiguration.Clone();
				}
			}
		}
		public bool UseDefaultClientCaptureRunControlConfiguration
		{
			get
			{return _useDefaultClientCaptureRunControlConfiguration;}
			set
			{
				_useDefaultClientCaptureRunControlConfiguration = value;
				if (value && Parent != null)
				{
					ClientCaptureRunControlConfiguration = Parent.ClientCaptureRunControlConfiguration;
				}
				else if (value == false && ClientCaptureRunControlConfiguration != null)
				{//Copy the global configuration to the local instance.
					ClientCaptureRunControlConfiguration = (CaptureRunControlConfiguration)
						ClientCaptureRunControlConfiguration.Clone();
				}
			}
		}

		public bool UseDefaultClientConfiguration
		{
			get
			{return _useDefaultClientConfiguration;}
			set
			{
				_useDefaultClientConfiguration = value;
				if (value && Parent != null)
				{
					// Assigns the parent's instance itself, so edits through either object are
					// seen by both until the flag is turned off.
					ClientConfiguration = Parent.ClientConfiguration;
				}
				else if (value == false && ClientConfiguration != null)
				{//Copy the global configuration to the local instance.
					ClientConfiguration = (ClientConfiguration)ClientConfiguration.Clone();
				}
			}
		}
		public bool UseDefaultClientGuiConfiguration
		{
			get
			{return _useDefaultClientGuiConfiguration;}
			set
			{
				_useDefaultClientGuiConfiguration = value;
				if (value && Parent != null)
				{
					ClientGuiConfiguration = Parent.ClientGuiConfiguration;
				}
				else if (value == false && ClientGuiConfiguration != null)
				{//Copy the global configuration to the local instance.
					ClientGuiConfiguration = (GuiConfiguration)
						ClientGuiConfiguration.Clone();
				}
			}
		}		
		public bool UseDefaultClientZip
		{
			get
			{return _useDefaultClientZip;}
			set
			{
				_useDefaultClientZip = value;
				// Only the true case acts here; false leaves ClientZip as it is, so it keeps
				// whatever value it last had, possibly the parent's.
				if (value && Parent != null)
				{
					ClientZip = Parent.ClientZip;
				}				
			}
		}
		public bool UseDefaultDirectConfiguration
		{
			get
			{return _useDefaultDirectConfiguration;}
			set
			{
				_useDefaultDirectConfiguration = value;
				if (value && Parent != null)
				{
					DirectConfiguration = Parent.DirectConfiguration;
				}
				else if (value == false && DirectConfiguration != null)
				{//Copy the global configuration to the local instance.
					DirectConfiguration = (DirectConfiguration)DirectConfiguration.Clone();
				}
			}
		}

		#endregion Public Properties
		#region ParentChanged Handling
		// The Parent whose change events this object is subscribed to.
		private GatewayConfigurationBase _subscribedParent;

		/// <summary>
		/// This override is called when the Parent object is changed.
		/// </summary>
		protected override void OnParentChanged()
		{
			base.OnParentChanged ();
			//unsubscribe from the former Parent.
			if (_subscribedParent != null)
			{
				// Removing a newly created delegate works because delegate equality compares
				// target and method, so this detaches the handlers added earlier for this object.
				_subscribedParent.AggregationWebServiceConfigurationChanged -=
					new EventHandler(Parent_AggregationWebServiceConfigurationChanged);
				_subscribedParent.CaptureEngineUploadServiceConfigurationChanged -=
					new EventHandler(Parent_CaptureEngineUploadServiceConfigurationChanged);
				_subscribedParent.ClientCaptureRunControlConfigurationChanged -=
					new EventHandler(Parent_ClientCaptureRunControlConfigurationChanged);
				_subscribedParent.ClientConfigurationChanged -=
					new EventHandler(Parent_ClientConfigurationChanged);
				_subscribedParent.ClientGuiConfigurationChanged -=
					new EventHandler(Parent_ClientGuiConfigurationChanged);
				_subscribedParent.ClientZipChanged -=
					new EventHandler(Parent_ClientZipChanged);
			}
			// Recorded before the null check so that detaching from a parent also clears the
			// reference, and the next change does not unsubscribe twice.
			_subscribedParent = Parent;
			// With no parent, the object keeps whatever settings objects it already holds; nothing
			// is cleared.
			if (Parent == null)
			{
				return;
			}
			//Pick up Parent settings.
			if (UseDefaultAggregationWebServiceConfiguration)
			{
				// Defaulted settings are taken from the new parent before subscribing; settings
				// whose flag is off keep their local copies.
				AggregationWebServiceConfiguration = Parent.AggregationWebServiceConfiguration;
			}
			if (UseDefaultCaptureEngineUploadServiceConfiguration)
			{
				CaptureEngineUploadServiceConfiguration = Parent.CaptureEngineUploadServiceConfiguration;
			}
			if (UseDefaultClientCaptureRunControlConfiguration)
			{
				ClientCaptureRunControlConfiguration = Parent.ClientCaptureRunControlConfiguration;
			}
			if (UseDefaultClientConfiguration)
			{
				ClientConfiguration = Parent.ClientConfiguration;
			}
			if (UseDefaultClientGuiConfiguration)
			{
				ClientGuiConfiguration = Parent.ClientGuiConfiguration;
			}
			if (UseDefaultClientZip)
			{
				ClientZip = Parent.ClientZip;
			}
			if (UseDefaultDirectConfiguration)
			{
				// DirectConfiguration is copied here and in its flag setter. No parent change
				// event for it is subscribed below, so later replacements of it on the parent are
				// not followed.
				DirectConfiguration = Parent.DirectConfiguration;
			}
			//subscribe for Parent changes.
			Parent.AggregationWebServiceConfigurationChanged += 
				new EventHandler(Parent_AggregationWebServiceConfigurationChanged);
			Parent.CaptureEngineUploadServiceConfigurationChanged +=
				new EventHandler(Parent_CaptureEngineUploadServiceConfigurationChanged);
			Parent.ClientCaptureRunControlConfigurationChanged += 
				new EventHandler(Parent_ClientCaptureRunControlConfigurationChanged);
			Parent.ClientConfigurationChanged += 
				new EventHandler(Parent_ClientConfigurationChanged);
			Parent.ClientGuiConfigurationChanged += 
				new EventHandler(Parent_ClientGuiConfigurationChanged);
			Parent.ClientZipChanged += 
				new EventHandler(Parent_ClientZipChanged);
		}



		/// <summary>
		/// Handlers read from Parent rather than sender; since only the current parent stays
		/// subscribed, the two are the same object.
		/// </summary>
		private void Parent_AggregationWebServiceConfigurationChanged(object sender, EventArgs e)
		{
			//If I'm using the parent's configuration, copy it.
			if (UseDefaultAggregationWebServiceConfiguration)
			{
				// Example: if the parent swaps in a new AggregationWebServiceConfiguration while
				// the flag is true, this line makes the child share the new instance. With the
				// flag false, the local clone is kept.
				AggregationWebServiceConfiguration = Parent.AggregationWebServiceConfiguration;
			}
		}
		private void Parent_CaptureEngineUploadServiceConfigurationChanged(object sender, EventArgs e)
		{
			//If I'm using the parent's configuration, copy it.
			if (UseDefaultCaptureEngineUploadServiceConfiguration)
			{
				CaptureEngineUploadServiceConfiguration = Parent.CaptureEngineUploadServiceConfiguration;
			}
		}
		private void Parent_ClientCaptureRunControlConfigurationChanged(object sender, EventArgs e)
		{
			//If I'm using the parent's configuration, copy it.
			if (UseDefaultClientCaptureRunControlConfiguration)
			{
				ClientCaptureRunControlConfiguration = Parent.ClientCaptureRunControlConfiguration;
			}
		}
		private void Parent_ClientConfigurationChanged(object sender, EventArgs e)
		{
			//If I'm using the parent's configuration, copy it.
			if (UseDefaultClientConfiguration)
			{
				ClientConfiguration = Parent.ClientConfiguration;
			}
		}
		private void Parent_ClientGuiConfigurationChanged(object sender, EventArgs e)
		{
			//If I'm using the parent's configuration, copy it.
			if (UseDefaultClientGuiConfiguration)
			{
				ClientGuiConfiguration = Parent.ClientGuiConfiguration;
			}
		}

		/// <summary>
		/// ClientZip is reassigned directly, with no clone in either flag state.
		/// </summary>
		private void Parent_ClientZipChanged(object sender, EventArgs e)
		{
			//If I'm using the parent's configuration, copy it.
			if (UseDefaultClientZip)
			{
				ClientZip = Parent.ClientZip;
			}
		}
		#endregion ParentChanged Handling
	}
}
