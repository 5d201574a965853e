using System;
using System.Collections;
using System.Collections.Generic;
using Pridevex.Framework;

namespace Pridevex.PCController.Models
{
  /// <summary>
  /// The items of the topology map. Add and Clear raise CollectionChanged, except between
  /// BeginUpdate and EndUpdate, where EndUpdate raises it once. The event may be raised off the
  /// UI thread.
  /// </summary>
  public class TopologyMapItemCollection : IEnumerable<TopologyMapItem>
  {
    private List<TopologyMapItem> mItems = new List<TopologyMapItem>();
    private bool mIsUpdating;

    public event EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;

    public int Count { get { return mItems.Count; } }

    public void Add(TopologyMapItem item)
    {
      mItems.Add(item);
      OnCollectionChanged();
    }

    public void Clear()
    {
      mItems.Clear();
      OnCollectionChanged();
    }

    public void BeginUpdate()
    {
      mIsUpdating = true;
    }

    public void EndUpdate()
    {
      mIsUpdating = false;
      OnCollectionChanged();
    }

    private void OnCollectionChanged()
    {
      if (!mIsUpdating && CollectionChanged != null)
        CollectionChanged(this, new NotifyCollectionChangedEventArgs());
    }

    public IEnumerator<TopologyMapItem> GetEnumerator()
    {
      return mItems.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
