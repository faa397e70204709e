using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Syrinex.Imaging
{
	[ComVisible(false)]
	[Serializable()]
	public class ImageTemplateCollection : Collection<ImageTemplate>
	{
		/// <summary>
		/// The first template with the given name, or null when there is none.
		/// </summary>
		public ImageTemplate this[string name]
		{
			get
			{
				foreach (ImageTemplate template in this)
				{
					if (template.Name == name)
					{
						return template;
					}
				}
				return null;
			}
		}
	}
}
