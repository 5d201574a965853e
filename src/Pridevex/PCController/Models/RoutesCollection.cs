/*
 * Keeps source and destination lists of route items, with each device listed at most once per
 * list, plus the selected item of each. Every add, remove or clear raises RouteCollectionChanged,
 * and each assignment to a selected route raises its own event; DocumentModel forwards these as
 * its state change. Only the destination methods take a lock.
 */
using System;
using System.Collections.Generic;
using Pridevex.ZWave.Devices;

namespace Pridevex.PCController.Models
{
  /// <summary>
  /// Pairs a device with an optional array of destination items. The one-argument constructor
  /// leaves Destinations null.
  /// </summary>
  public class RouteItem
  {
    private IDeviceInfo mDevice;
    private RouteItem[] mDestinations;

    public RouteItem(IDeviceInfo device)
    {
      mDevice = device;
    }

    public RouteItem(IDeviceInfo device, RouteItem[] destinations)
    {
      mDevice = device;
      mDestinations = destinations;
    }

    public IDeviceInfo Device { get { return mDevice; } set { mDevice = value; } }
    public RouteItem[] Destinations { get { return mDestinations;} set { mDestinations = value; } }
  }

  public class RoutesCollection
  {
    private List<RouteItem> mSourceRoutes = new List<RouteItem>();
    public List<RouteItem> SourceRoutes { get { return mSourceRoutes; } }

    private List<RouteItem> mDestinationRoutes = new List<RouteItem>();
    public List<RouteItem> DestinationRoutes { get { return mDestinationRoutes; } }

    public event EventHandler<EventArgs> SelectedSourceRouteChanged;
    public event EventHandler<EventArgs> SelectedDestinationRouteChanged;
    public event EventHandler<EventArgs> RouteCollectionChanged;

    /// <summary>
    /// Adding a device that is already present replaces its item. The removal raises
    /// RouteCollectionChanged and the add raises it again, so one replacement fires two events and
    /// moves the item to the end.
    /// </summary>
    public void AddSourceRoute(IDeviceInfo device)
    {
      byte? existingDeviceId = null;
      foreach (RouteItem rItem in mSourceRoutes)
      {
        if (rItem.Device.Id == device.Id)
        {
          existingDeviceId = device.Id;
        }
      }

      if (existingDeviceId != null)
      {
        RemoveSourceRoute(existingDeviceId.Value);
      }

      mSourceRoutes.Add(new RouteItem(device));
      if (RouteCollectionChanged != null) RouteCollectionChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// No event is raised when no item matches the id.
    /// </summary>
    public void RemoveSourceRoute(byte deviceId)
    {
      RouteItem routeToRemove = null;
      foreach (RouteItem rItem in mSourceRoutes)
      {
        if (rItem.Device.Id == deviceId)
        {
          routeToRemove = rItem;
        }
      }

      if (routeToRemove != null)
      {
        mSourceRoutes.Remove(routeToRemove);
        if (RouteCollectionChanged != null) RouteCollectionChanged(this, EventArgs.Empty);
      }
    }
    private Object oLock = new object();

    /// <summary>
    /// RemoveDestinationRoute runs while oLock is held. This works because a C# lock is re-entrant
    /// on the same thread. Events are raised while the lock is still held.
    /// </summary>
    public void AddDestinationRoute(IDeviceInfo device)
    {
      lock (oLock)
      {
        byte? existingDeviceId = null;
        foreach (RouteItem rItem in mDestinationRoutes)
        {
          if (rItem.Device.Id == device.Id)
          {
            existingDeviceId = device.Id;
          }
        }

        if (existingDeviceId != null)
        {
          RemoveDestinationRoute(existingDeviceId.Value);
        }

        mDestinationRoutes.Add(new RouteItem(device));
        if (RouteCollectionChanged != null) RouteCollectionChanged(this, EventArgs.Empty);
      }
    }

    public void RemoveDestinationRoute(byte deviceId)
    {
      lock (oLock)
      {
        RouteItem routeToRemove = null;
        foreach (RouteItem rItem in mDestinationRoutes)
        {
          if (rItem.Device.Id == deviceId)
          {
            routeToRemove = rItem;
          }
        }

        if (routeToRemove != null)
        {
          mDestinationRoutes.Remove(routeToRemove);
          if (RouteCollectionChanged != null) RouteCollectionChanged(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Raises the event even when both lists were already empty, and leaves the selected routes
    /// unchanged.
    /// </summary>
    public void ClearRoutes()
    {
      mSourceRoutes.Clear();
      mDestinationRoutes.Clear();
      if (RouteCollectionChanged != null) RouteCollectionChanged(this, EventArgs.Empty);
    }

    private RouteItem mSelectedSourceRoute;
    /// <summary>
    /// The event fires on every assignment, including the same item or null.
    /// </summary>
    public RouteItem SelectedSourceRoute { get { return mSelectedSourceRoute; } 
      set 
      { 
        mSelectedSourceRoute = value;
        if (SelectedSourceRouteChanged != null)
        {
          SelectedSourceRouteChanged(this, EventArgs.Empty);  
        }
      } 
    }

    private RouteItem mSelectedDestinationRoute;
    public RouteItem SelectedDestinationRoute { get { return mSelectedDestinationRoute; } 
      set 
      {
        mSelectedDestinationRoute = value; 
        if (SelectedDestinationRouteChanged != null)
        {
          SelectedDestinationRouteChanged(this, EventArgs.Empty);  
        }
      } 
    }
  }
}
