/*
 * Holds data types and services for recent-item and system panels. RecentItemData pairs an element
 * name with an id. RecentItemService is the abstract base whose subclasses supply the item lists
 * and item switching, with default search and extra-data hooks. The other classes keep static
 * state or query the current document.
 */
using System;
using System.Collections.Generic;

namespace UIFrameworkServices
{
  public sealed class RecentItemData
  {
    public String sElemName { get; set; }
    public long nElemId { get; set; }

    public bool op_Equality(RecentItemData other)
    {
      // True only when both the id and the name match, with names compared by ordinal string
      // equality; other must not be null.
      if (other.nElemId == nElemId && other.sElemName == sElemName)
      {
        return true;
      }
      else
        return false;
    }
  };

  public sealed class RecentServiceExtraData
  {
    public int nParamId { get; set; }
  };



  public abstract class RecentItemService
  {
    public RecentServiceExtraData mExtraData;
    public abstract List<RecentItemData> getAllItems();
    public abstract RecentItemData getCurrentItem();
    public abstract List<RecentItemData> getRecentItems();
    public abstract void changeItem(long itemId);
    public virtual bool showVaries() { return false; }
    public virtual bool satisfySearch(RecentItemData item)
    {
      // A null item never matches; otherwise the element name decides.
      return item != null && TypeSearchTexts.satisfySearch(item.sElemName, null);
    }
    public virtual void initExtraData() {}
  };

  public class RbsRecentPanelsService
  {
    static long m_sysId = -1;
    public static unsafe bool isInFailureMode()
    {
      var pDoc = Module1.desktopGetADocument();
      // With no document this returns false; otherwise Module1.bwg on that document decides.
      if (pDoc != null && Module1.bwg(pDoc))
        return true;
      return false;
    }
  };


  public class RbsSystemSelectorService
  {
  };

  public class RbsSystemDialogBarService
  {
  };

  public class ScheduleParamService
  {
    public static int NO_SCHEMA = -1;
    public static long NO_GROUP = -1;

    static long m_groupId = NO_GROUP;
    static int m_schemaId = NO_SCHEMA;

    public static void changeParamGroup(int schemaId, long groupId)
    {
      m_schemaId = schemaId;
      m_groupId = groupId;
    }
  };
}
