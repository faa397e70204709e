/*
 * A request for XML serialization in the message namespace that carries branch Guids plus stage,
 * status and destination strings, each held as an array.
 */
using System;
using System.Xml.Serialization;

namespace Syrinex.Direct.Messaging
{
    [Serializable]
    [XmlType(Namespace = Namespaces.Message)]
	public class GetBranchMessageIdsRequest
	{
		/// <summary>
		/// The parameterless constructor, which XmlSerializer needs, passes empty arrays so every
		/// property starts non-null.
		/// </summary>
		public GetBranchMessageIdsRequest()
		:this(new Guid[0], new string[0], new string[0], new string[0]) { }

		/// <summary>
		/// Each array is stored by reference as given, and a null argument is kept as null.
		/// </summary>
		public GetBranchMessageIdsRequest(Guid[] branches, string[] stages, string[] statuses, string[] destinations)
		{
			Branches = branches;
			Statuses = statuses;
			Destinations = destinations;
			Stages = stages;
		}
		
		public Guid[] Branches { get; set; }
		public string[] Statuses { get; set; }
		public string[] Destinations { get; set; }
		public string[] Stages { get; set; }
	}
}
