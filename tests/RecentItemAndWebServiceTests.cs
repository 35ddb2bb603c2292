/*
 * These tests cover three things: equality and search filtering of recent items, the check for
 * failure mode on the active document, and the lifecycle of the web service wrapper and its folder
 * watcher. The tests share static state through TypeSearchTexts.SearchText,
 * NativeModule.ActiveDocument and NativeModule.WebServiceWrappers, and they set that state
 * directly. The wrapper tests find the native imp from the registry count taken before creation.
 * They read private watcher fields by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UIFrameworkServices;
using Xunit;

namespace UIFrameworkServices.Tests
{
  public unsafe class RecentItemAndWebServiceTests
  {
    /// <summary>The user interface supplies the concrete recent item services.</summary>
    class RecentTypes : RecentItemService
    {
      public override List<RecentItemData> getAllItems() => new List<RecentItemData>();
      public override RecentItemData getCurrentItem() => null;
      public override List<RecentItemData> getRecentItems() => new List<RecentItemData>();
      public override void changeItem(long itemId) { }
    }

    [Fact]
    public void RecentItemsCompareBySearchAndFailureMode()
    {
      var item = new RecentItemData { nElemId = 7, sElemName = "Basic Wall" };
      // Equality needs both nElemId and sElemName to match. Each of the next two asserts changes
      // just one of them.
      Assert.True(item.op_Equality(new RecentItemData { nElemId = 7, sElemName = "Basic Wall" }));
      Assert.False(item.op_Equality(new RecentItemData { nElemId = 8, sElemName = "Basic Wall" }));
      Assert.False(item.op_Equality(new RecentItemData { nElemId = 7, sElemName = "Curtain Wall" }));

      var service = new RecentTypes();
      // "BASIC" matches "Basic Wall", so the match ignores case. A null item never matches.
      TypeSearchTexts.SearchText = "BASIC";
      Assert.True(service.satisfySearch(item));
      Assert.False(service.satisfySearch(new RecentItemData { sElemName = "Curtain Wall" }));
      Assert.False(service.satisfySearch(null));
      // An empty search text accepts any item.
      TypeSearchTexts.SearchText = "";
      Assert.True(service.satisfySearch(new RecentItemData { sElemName = "Curtain Wall" }));

      // With no active document, failure mode is false. A freshly allocated document also reports
      // false until its flag is set.
      NativeModule.ActiveDocument = null;
      Assert.False(RbsRecentPanelsService.isInFailureMode());
      Document* doc = NativeModule.alloc<Document>();
      NativeModule.ActiveDocument = doc;
      Assert.False(RbsRecentPanelsService.isInFailureMode());
      doc->FailureMode = true;
      Assert.True(RbsRecentPanelsService.isInFailureMode());
    }

    [Fact]
    public void TypeSearchMatchesTextOrDescriptionIgnoringCase()
    {
      TypeSearchTexts.SearchText = "door";
      Assert.True(TypeSearchTexts.satisfySearch("Single Door", null));
      // When the text misses, the description is checked, so "Flush DOOR" matches "door".
      Assert.True(TypeSearchTexts.satisfySearch("M_Single", "Flush DOOR"));
      Assert.False(TypeSearchTexts.satisfySearch("Window", "Fixed"));
      // Cleared so later tests don't inherit this filter.
      TypeSearchTexts.SearchText = null;
    }

    [Fact]
    public void WebServiceWrapperWatchesItsNotificationFolderUntilDisposed()
    {
      // The new wrapper's imp is read at index created, the slot just past the entries that
      // existed before.
      int created = NativeModule.WebServiceWrappers.Count;
      WebServiceWrapper wrapper = WebServiceWrapper.createInstance();
      // A second createInstance call returns the same wrapper and adds no registry entry.
      Assert.Same(wrapper, WebServiceWrapper.createInstance());
      Assert.Equal(created + 1, NativeModule.WebServiceWrappers.Count);
      var imp = (WebServiceWrapperImp*)NativeModule.WebServiceWrappers[created];
      string folder = Path.GetDirectoryName(NativeModule.webCastws_Module2__webServiceWrapper_getLocalPath(imp));
      Assert.True(Directory.Exists(folder));

      wrapper.initializeWebServicesUI();
      wrapper.initializeLoginButton();
      Assert.True(imp->WebServicesUIInitialized);
      Assert.True(imp->LoginButtonInitialized);

      // The watcher and its flag are private, so reflection reads them.
      var watcher = (Watcher)typeof(WebServiceWrapper).GetField("m_watcher", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wrapper);
      FieldInfo watching = typeof(Watcher).GetField("mbWatching", BindingFlags.NonPublic | BindingFlags.Instance);
      Assert.True((bool)watching.GetValue(watcher));
      wrapper.Dispose();
      // A second Dispose is tolerated. Disposal stops watching and removes the imp from the
      // registry.
      wrapper.Dispose();
      Assert.False((bool)watching.GetValue(watcher));
      Assert.Equal(created, NativeModule.WebServiceWrappers.Count);
      Directory.Delete(folder, true);
    }

    [Fact]
    public void WatcherStartsAgainOnlyAfterItWasStopped()
    {
      WebServiceWrapperImp* imp = NativeModule.WebServiceWrapperImp_create();
      string folder = Path.GetDirectoryName(NativeModule.webCastws_Module2__webServiceWrapper_getLocalPath(imp));
      var watcher = new Watcher(imp);
      watcher.startWatching();
      Assert.True(Directory.Exists(folder));

      Directory.Delete(folder, true);
      // Starting a watcher that is already running does nothing, so the deleted folder stays gone.
      // After a stop, a start recreates it.
      watcher.startWatching();
      Assert.False(Directory.Exists(folder));
      watcher.stopWatching();
      watcher.startWatching();
      Assert.True(Directory.Exists(folder));

      watcher.stopWatching();
      Directory.Delete(folder, true);
      // This imp was created directly, so the test deletes it itself.
      NativeModule.WebServiceWrapperImp_delete(imp);
    }
  }
}
