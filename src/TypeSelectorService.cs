/*
 * Static helpers for the type selector. They build preview image and description generators for
 * the current desktop document, and read or write the routing preference constraint filter option.
 */
using System;
using System.Collections.Generic;
using DBManagedServices;

namespace UIFrameworkServices
{
  public class TypeSelectorService
  {
    private static HashSet<long> s_filterCategoriesSet;
    private static HashSet<long> s_typeSelectorFilterIds;

    private static unsafe bool isAcceptableItem(ElementId* symbolId)
    {
      // An empty filter set rejects every id. With the set {42}, an id of 42 passes and any other
      // id fails.
      if (s_typeSelectorFilterIds.Count >= 1)
      {
        var typeId = Module1.bvq(symbolId);
        if (s_typeSelectorFilterIds.Contains(typeId))
          return true;
        return false;
      }

      return false;
    }

    public static unsafe PreviewImageGenerator getImageGenerator()
    {
      var pDoc = Module1.desktopGetADocument();
      return PreviewImageGenerator.getImageGenerator(new IntPtr(pDoc));
    }

    public static unsafe DescriptionGenerator getDescriptionGenerator()
    {
      var pDoc = Module1.desktopGetADocument();
      return DescriptionGenerator.getDescriptionGenerator(new IntPtr(pDoc));
    }

    public static unsafe bool getRoutingPreferenceConstraintFilterChecked()
    {
      var pOptions = Module1.getOptions();
      return pOptions != null && Module1.cic(pOptions);
    }

    public static unsafe void setRoutingPreferenceConstraintFilterChecked(bool bChecked)
    {
      var pOptions = Module1.getOptionsForWrite();
      // The write is skipped when no writable options exist or when the stored value already
      // equals bChecked, which is checked through the read-only getter.
      if (pOptions == null || bChecked == getRoutingPreferenceConstraintFilterChecked())
        return;
      Module1.cio(pOptions, bChecked);
    }
  };
}
