// Stand-in for the outside library Pridevex.Framework: the argument of a collection's CollectionChanged event.
using System;

namespace Pridevex.Framework
{
    public class NotifyCollectionChangedEventArgs : EventArgs
    {
    }
}
