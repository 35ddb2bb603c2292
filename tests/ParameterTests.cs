/*
 * Drives the parameter provider classes the way the host does: a helper builds a native change
 * event and passes its address to the static entry point. The tests check which dispatcher events,
 * accessors and collection items hear each change, and what accessors read from and write to
 * NativeModule's provider tables. Those tables and the dispatchers are shared for the life of the
 * process, so each provider a test registers has a name no other test registers, and handlers are
 * removed again where later raises would reach them.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using UIFrameworkServices;
using Xunit;
using ChangeType = ParametersProviderParameterChangedEvent.ParametersProviderParameterChangeType;

namespace UIFrameworkServices.Tests
{
  public unsafe class ParameterTests
  {
    /// <summary>Raises a parameter change the way the host's native side does.</summary>
    static void raise(string providerId, long paramId, ChangeType changeType)
    {
      // newWString gives one shared WString per text, so the provider name arrives as the same
      // text on every raise.
      var e = new ParametersProviderParameterChangedEvent
      {
        ProviderName = NativeModule.newWString(providerId),
        ParamId = new ElementId { Value = paramId },
        ChangeType = changeType,
      };
      // The local event's address is valid only for this call.
      ParametersProviderParameterChangedNETEvent.notifyParameterEvent(&e);
    }

    [Fact]
    public void ValueChangesAndOrderChangesTakeTheirOwnRoutes()
    {
      var values = new List<string>();
      var orders = new List<string>();
      // The handlers are kept in locals so the same delegates can be removed in the finally block;
      // left on the shared dispatcher, they would keep recording other tests' raises.
      ParametersProviderParameterChangedNETEvent.ParameterChangedEventHandler onValue = a => values.Add(a.ProviderId + "/" + a.ParamId);
      ParametersProviderParameterChangedNETEvent.ParameterChangedEventHandler onOrder = a => orders.Add(a.ProviderId + "/" + a.ParamId);
      var dispatcher = ParametersProviderParameterChangedNETEvent.Dispatcher;
      dispatcher.ParameterChanged += onValue;
      dispatcher.ParameterItemsChanged += onOrder;
      try
      {
        raise("Walls", 11, ChangeType.PARAM_VALUE_CHANGED);
        // A value change goes only to ParameterChanged and an order change only to
        // ParameterItemsChanged, so each list gets one entry.
        raise("Walls", 12, ChangeType.PARAM_ORDER_CHANGED);
      }
      finally
      {
        dispatcher.ParameterChanged -= onValue;
        dispatcher.ParameterItemsChanged -= onOrder;
      }
      Assert.Equal(new[] { "Walls/11" }, values);
      Assert.Equal(new[] { "Walls/12" }, orders);
    }

    [Fact]
    public void RegistrationChangesReachTheHandlersWithTheProviderAndState()
    {
      var heard = new List<string>();
      ParametersProviderRegistrationNETEvent.RegistrationChangedEventHandler handler = a => heard.Add(a.ProviderId + "=" + a.ProviderIsRegistered);
      ParametersProviderRegistrationNETEvent.Dispatcher.RegistrationChanged += handler;
      var e = new ParametersProviderRegistrationEvent { Name = NativeModule.newWString("Floors"), Registered = true };
      ParametersProviderRegistrationNETEvent.notifyRegistrationChanged(&e);
      ParametersProviderRegistrationNETEvent.Dispatcher.RegistrationChanged -= handler;
      // The second raise after unsubscribing must not be heard, leaving one entry, with the bool
      // printed as "True".
      ParametersProviderRegistrationNETEvent.notifyRegistrationChanged(&e);
      Assert.Equal(new[] { "Floors=True" }, heard);
    }

    [Fact]
    public void AccessorsReadAndWriteTheProvidersParameterLive()
    {
      // The parameter is filled before the lookup is built; the lookup takes ids as strings, so
      // "12" reaches id 12.
      NativeModule.registerProvider("Doors")[12] = new ProviderParameter { Text = "Single", Value = 3, Enabled = true };
      using (var lookUp = new NestedParameterLookUp("Doors"))
      {
        WPFParameterAccess access = lookUp["12"];
        // The lookup hands back the same accessor for the same id.
        Assert.Same(access, lookUp["12"]);
        Assert.Equal("Single", access.Text);
        // The values are boxed, so the type matters: IntegerValue must be an int 3 and
        // ElementIdValue a long 3L.
        Assert.Equal(3, access.IntegerValue);
        Assert.Equal(3L, access.ElementIdValue);
        Assert.True(access.Enabled);
        // Both properties write and read the one Value, so writing 5L through ElementIdValue reads
        // back as 5 through IntegerValue.
        access.ElementIdValue = 5L;
        Assert.Equal(5, access.IntegerValue);

        // Id 13 is not registered, so every read gives null or false.
        WPFParameterAccess missing = lookUp["13"];
        Assert.Null(missing.Text);
        Assert.Null(missing.IntegerValue);
        Assert.False(missing.Enabled);
      }

      using (var fake = new FakeNestedParameterLookUp())
      {
        // The fake lookup gives fake accessors with fixed values, "", -1 and true, whatever the
        // provider holds.
        WPFParameterAccess access = fake["12"];
        Assert.IsType<FakeWPFParameterAccess>(access);
        Assert.Equal("", access.Text);
        Assert.Equal(-1, access.IntegerValue);
        Assert.Equal(-1L, access.ElementIdValue);
        Assert.True(access.Enabled);
      }
    }

    [Fact]
    public void AccessorHearsOnlyItsOwnParameterAndNothingOnceSevered()
    {
      // Roofs is registered with no parameters; the accessors still subscribe, which is all this
      // test needs.
      NativeModule.registerProvider("Roofs");
      var lookUp = new NestedParameterLookUp("Roofs");
      var access = new WPFParameterAccess("Roofs", "21");
      var heard = new List<string>();
      access.PropertyChanged += (s, a) => heard.Add(a.PropertyName);
      lookUp["22"].PropertyChanged += (s, a) => heard.Add("nested " + a.PropertyName);

      raise("Roofs", 21, ChangeType.PARAM_VALUE_CHANGED);
      // One value change on Roofs/21 gives the four property names in this order, and the nested
      // accessor for 22 hears nothing.
      Assert.Equal(new[] { "Text", "IntegerValue", "ElementIdValue", "Enabled" }, heard);
      heard.Clear();
      // Another id, another provider and an order change are each ignored by both accessors.
      raise("Roofs", 23, ChangeType.PARAM_VALUE_CHANGED);
      raise("Walls", 21, ChangeType.PARAM_VALUE_CHANGED);
      raise("Roofs", 21, ChangeType.PARAM_ORDER_CHANGED);
      Assert.Empty(heard);

      // severConnections alone unsubscribes the accessor without disposing it, and disposing the
      // lookup unsubscribes its nested accessor, so neither hears the raises that follow.
      access.severConnections();
      lookUp.Dispose();
      raise("Roofs", 21, ChangeType.PARAM_VALUE_CHANGED);
      raise("Roofs", 22, ChangeType.PARAM_VALUE_CHANGED);
      Assert.Empty(heard);
    }

    [Fact]
    public void CollectionItemsReadTheirGroupAndIconFromNestedParameters()
    {
      var groups = NativeModule.registerProvider("WallGroups");
      // Keys from NamedParamIds are the ids the items look up for their group name and icon flag;
      // a SHOW_ICON_PARAM value of 1 should make ShowImage true.
      groups[NativeModule.NamedParamIds["GROUPNAME_PARAM"]] = new ProviderParameter { Text = "Basic" };
      groups[NativeModule.NamedParamIds["SHOW_ICON_PARAM"]] = new ProviderParameter { Value = 1 };
      var nested = new WPFCollectionParameterItem(4, "WallGroups");
      var plain = new WPFCollectionParameterItem(4);

      Assert.Equal("Basic", nested.GroupName);
      Assert.True(nested.ShowImage);
      // An item without a nested provider has an empty group name and shows no image.
      Assert.Equal("", plain.GroupName);
      Assert.False(plain.ShowImage);
      // Items compare by Value alone, so 4 with a nested provider equals 4 without one; a
      // different value or null is not equal.
      Assert.True(nested.Equals(plain));
      Assert.False(nested.Equals(new WPFCollectionParameterItem(5)));
      Assert.False(nested.Equals(null));
      nested.Dispose();
    }

    [Fact]
    public void BulkReplaceRaisesOneResetSetsTheNestedFlagAndDisposesOldNestedItems()
    {
      NativeModule.registerProvider("FloorGroups")[NativeModule.NamedParamIds["GROUPNAME_PARAM"]] = new ProviderParameter { Text = "Finish" };
      // The second argument of replaceItems sets the nested flag.
      var items = new WPFCollectionParameterItemCollection();
      var actions = new List<NotifyCollectionChangedAction>();
      items.CollectionChanged += (s, a) => actions.Add(a.Action);

      var old = new WPFCollectionParameterItem(1, "FloorGroups");
      items.replaceItems(new[] { old, new WPFCollectionParameterItem(2, "FloorGroups") }, true);
      // The whole replace raises a single Reset, not one event for each item added.
      Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
      Assert.True(items.hasNestedParameters());
      Assert.Equal(2, items.Count);

      // Replacing with a flag of false clears the nested flag and disposes the earlier nested
      // items.
      items.replaceItems(new[] { new WPFCollectionParameterItem(3) }, false);
      Assert.False(items.hasNestedParameters());
      Assert.Equal(3L, items[0].Value);
      // Disposed before its group was read, the old item no longer reaches its nested parameters.
      Assert.Equal("", old.GroupName);
    }
  }
}
