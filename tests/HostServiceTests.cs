/*
 * Checks that the static UI services read and write the host state held in NativeModule's static
 * fields. Each test sets the fields it depends on, calls a service, and asserts on the result or
 * on the fields the service wrote. That state outlives each test and is never reset, so tests set
 * every field they read, snapshot counters before comparing, and restore a pointer they null. The
 * assembly attribute runs the tests one at a time for the same reason.
 */
using System;
using UIFrameworkServices;
using Xunit;

// The stand-in's host state is static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UIFrameworkServices.Tests
{
  /// <summary>
  /// Unsafe so the tests can write native host structs through pointers.
  /// </summary>
  public unsafe class HostServiceTests
  {
    [Fact]
    public void EachDockPaneIsShownForAnyNonzeroFlagOfItsOwn()
    {
      // The pane order matches the byte order of the flags in MainWindowInfo, so flags[i] is pane
      // i's flag.
      var panes = new Func<bool>[]
      {
        DockPaneService.displayProjectBrowser, DockPaneService.displaySystemNavigator,
        DockPaneService.displayPropertiesPalette, DockPaneService.displayFabricationPartBrowser,
        DockPaneService.displayPnIdModelerBrowser,
      };
      // Indexing from the first flag relies on the five pane bytes lying one after another.
      byte* flags = &NativeModule.MainWindow->ProjectBrowser;
      for (int shown = 0; shown < panes.Length; shown++)
      {
        for (int i = 0; i < panes.Length; i++)
          flags[i] = (byte)(i == shown ? 2 + shown : 0);
        for (int i = 0; i < panes.Length; i++)
          Assert.Equal(i == shown, panes[i]());
      }
    }

    [Fact]
    public void DebugSwitchesAndDesignOptionsForwardTheHostState()
    {
      // Both states are run so that a service returning a constant fails one of them.
      foreach (bool on in new[] { true, false })
      {
        NativeModule.AllowInHouseFunctions = on;
        // The old start page switch is set opposite to the others, so a mix-up between the two
        // debug switches would fail.
        NativeModule.ForceOldStartPage = !on;
        NativeModule.CurrentOptions->DesignOptionsEnabled = on;
        Assert.Equal(on, DebugModeService.allowInHouseFunctions());
        Assert.Equal(!on, DebugModeService.forceOldStartupPage());
        Assert.Equal(on, DesignOptionService.isDesignOptionsEnabled());
      }
    }

    [Fact]
    public void JournalServiceWritesToTheHostJournal()
    {
      // The journal is shared, so it is emptied before its exact contents are compared.
      NativeModule.Journal.Clear();
      NativeModule.VerboseFyi = true;
      JournalService.outputAppButton(true);
      JournalService.openFloatingWindow(new IntPtr(42));
      JournalService.closeFloatingWindow(new IntPtr(42));
      Assert.Equal(new[] { "AppButton open", "FloatingWindow open 42", "FloatingWindow close 42" }, NativeModule.Journal);
      Assert.True(JournalService.isVerboseFyi());
    }

    [Fact]
    public void HistoryOrderIsReadAfterTheJournalNamespaceIsRegistered()
    {
      // The flag is reset first so the assertion below shows that reading the history order
      // registered the namespace.
      NativeModule.JournalNamespaceRegistered = false;
      NativeModule.HistoryOrderEnabled = true;
      Assert.True(ViewSwitchingService.getIsHistoryOrderEnabled());
      Assert.True(NativeModule.JournalNamespaceRegistered);
    }

    [Fact]
    public void UtilityServiceReadsAndWritesWindowAndBrowserSettings()
    {
      Options* options = NativeModule.CurrentOptions;
      options->ActivateCtOnSelection = true;
      options->BrowserLogSeverity = 3;
      // Maximized starts false, so the first setMaximized(true) is a real change and returns true;
      // the second finds the value already set and returns false.
      options->Maximized = false;
      // The save counter is shared, so only the increase of one is checked.
      int saves = NativeModule.WindowPlacementSaves;

      Assert.True(UtilityService.activateCtOnSelection());
      Assert.Equal(3, UtilityService.getBrowserLogSeverity());
      UtilityService.saveWindowPlacement();
      Assert.Equal(saves + 1, NativeModule.WindowPlacementSaves);
      Assert.True(UtilityService.setMaximized(true));
      Assert.False(UtilityService.setMaximized(true));
      Assert.True(options->Maximized);
      UtilityService.updateModelBrowserOpenStatus(true);
      Assert.True(NativeModule.MainWindow->ModelBrowserOpen);
      UtilityService.updateModelBrowserOpenStatus(false);
      Assert.False(NativeModule.MainWindow->ModelBrowserOpen);
    }

    [Fact]
    public void WorkSetSelectionReachesTheHost()
    {
      WorkSetService.onWorkSetSelChange(7);
      Assert.Equal(7, NativeModule.ActiveWorkset);
    }

    [Fact]
    public void TypeSelectorGivesTheOpenDocumentsGeneratorsAndTheRoutingFilter()
    {
      // A fresh document is opened so that each generator is built for that document's pointer.
      Document* doc = NativeModule.alloc<Document>();
      NativeModule.ActiveDocument = doc;
      Assert.Equal((IntPtr)doc, TypeSelectorService.getImageGenerator().Document);
      Assert.Equal((IntPtr)doc, TypeSelectorService.getDescriptionGenerator().Document);

      TypeSelectorService.setRoutingPreferenceConstraintFilterChecked(true);
      Assert.True(TypeSelectorService.getRoutingPreferenceConstraintFilterChecked());
      TypeSelectorService.setRoutingPreferenceConstraintFilterChecked(false);
      Assert.False(TypeSelectorService.getRoutingPreferenceConstraintFilterChecked());
    }

    [Fact]
    public void RoutingFilterIsWrittenOnlyOnAChangeAndReadsFalseWithoutOptions()
    {
      Options* options = NativeModule.CurrentOptions;
      options->RoutingPreferenceConstraintFilter = true;
      // Setting the filter to the value it already has must leave the change counter untouched.
      int changes = options->Changes;
      TypeSelectorService.setRoutingPreferenceConstraintFilterChecked(true);
      Assert.Equal(changes, options->Changes);

      // With no options, the getter is expected to give false and the setter to do nothing without
      // throwing.
      NativeModule.CurrentOptions = null;
      try
      {
        Assert.False(TypeSelectorService.getRoutingPreferenceConstraintFilterChecked());
        TypeSelectorService.setRoutingPreferenceConstraintFilterChecked(false);
      }
      finally
      {
        // The options pointer is restored even on failure, since later tests read it.
        NativeModule.CurrentOptions = options;
      }
      // Still true, so the setter with no options did not reach the saved options.
      Assert.True(options->RoutingPreferenceConstraintFilter);
    }

    [Fact]
    public void MDIActivateMakesTheChildFrameActive()
    {
      CWnd* child = NativeModule.alloc<CWnd>();
      ManageViewsService.MDIActivate(new IntPtr(child));
      Assert.True(NativeModule.ActiveChildFrame == child);
    }

    [Fact]
    public void ChangingTheParamCategoryClearsTheSelectedGridSection()
    {
      // A section with a selection is made current; changing the category is expected to clear it.
      ATableGridSection* section = NativeModule.alloc<ATableGridSection>();
      section->HasSelection = true;
      NativeModule.SelectedSection = section;
      PanelScheduleParamService.changeParamCategory(5);
      Assert.False(section->HasSelection);

      // With no selected section both calls must simply not throw; nothing is asserted.
      NativeModule.SelectedSection = null;
      PanelScheduleParamService.changeParamCategory(6);
      ScheduleParamService.changeParamGroup(ScheduleParamService.NO_SCHEMA, ScheduleParamService.NO_GROUP);
    }

    [Fact]
    public void NativeExceptionIsShownThenRethrownWithItsMessage()
    {
      Document* doc = NativeModule.alloc<Document>();
      NativeModule.ActiveDocument = doc;
      NativeModule.DisplayedErrors.Clear();
      ApplicationException* e = NativeModule.alloc<ApplicationException>();
      e->Message = NativeModule.newWString("Out of transaction records");
      IntPtr pException = (IntPtr)e;

      var thrown = Assert.Throws<RevitApplicationException>(
        () => ExceptionService.displayExceptionErrorAndRethrowAsManaged((ApplicationException*)pException));
      Assert.Equal("Out of transaction records", thrown.Message);
      // Exactly one error was shown, for the open document, before the managed exception was
      // thrown.
      Assert.Equal(new[] { (IntPtr)doc }, NativeModule.DisplayedErrors);
      // Wrapping the exception keeps its message.
      Assert.Equal(thrown.Message, new RevitApplicationException(thrown).Message);
    }

    [Fact]
    public void CommandIdIsTheTextBetweenTheFirstAndLastColon()
    {
      Assert.Equal("ID_OPEN", ExternalCommandHelper.getCommandId("Jrn:ID_OPEN:1"));
      // Inner colons stay in the result: "x:a:b:y" gives "a:b".
      Assert.Equal("a:b", ExternalCommandHelper.getCommandId("x:a:b:y"));
      // With one colon the first and last colon are the same, and this is expected to throw.
      Assert.Throws<ArgumentOutOfRangeException>(() => ExternalCommandHelper.getCommandId("Jrn:ID_OPEN"));
    }

    [Fact]
    public void ShortcutSourcesMapToTheirTypes()
    {
      Assert.Equal(ShortcutType.Ribbon, KeyboardShortcutService.getShortcutType(StType.ContextualTab));
      Assert.Equal(ShortcutType.ExternalCommand, KeyboardShortcutService.getShortcutType(StType.RevitAPI));
      // An undefined source value maps to Unknown.
      Assert.Equal(ShortcutType.Unknown, KeyboardShortcutService.getShortcutType((StType)99));
    }

    [Fact]
    public void OnlyTheListedSketchGalleryCommandsAreRegistered()
    {
      Assert.True(SketchGalleryService.hasRegisteredCommand(32994));
      Assert.True(SketchGalleryService.hasRegisteredCommand(621));
      // 621 is registered but 622 is not, so the registered commands are a list of ids and not a
      // range.
      Assert.False(SketchGalleryService.hasRegisteredCommand(622));
    }
  }
}
