/*
 * Abstract base for the model's entities. Subclasses supply New and HasSameId and may override the
 * Name, Parent, Children and IsChild defaults. All entities share a dirty flag and helpers that
 * pack booleans into a uint bitmask.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Utility.Helpers;

namespace VPModel
{
  [DataContract]
  abstract public class Entity
  {
    private bool isDirty = false;

    // factory method patern
    abstract public Entity New();
    abstract public bool HasSameId(Entity entity);

    [DataMember]
    virtual public string Name
    {
      get { return String.Empty; }
      set { }
    }

    [IgnoreDataMember]
    virtual public Entity Parent
    {
      get { return null; }
      set { }
    }

    [IgnoreDataMember]
    virtual public ICollection Children
    {
      get { return null; }
      set { }
    }

    virtual public bool IsChild(Entity parent)
    {
      return false;
    }

    [IgnoreDataMember]
    public bool IsDirty
    {
      get { return isDirty; }
      set { isDirty = value; }
    }

    /// <summary>
    /// True when any bit of flag is set in flags; for example, flags 6 with flag 2 gives true.
    /// </summary>
    protected bool GetFlag(uint flags, uint flag)
    {
      if ((flags & flag) <= 0)
        return false;
      return true;
    }

    /// <summary>
    /// Sets or clears the bits of flag and returns the new mask; for example, flags 6, flag 2 and
    /// isSet false gives 4.
    /// </summary>
    protected uint SetFlag(uint flags, uint flag, bool isSet)
    {
      uint rtnFlags = flags;
      if (isSet)
        rtnFlags |= flag;
      else
        rtnFlags &= ~flag; 
      return rtnFlags;
    }
  }
}
