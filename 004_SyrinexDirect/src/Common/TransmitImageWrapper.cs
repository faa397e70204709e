/*
 * Bundles the image wrappers of one capture run with that run's Guid and date so they travel as
 * one serializable unit.
 */
using System;
using Syrinex.Direct.Collections;

namespace Syrinex.Direct.Common
{
	[Serializable]
	public class TransmitImageWrapper
	{
		public TransmitImageWrapper()
		{
		}

		/// <summary>
		/// Stores the array by reference, so later changes to the caller's array show through
		/// Images.
		/// </summary>
		public TransmitImageWrapper(Guid captureRunId, DateTime runDate, ImageWrapper[] images)
		{
			CaptureRunGuid = captureRunId;
			CaptureRunDate = runDate;
            Images = images;
		}

		private Guid _captureRunGuid;

		public virtual Guid CaptureRunGuid
		{
			get { return _captureRunGuid; }
			set { _captureRunGuid = value; }
		}

        private ImageWrapper[] _images;

        public virtual ImageWrapper[] Images
		{
            get { return _images; }
            set { _images = value; }
		}

		/// <summary>
		/// Stays DateTime.MinValue when the parameterless constructor is used and nothing sets
		/// CaptureRunDate.
		/// </summary>
		private DateTime _runDate = DateTime.MinValue;

        public virtual DateTime CaptureRunDate
		{
			get { return _runDate; }
			set { _runDate = value; }
		}
	}
}
