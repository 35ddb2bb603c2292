/*
 * Provides list items and a collection for WPF parameter controls. Each item holds a value and
 * text. When built with a provider key, it also owns a NestedParameterLookUp, from which its group
 * name and icon flag are read lazily and cached. The collection raises change events normally, but
 * replaceItems suspends them through a bulk scope and emits one Reset at the end. Items are
 * disposed on clear only while the collection is marked as having nested parameters.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace UIFrameworkServices
{
  public class WPFCollectionParameterItem : IEquatable<WPFCollectionParameterItem>, IDisposable
  {
    public WPFCollectionParameterItem(long value)
    {
      // Null group and image fields mean the values have not been read yet; without a lookup they
      // resolve to an empty group and no image.
      m_nestedParams = null;
      m_groupName = null;
      m_showImage = null;
      Value = value;
    }

    /// <summary>
    /// An item whose group and icon settings are read from the nested parameters of a provider.
    /// </summary>
    public WPFCollectionParameterItem(long value, string nestedProviderKey) : this(value)
    {
      m_nestedParams = new NestedParameterLookUp(nestedProviderKey);
    }

    private void releaseResources()
    {
      // Nulling the field after disposal makes later calls do nothing, so Dispose can run twice.
      if (m_nestedParams != null)
      {
        m_nestedParams.Dispose();
        m_nestedParams = null;
      }
    }

    ~WPFCollectionParameterItem()
    {
      // The finalizer passes false, so the lookup is released only by an explicit Dispose.
      Dispose(false);
    }

    /// <summary>
    /// Cuts links from the nested parameters without disposing them.
    /// </summary>
    public void severNestedConnections()
    {
      if (m_nestedParams != null)
        m_nestedParams.severConnections();
    }

    public string Text
    {
      get => text;
      set => text = value;
    }

    public ValueType Value
    {
      get => value;
      set => this.value = value;
    }
  
    public string GroupName
    {
      get
      {
        // The group name is read from the lookup once and then kept, even if the nested parameter
        // changes later.
        if (m_groupName == null)
        {
          if (m_nestedParams != null)
            m_groupName = m_nestedParams["GROUPNAME_PARAM"].Text;
          else 
            m_groupName = string.Empty;
        }
        return m_groupName; 
      }
    }

    public bool ShowImage
    {
      get
      {
        if (m_showImage == null)
        {
          if (m_nestedParams != null)
          {
            object integerValue = m_nestedParams["SHOW_ICON_PARAM"].IntegerValue;
            // Only an integer value of exactly 1 shows the image; null, 0 or 2 all give false. The
            // result is boxed and cached.
            m_showImage = integerValue != null && (int)integerValue == 1;
          }
          else
            m_showImage = false;
        }
        return (bool)m_showImage; 
      }
    }

    /// <summary>
    /// Two items are equal when the other is not null and holds an equal value.
    /// </summary>
    public bool Equals(WPFCollectionParameterItem other)
    {
      // object.Equals compares the boxed values by type and content, so 5L equals 5L but not an
      // int 5. Text is ignored.
      return other != null && object.Equals(value, other.value);
    }

    public ImageSource Image
    {
      get { return new BitmapImage(); }
    }

    #region IDisposable Members

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        releaseResources();
      }
    }

    #region Implementation of IDisposable
    /// <summary>
    /// Releases all refs from managed world to unmanaged world
    /// in order to prevent memory leaks or even STATUS_ACCESS_VIOLATION crash
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #endregion

    #region Implementation backend
    private string text;
    private System.ValueType value;

    private NestedParameterLookUp m_nestedParams;

    private string m_groupName;
    private System.ValueType m_showImage;
    #endregion
  }

  // This class just wraps an ObservableCollection in a nicer interface
  [DefaultMember("Item")]
  public class WPFCollectionParameterItemCollection : ObservableCollection<WPFCollectionParameterItem>
  {
    /// <summary>
    /// While a scope is open, the collection's collection-changed events are dropped. Disposing the
    /// scope turns them back on and raises Count, Item[] and a single Reset.
    /// </summary>
    private class BulkCollectionModifyScope : IDisposable
    {
      WPFCollectionParameterItemCollection m_pCollection;

      const string CountPropertyName = "Count";
      const string ItemPropertyName = "Item[]";

      public BulkCollectionModifyScope(WPFCollectionParameterItemCollection pCollection)
      {
        m_pCollection = pCollection;
        m_pCollection.m_bSendNotifications = false;
      }

      #region Implementation of IDisposable
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          m_pCollection.m_bSendNotifications = true;

          m_pCollection.OnPropertyChanged(new PropertyChangedEventArgs(CountPropertyName));
          m_pCollection.OnPropertyChanged(new PropertyChangedEventArgs(ItemPropertyName));
          m_pCollection.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
      }

      public void Dispose()
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
      #endregion
    };

    bool m_bHasNestedParameters;
    bool m_bSendNotifications;
    
    public void severConnections()
    {
      // Items are walked only when the collection is marked as having nested parameters.
      if (m_bHasNestedParameters)
      {
        foreach (WPFCollectionParameterItem item in this)
          item.severNestedConnections();
      }
    }

    public bool hasNestedParameters()
    {
      return m_bHasNestedParameters;
    }

    /// <summary>
    /// Replaces all items in one bulk scope, so listeners see a single Reset. The old items are
    /// cleared, and disposed if they had nested parameters, before the flag takes its new value.
    /// </summary>
    public void replaceItems(System.Collections.Generic.IEnumerable<WPFCollectionParameterItem> items, bool bHasNestedParameters)
    {
      // Listeners that missed the suppressed Add events depend on the Reset raised when the scope
      // is disposed.
      using (new BulkCollectionModifyScope(this))
      {
        Clear();
        m_bHasNestedParameters = bHasNestedParameters;
        foreach (WPFCollectionParameterItem item in items)
          Add(item);
      }
    }

    /// <summary>
    /// Only collection-changed events are held back here; the property-changed events raised by
    /// each Add still go out.
    /// </summary>
    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      if (m_bSendNotifications)
        base.OnCollectionChanged(e);
    }

    protected override void ClearItems()
    {
      // Disposing here releases each item's nested lookup; null entries are skipped.
      if (m_bHasNestedParameters)
      {
        foreach (WPFCollectionParameterItem param in this)
        {
          if (param != null)
            param.Dispose();
        }
      }
      base.ClearItems();
    }

    public WPFCollectionParameterItemCollection()
    {
      // A new collection sends notifications and has no nested parameters until replaceItems sets
      // the flag.
      m_bHasNestedParameters = false;
      m_bSendNotifications = true;
    }
  };
}
