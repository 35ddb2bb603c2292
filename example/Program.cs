// Plays the host program for one short run on the stand-in: opens a document, sets a few host
// flags, registers a parameters provider, raises the native notifications through the static
// entry points, and prints what the services return.
using System;
using UIFrameworkServices;
using ChangeType = ParametersProviderParameterChangedEvent.ParametersProviderParameterChangeType;

/// <summary>
/// Unsafe because the host state is reached through native pointers and the notifications take the
/// address of a local event struct.
/// </summary>
unsafe class Program
{
  static void Main()
  {
    // The document is set before any service runs, so calls that look up the open document find
    // one; alloc zeroes it, so FailureMode is false.
    NativeModule.ActiveDocument = NativeModule.alloc<Document>();
    // Only two pane flags are set, so the system navigator's flag stays zero from alloc and its
    // query below reads an unset flag.
    NativeModule.MainWindow->ProjectBrowser = 1;
    NativeModule.MainWindow->PropertiesPalette = 1;
    NativeModule.CurrentOptions->DesignOptionsEnabled = true;
    NativeModule.HistoryOrderEnabled = true;

    // A wall type chooser: a collection parameter whose items name nested providers for their groups.
    long groupNameId = NativeModule.parseParamId("GROUPNAME_PARAM");
    // parseParamId finds GROUPNAME_PARAM in NamedParamIds (-1001), so the group name the
    // collection items read for each nested provider is this parameter's Text.
    NativeModule.registerProvider("BasicWalls")[groupNameId] = new ProviderParameter { Text = "Basic Wall" };
    NativeModule.registerProvider("CurtainWalls")[groupNameId] = new ProviderParameter { Text = "Curtain Wall" };
    // Value 2 matches the second item and Text repeats its text, as a collection parameter's
    // current choice.
    var wallType = new ProviderParameter { Text = "Generic - 200mm", Value = 2, Enabled = true };
    wallType.Items.Add(new ProviderItem { Value = 1, Text = "Generic - 150mm", NestedProviderKey = "BasicWalls" });
    wallType.Items.Add(new ProviderItem { Value = 2, Text = "Generic - 200mm", NestedProviderKey = "BasicWalls" });
    wallType.Items.Add(new ProviderItem { Value = 3, Text = "Storefront", NestedProviderKey = "CurtainWalls" });
    // With no NestedProviderKey this item is built with the one-argument constructor below and
    // shows an empty group name.
    wallType.Items.Add(new ProviderItem { Value = 4, Text = "In-place" });

    // The handler must be attached before the registration notification is raised, or it hears
    // nothing.
    ParametersProviderRegistrationNETEvent.Dispatcher.RegistrationChanged +=
      args => Console.WriteLine("Provider " + args.ProviderId + " registered: " + args.ProviderIsRegistered);
    // Id 1 is the key that the accessor below gets by parsing "1".
    NativeModule.registerProvider("Walls")[1] = wallType;
    var registration = new ParametersProviderRegistrationEvent { Name = NativeModule.newWString("Walls"), Registered = true };
    // The local struct's address is valid only for this call.
    ParametersProviderRegistrationNETEvent.notifyRegistrationChanged(&registration);

    Console.WriteLine("Project browser shown: " + DockPaneService.displayProjectBrowser());
    Console.WriteLine("System navigator shown: " + DockPaneService.displaySystemNavigator());
    Console.WriteLine("Properties palette shown: " + DockPaneService.displayPropertiesPalette());
    Console.WriteLine("Design options enabled: " + DesignOptionService.isDesignOptionsEnabled());
    Console.WriteLine("History order enabled: " + ViewSwitchingService.getIsHistoryOrderEnabled());
    // Expected to print the text between the first and last colon, ID_OBJECTS_WALL.
    Console.WriteLine("Command id of \"Jrn:ID_OBJECTS_WALL:0\": " + ExternalCommandHelper.getCommandId("Jrn:ID_OBJECTS_WALL:0"));

    // The accessor subscribes to value changes for Walls/1 on construction and keeps hearing them
    // until disposed.
    var access = new WPFParameterAccess("Walls", "1");
    access.PropertyChanged += (sender, args) => Console.WriteLine("  " + args.PropertyName + " changed");
    // Values are read live from the provider: "Generic - 200mm (2)".
    Console.WriteLine("Wall type: " + access.Text + " (" + access.ElementIdValue + ")");
    Console.WriteLine("Wall types:");
    foreach (ProviderItem providerItem in wallType.Items)
    {
      var item = providerItem.NestedProviderKey == null
        ? new WPFCollectionParameterItem(providerItem.Value)
        : new WPFCollectionParameterItem(providerItem.Value, providerItem.NestedProviderKey);
      Console.WriteLine("  " + providerItem.Text + " [" + item.GroupName + "]");
      item.Dispose();
    }

    Console.WriteLine("The host picks Storefront:");
    // The host's parameter object is changed first; the notification only tells the accessor to
    // re-read it.
    wallType.Value = 3;
    wallType.Text = "Storefront";
    var change = new ParametersProviderParameterChangedEvent
    {
      ProviderName = NativeModule.newWString("Walls"),
      ParamId = new ElementId { Value = 1 },
      ChangeType = ChangeType.PARAM_VALUE_CHANGED,
    };
    // A value change reaches the accessor, which raises PropertyChanged for Text, IntegerValue,
    // ElementIdValue and Enabled, giving four "changed" lines.
    ParametersProviderParameterChangedNETEvent.notifyParameterEvent(&change);
    Console.WriteLine("Wall type: " + access.Text + " (" + access.ElementIdValue + ")");
    // Disposing unsubscribes the accessor from the shared dispatcher.
    access.Dispose();
  }
}
