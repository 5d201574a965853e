// Stand-in for the outside library Pridevex.Framework: PrefetchedObject, one node of the tree that a
// PrefetchedTreeView shows (caption, image index into the tree's ImageList, child nodes).
using System.Collections.Generic;

namespace Pridevex.Framework.UI.Controls
{
    public class PrefetchedObject
    {
        private readonly List<PrefetchedObject> mChildren = new List<PrefetchedObject>();

        public string Text { get; set; }

        public int ImageIndex { get; set; }

        public List<PrefetchedObject> Children
        {
            get { return mChildren; }
        }
    }
}
