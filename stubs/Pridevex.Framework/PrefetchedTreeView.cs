// Stand-in for the outside library Pridevex.Framework: PrefetchedTreeView, a TreeView bound to a list that
// shows, for the list's current item (its CurrencyManager in this control's BindingContext), the tree of
// PrefetchedObjects that the CreatePrefetchedObject callback builds for that item, rebuilt when the
// position moves or the current item changes (on the tree's own thread, whichever thread moved it).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Pridevex.Framework.UI.Controls
{
    public delegate PrefetchedObject CreatePrefetchedObjectHandler(object currentObject);

    public class PrefetchedTreeView : TreeView
    {
        private object mDataSource;
        private CreatePrefetchedObjectHandler mCreatePrefetchedObject;
        private CurrencyManager mCurrencyManager;
        private IBindingList mBindingList;

        public object DataSource
        {
            get { return mDataSource; }
            set
            {
                mDataSource = value;
                Bind();
            }
        }

        public CreatePrefetchedObjectHandler CreatePrefetchedObject
        {
            get { return mCreatePrefetchedObject; }
            set
            {
                mCreatePrefetchedObject = value;
                RefreshTree();
            }
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            Bind();
        }

        private void Bind()
        {
            if (mCurrencyManager != null)
            {
                mCurrencyManager.CurrentChanged -= CurrencyManager_CurrentChanged;
                mCurrencyManager = null;
            }
            if (mBindingList != null)
            {
                mBindingList.ListChanged -= BindingList_ListChanged;
                mBindingList = null;
            }
            if (mDataSource != null && BindingContext != null)
            {
                mCurrencyManager = (CurrencyManager)BindingContext[mDataSource];
                mCurrencyManager.CurrentChanged += CurrencyManager_CurrentChanged;
                // The list itself tells when the current item's content changes; the CurrencyManager
                // subscribed first, so its Position is already up to date here.
                mBindingList = mCurrencyManager.List as IBindingList;
                if (mBindingList != null)
                {
                    mBindingList.ListChanged += BindingList_ListChanged;
                }
            }
            RefreshTree();
        }

        private void CurrencyManager_CurrentChanged(object sender, EventArgs e)
        {
            RefreshTree();
        }

        private void BindingList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemDeleted
                || (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex == mCurrencyManager.Position))
            {
                RefreshTree();
            }
        }

        private void RefreshTree()
        {
            // The list and its position also change on the controller's threads: the tree is rebuilt on its own.
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(RefreshTree));
                return;
            }
            BeginUpdate();
            try
            {
                Nodes.Clear();
                if (mCurrencyManager != null && mCreatePrefetchedObject != null && mCurrencyManager.Position >= 0 && mCurrencyManager.Position < mCurrencyManager.Count)
                {
                    PrefetchedObject root = mCreatePrefetchedObject(mCurrencyManager.Current);
                    if (root != null)
                    {
                        Nodes.Add(CreateNode(root));
                        ExpandAll();
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private static TreeNode CreateNode(PrefetchedObject item)
        {
            TreeNode node = new TreeNode(item.Text, item.ImageIndex, item.ImageIndex);
            foreach (PrefetchedObject child in item.Children)
            {
                node.Nodes.Add(CreateNode(child));
            }
            return node;
        }
    }
}
