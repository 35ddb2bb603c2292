using System;
using System.Linq;
using System.Runtime.InteropServices;
namespace UIFrameworkServices
{
  /// <summary>
  /// Represents the interface for reading from and writing to Collection parameters that live in the options bar. 
  /// </summary>
  public partial class WPFCollectionParameterAccess : WPFParameterAccessBase
  {
    private readonly WPFCollectionParameterItemCollection m_items;
    private System.Windows.Data.ListCollectionView m_itemsView = null;
    private WPFCollectionParameterItem m_current = null;
    private bool m_bSettingText = false;

    /// <summary>
    /// Sets m_bSettingText for the scope's lifetime and clears it on Dispose, so a using block
    /// resets the flag even when the body throws.
    /// </summary>
    private class SettingTextPropertyScope : IDisposable
    {
      public SettingTextPropertyScope(WPFCollectionParameterAccess pAccess)
      {
        m_pAccess = pAccess;
        m_pAccess.m_bSettingText = true;
      }

      /// <summary>
      /// Only the explicit Dispose path clears the flag; the finalizer path leaves the accessor
      /// untouched.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          m_pAccess.m_bSettingText = false;
        }
      }

      public void Dispose()
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }

      private WPFCollectionParameterAccess m_pAccess;
    }

    /// <summary>
    /// Marks whether the parameter text is being set; SettingTextPropertyFlagger sets and clears it.
    /// </summary>
    internal void setSettingTextFlag(bool bSettingText)
    {
      m_bSettingText = bSettingText;
    }

    ///
    ///<summary>
    /// Vanilla constructor
    ///</summary>

    public WPFCollectionParameterAccess(System.String key, System.String paramIdStr) : base(key, paramIdStr)
    {
      m_items = new WPFCollectionParameterItemCollection();
      initialize();
    }

    /// <summary>
    /// Rebuilds the items from the provider's parameter and selects the one holding its value;
    /// with no provider or parameter the items stay as they are.
    /// </summary>
    protected override void initialize()
    {
      ProviderParameter param = getParameter();
      if (null == param)
        return;

      var items = new System.Collections.Generic.List<WPFCollectionParameterItem>();
      bool bHasNestedParameters = false;
      WPFCollectionParameterItem current = null;
      foreach (ProviderItem providerItem in param.Items)
      {
        WPFCollectionParameterItem item = providerItem.NestedProviderKey == null
          ? new WPFCollectionParameterItem(providerItem.Value)
          : new WPFCollectionParameterItem(providerItem.Value, providerItem.NestedProviderKey);
        item.Text = providerItem.Text;
        bHasNestedParameters |= providerItem.NestedProviderKey != null;
        if (providerItem.Value == param.Value)
          current = item;
        items.Add(item);
      }
      m_items.replaceItems(items, bHasNestedParameters);
      m_current = current;
    }

    ///
    ///<summary>
    /// Allow the managed peer to self-destruct if necessary.
    ///</summary>

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          WPFCollectionParameterAccess_Dispose();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          WPFCollectionParameterAccess_Finalize();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    unsafe void WPFCollectionParameterAccess_Dispose()
    {
      m_items.Clear();
    }

    unsafe void WPFCollectionParameterAccess_Finalize()
    {
    }

    /// <summary>
    /// Subscribes to the shared dispatcher; severConnections removes the same handler, so each
    /// forge must be paired with one sever.
    /// </summary>
    public override void forgeConnectionsImpl()
    {
      ParametersProviderParameterChangedNETEvent.Dispatcher.ParameterItemsChanged += providerParameterItemsChanged;
    }

    /// <summary>
    /// The handler is rebuilt from the same target and method, and delegate equality lets -= remove
    /// the one added in forgeConnectionsImpl.
    /// </summary>
    public override void severConnections()
    {
      base.severConnections();
      // Drops the selection before unhooking, so Text, ElementIdValue and IntegerValue return null
      // afterwards.
      m_current = null;
      ParametersProviderParameterChangedNETEvent.Dispatcher.ParameterItemsChanged -= providerParameterItemsChanged;
      m_items.severConnections();
    }

    /// <summary>
    /// Reacts only when both the provider name and the parameter id match; the provider name is
    /// compared ordinally and case-sensitively.
    /// </summary>
    unsafe public void providerParameterItemsChanged(ProviderParameterChangedEventArgs args)
    {
      // With no provider the event is ignored and the items keep their old state.
      ParametersProvider * pProvider = getProvider();
      if (null != pProvider)
      {
        string providerName = new string(WString_c_str(ParametersProvider_GetName(pProvider)));
        if (string.Compare(args.ProviderId, providerName) == 0)
        {
          if (args.ParamId == m_paramId)
          {
            // Rebuilds the state first so the notifications that follow report the new items.
            initialize();
            sendPropertyChangedNotifications();
          }
        }
      }
    }

    /// <summary>
    ///  Returns the WPFCollectionParameterItem for the currently selected text box.
    /// </summary>
    public WPFCollectionParameterItem Current { get { return m_current; } }

    /// <summary>
    ///  Returns a collection of WPFCollectionParameterItems for this collection parameter.
    /// </summary>
    public WPFCollectionParameterItemCollection Items { get { return m_items; } }

    /// <summary>
    ///  Returns a view of the items in the collection.
    /// </summary>
    public System.Windows.Data.ListCollectionView ItemsView
    {
      // The view is created lazily once and reused; later item changes reach it through collection
      // change events, not through a new view.
      get
      {
        if (null == m_itemsView)
        {
          m_itemsView = new WPFCollectionParameterItemCollectionView(m_items);
        }
        return m_itemsView;
      }
    }

    ///
    ///<summary>
    /// Returns the Current text value of the selected WPFCollectionParameterItem.
    ///</summary>

    public override System.String Text
    {
      get
      {
        return m_current == null ? null : m_current.Text;
      }
    }

    ///
    ///<summary>
    /// Returns the ElementId value of the selected WPFCollectionParameterItem.
    ///</summary>

    public override System.ValueType ElementIdValue
    {
      get
      {
        return m_current == null ? null : m_current.Value;
      }
    }

    ///
    ///<summary>
    /// Gets or sets the integer value of the selected WPFCollectionParameterItem.
    ///</summary>

    public override System.ValueType IntegerValue
    {
      get
      {
        if (m_current == null)
          return null;
        // Unboxes as long and then narrows to int, so the stored value must be a boxed long;
        // values outside the int range are truncated.
        return (int)(long)m_current.Value;
      }

      set
      {
        // Widens to long so ElementIdValue receives the boxed long that the getter unboxes.
        ElementIdValue = (long)(int)value;
      }
    }

    /// <summary>
    /// Also raises Items and Current, because an items change can replace both.
    /// </summary>
    public override void sendPropertyChangedNotifications()
    {
      base.sendPropertyChangedNotifications();
      NotifyPropertyChanged("Items");
      NotifyPropertyChanged("Current");
    }
  }

  ///
  ///<summary>
  /// View of the WPFCollectionParameterItemCollection. The view may alter the underlying collection, but not the collection itself.
  /// Thus, we don't need a CollectionAccessor.
  ///</summary>
  internal class WPFCollectionParameterItemCollectionView : System.Windows.Data.ListCollectionView
  {
    ///
    ///<summary>
    /// This is just a reference to the collection passed in to the constructor.
    ///</summary>

    private WPFCollectionParameterItemCollection m_collection;

    ///
    ///<summary>
    /// Name of the property to be grouped by.
    ///</summary>

    private const string GroupNamePropertyName = "GroupName";

    public WPFCollectionParameterItemCollectionView(WPFCollectionParameterItemCollection collection) : base(collection)
    {
      m_collection = collection;
      setGrouping();
    }

    /// <summary>
    /// Grouping is rebuilt only on Reset, since only then can hasNestedParameters change; other
    /// changes are left to the base view.
    /// </summary>
    protected override void ProcessCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
    {
      // This collection doesn't change, but items get added/removed to each item. So we only need to recalculate grouping
      // if the collection changes (Reset). Otherwise, the grouping is automatically updated when a group is changed.
      if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
      {
        setGrouping();
      }

      base.ProcessCollectionChanged(args);
    }

    /// <summary>
    /// DeferRefresh makes the clear and re-add cost one refresh instead of two.
    /// </summary>
    private void setGrouping()
    {
      using (IDisposable defer = DeferRefresh())
      {
        // Grouping by GroupName is applied only when nested parameters exist; otherwise the list
        // stays flat.
        if (GroupDescriptions.Count > 0)
          GroupDescriptions.Clear();

        if (m_collection.hasNestedParameters())
          GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription(GroupNamePropertyName));
      }
    }
  }
}
