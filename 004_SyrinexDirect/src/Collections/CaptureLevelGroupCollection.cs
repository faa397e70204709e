/*
 * Restricts a group collection to groups of one CaptureLevel. The level can change only while the
 * collection is empty. Add rejects a group whose Id is already present, and, once items exist, a
 * group whose level differs.
 */
using System;

namespace Syrinex.Direct.Collections
{
  [Serializable]
  public class CaptureLevelGroupCollection : CaptureGroupCollection
  {
    private CaptureLevel _level;

    public CaptureLevelGroupCollection()
    {
    }
    public CaptureLevelGroupCollection(CaptureLevel level)
    {
      _level = level;
    }

    public CaptureLevel Level
    {
      get { return _level; }
      set
      {
        if (Count == 0)
        {
          _level = value;
        }
        else
        {
          throw new ArgumentException("Cannot change level if collection contains items");
        }
      }
    }

    public override bool Add(CaptureGroup group)
    {
      if (Contains(group.Id))
      {
        throw new ArgumentException("Group Id Already Exists");
      }

      // A group with no Level is accepted whatever this collection's level is. If the collection
      // is empty, a group with level B makes B the collection's level; once items are present, a
      // group with level B throws instead.
      if (group.Level != null)
      {
        if (!group.Level.Equals(Level))
        {
          //if the collection was still free, then change the level of the whole collection
          if (Count == 0)
          {
            Level = group.Level;
          }
          else
          {
            throw new ArgumentException("Group.Level does not equal this.Level ", "group");
          }
        }
      }

      return base.Add(group);
    }
  }
}
