/*
 * Keeps entities in a SortedList whose key depends on the Order mode: the entity's Guid or long
 * Id, its ToString text, or its insertion count. Each indexer and Contains overload works only in
 * its matching mode and wraps every failure in EntityCollectionException. OrderBy rebuilds the
 * keys when the mode changes. Markets and Categories restrict Add to one exact entity type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utility.Helpers;
using VPModel.Properties;

namespace VPModel
{
  /// <summary>
  /// EntityCollection
  /// </summary>
  public class EntityCollection : SortedList<IComparable, Entity>
  {
    public enum OrderType
    {
      byNone = 0,
      byGuid = 1,
      byToString = 2,
    }

    public OrderType Order
    { get { return order; } set { order = value; } }

    /// <summary>
    /// Defaults to byGuid, so a new collection keys by Id unless another mode is given.
    /// </summary>
    protected OrderType order = OrderType.byGuid;

    public EntityCollection()
    {
    }

    public EntityCollection(ICollection collection)
    {
      Add(collection);
    }

    public EntityCollection(ICollection collection, OrderType orderType)
    {
      order = orderType;
      Add(collection);
    }

    /// <summary>
    /// Positional access works only in byNone mode. Values follow key order, which there equals
    /// insertion order because the keys are 0, 1, 2 and so on.
    /// </summary>
    new public Entity this[int index]
    {
      get
      {
        if (order != OrderType.byNone)
          throw new EntityCollectionException();
        try { return Values[index]; }
        catch (Exception exc) { throw new EntityCollectionException(exc); }
      }
    }

    new public Entity this[Guid key]
    {
      get
      {
        if (order != OrderType.byGuid)
          throw new EntityCollectionException();
        try { return base[key]; }
        catch (Exception exc) { throw new EntityCollectionException(exc); }
      }
    }

    new public Entity this[string key]
    {
      get
      {
        if (order != OrderType.byToString)
          throw new EntityCollectionException();
        try { return base[key]; }
        catch (Exception exc) { throw new EntityCollectionException(exc); }
      }
    }

    /// <summary>
    /// Derived classes should override the Add(Entity entity) method,
    /// so they can check the entity type.  This is done to ensure
    /// that each list contains a single entity type.
    /// </summary>
    /// <param name="entity"></param>
    virtual new public void Add(Entity entity)
    {
      try
      {
        // if ordertype none, we just want list index order
        if (order == OrderType.byNone)
        {
          // The key is the current count, so the fourth entity added gets key 3.
          base.Add((IComparable)Count, entity);
          return;
        }

        IComparable autoKey;

        // Both Id kinds implement IComparable, so Guid and long ids can serve as keys; any other
        // entity type is rejected.
        if (entity is UserDataEntity)
          autoKey = ((UserDataEntity)entity).Id;
        else if (entity is SystemEntity)
          autoKey = ((SystemEntity)entity).Id;
        else
          throw new Exception("Invalid entity type {0}".FormatWith(entity.GetType()));

        // Here every mode other than byGuid means byToString. A duplicate key makes the SortedList
        // throw, which surfaces as EntityCollectionException.
        IComparable key = order != OrderType.byGuid ? entity.ToString() : autoKey;
        base.Add(key, entity);
      }
      catch (Exception exc)
      {
        throw new EntityCollectionException(exc);
      }
    }

    /// <summary>
    /// Adds through the virtual Add(Entity), so subclass type checks apply. Entities added before a
    /// failing one stay in the list.
    /// </summary>
    virtual public void Add(ICollection collection)
    {
      try
      {
        foreach (Entity entity in collection)
          Add(entity);
      }
      catch (Exception exc)
      {
        throw new EntityCollectionException(Resources.EntityCollectionAdd, exc);
      }
    }

    public bool Contains(Guid key)
    {
      try
      {
        if (order != OrderType.byGuid)
          throw new EntityCollectionException();
        return ContainsKey(key);
      }
      catch (Exception exc) { throw new EntityCollectionException(exc); }
    }

    public bool Contains(string key)
    {
      try
      {
        if (order != OrderType.byToString)
          throw new EntityCollectionException();
        return ContainsKey(key);
      }
      catch (Exception exc) { throw new EntityCollectionException(exc); }
    }

    /// <summary>
    /// Searches the values by equality instead of the keys, so it works in any order mode.
    /// </summary>
    public bool Contains(Entity entity)
    {
      try { return ContainsValue(entity); }
      catch (Exception exc) { throw new EntityCollectionException(exc); }
    }

    /// <summary>
    /// Snapshots the values, empties the list, switches the mode and re-adds everything through
    /// Add(ICollection). This rebuilds each key for the new mode and runs the subclass type checks
    /// again.
    /// </summary>
    public void OrderBy(OrderType type)
    {
      var enittyArray = new Entity[Count]; ;
      Values.CopyTo(enittyArray, 0);
      Clear();

      order = type;
      Add(enittyArray);
    }
  }

  public class Markets : EntityCollection
  {
    public Markets() { }

    public Markets(ICollection collection)
      : base(collection)
    { }

    public Markets(ICollection collection, OrderType orderType)
      : base(collection, orderType)
    { }

    override public void Add(Entity entity)
    {
      // The type must match exactly, so a subclass of Market is also rejected.
      if (entity.GetType() != typeof(Market))
        throw new EntityCollectionException(Resources.EntityCollectionAddOverride);

      base.Add(entity);
    }
  }

  public class Categories : EntityCollection
  {
    public Categories() { }

    public Categories(ICollection collection)
      : base(collection)
    { }

    public Categories(ICollection collection, OrderType orderType)
      : base(collection, orderType)
    { }

    /// <summary>
    /// Typed views over the base indexers, with the same order-mode rules. The cast succeeds
    /// because Add admits only Category.
    /// </summary>
    new public Category this[int index]
    { get { return (Category)base[index]; } }

    new public Category this[Guid key]
    { get { return (Category)base[key]; } }

    new public Category this[string key]
    { get { return (Category)base[key]; } }

    override public void Add(Entity entity)
    {
      if (entity.GetType() != typeof(Category))
        throw new EntityCollectionException(Resources.EntityCollectionAddOverride);

      base.Add(entity);
    }
  }
}
