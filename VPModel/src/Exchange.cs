/*
 * Holds an exchange's descriptive fields and a date-keyed holiday list; New builds a blank
 * instance, Clone makes a shallow copy and Copy overwrites an existing instance's fields from
 * another.
 */
using System;
using System.Collections.Generic;

namespace VPModel
{
  public class Exchange : SystemEntity
  {
    private string name;
    private string url;
    private SortedList<DateTime, Holiday> holidays = new SortedList<DateTime, Holiday>();

    public Exchange()
    { }

    public override Entity New()
    {
      return new Exchange();
    }
    
    public string Name
    { get { return name; } set { name = value; } }
    
    public string FullName
    { get; set; }
    
    public string Description
    { get; set; }
    
    public string Url
    { get { return url; } set { url = value; } }

    public SortedList<DateTime, Holiday> Holidays
    { get { return holidays; } }

    new public Exchange Clone()
    {
      // The clone shares the same holidays list object with the original.
      return (Exchange)MemberwiseClone();
    }

    public static void Copy(Exchange source, Exchange dest)
    {
      dest.id = source.id;
      dest.name = source.name;
      dest.url = source.url;
      dest.FullName = source.FullName;
      dest.Description = source.Description;
      // A new sorted list is built from the source entries, so adding or removing holidays on one
      // exchange leaves the other's list unchanged; the Holiday objects themselves are shared.
      dest.holidays = new SortedList<DateTime, Holiday>(source.holidays);
    }
  }
}
