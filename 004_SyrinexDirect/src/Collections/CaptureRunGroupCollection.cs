/*
 * Group collection tied to one capture run: adding a group links the group to the run and copies
 * the group's items into the run's item list, and removing a group undoes both. The base
 * collection still decides whether an add succeeds, and the run wiring happens only after a
 * successful add and only when a run is set.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace Syrinex.Direct.Collections
{
    [Serializable]
    public class CaptureRunGroupCollection : CaptureLevelGroupCollection
    {
        #region Constructors

        public CaptureRunGroupCollection(CaptureRun run, CaptureLevel level) : base(level) { _run = run; }

        #endregion

        #region Private Fields

        CaptureRun _run;

        #endregion

        #region Properties

        public CaptureRun ParentRun
        {
            get { return _run; }
            set { _run = value; }
        }

        #endregion

        #region Public Methods

        public override void RemoveAt(int index)
        {
            if(_run == null) return;

            if(index < 0 || index >= this.Count)
                throw new ArgumentException("Index out of bounds","index");

            // Read before the base removal, because afterwards this index holds the next group.
            CaptureGroup g = this[index];

       		base.RemoveAt(index);

            foreach(CaptureItemBase i in g.Items)
			{
				if(_run.InnerItems.Contains(i))
					_run.InnerItems.Remove(i);
			}

			g.ParentRun = null;
        }

        public override bool Add(CaptureGroup group)
        {
            bool added = base.Add(group);

            if(added && _run != null)
            {
				group.ParentRun = _run;

				if(group == null) return false;

				foreach(CaptureItemBase i in group.Items)
				{
					if(!_run.InnerItems.Contains(i))
						_run.InnerItems.Add(i);
				}
            }

            return added;
        }

        #endregion
    }
}
