/*
 * Mirrors one list of a RoutesCollection in a details list view and feeds the user's pick back to
 * the collection's matching Selected property. Setting DataSource moves the change subscription to
 * the new collection and reloads. Each reload rebuilds every row from a copy and restores the
 * collection's selection. Changing Mode only takes effect at the next reload.
 */
using System;
using System.Windows.Forms;
using Pridevex.PCController.Models;

namespace Pridevex.PCController.Controls
{
    /// <summary>
    /// Lists one side of a RoutesCollection: SourceRoutes in Source mode, DestinationRoutes in
    /// Destination mode. Selecting a row writes the collection's SelectedSourceRoute or
    /// SelectedDestinationRoute; the list reloads when the collection changes, on any thread.
    /// </summary>
    public class RoutesListView : UserControl
    {
        public enum RoutesListViewModes
        {
            Source,
            Destination
        }

        private System.Windows.Forms.ListView listViewRoutes;
        private System.Windows.Forms.ColumnHeader columnHeaderId;
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        private RoutesCollection mDataSource;
        private RoutesListViewModes mMode = RoutesListViewModes.Source;
        /// <summary>
        /// True only while LoadRoutes rebuilds the items; the selection handler returns early then,
        /// because clearing and reselecting items raises SelectedIndexChanged and would otherwise
        /// write back into the collection.
        /// </summary>
        private bool mIsLoading;

        public RoutesListView()
        {
            InitializeComponent();
        }

        public RoutesListViewModes Mode
        {
            get { return mMode; }
            set { mMode = value; }
        }

        public RoutesCollection DataSource
        {
            get { return mDataSource; }
            set
            {
                // Unsubscribing from the old collection stops its change events from reloading
                // this control after it has been replaced.
                if (mDataSource != null)
                    mDataSource.RouteCollectionChanged -= OnRouteCollectionChanged;
                mDataSource = value;
                if (mDataSource != null)
                    mDataSource.RouteCollectionChanged += OnRouteCollectionChanged;
                LoadRoutes();
            }
        }

        private void OnRouteCollectionChanged(object sender, EventArgs e)
        {
            // The event may arrive off the UI thread; BeginInvoke queues the reload on the UI
            // thread without waiting for it to finish.
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(LoadRoutes));
            else
                LoadRoutes();
        }

        private void LoadRoutes()
        {
            mIsLoading = true;
            listViewRoutes.BeginUpdate();
            listViewRoutes.Items.Clear();
            if (mDataSource != null)
            {
                RouteItem selected = mMode == RoutesListViewModes.Source ? mDataSource.SelectedSourceRoute : mDataSource.SelectedDestinationRoute;
                // The loop runs over a ToArray copy rather than the live list.
                foreach (RouteItem route in (mMode == RoutesListViewModes.Source ? mDataSource.SourceRoutes : mDataSource.DestinationRoutes).ToArray())
                {
                    // Ids are padded to three digits, so 7 shows as 007.
                    ListViewItem item = new ListViewItem(new string[] { route.Device.Id.ToString("000"), route.Device.Type });
                    item.Tag = route;
                    listViewRoutes.Items.Add(item);
                    item.Selected = route == selected;
                }
            }
            listViewRoutes.EndUpdate();
            mIsLoading = false;
        }

        private void listViewRoutes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mIsLoading || mDataSource == null)
                return;
            // With nothing selected the route is null, which clears the collection's selection for
            // this side.
            RouteItem route = listViewRoutes.SelectedItems.Count > 0 ? (RouteItem)listViewRoutes.SelectedItems[0].Tag : null;
            if (mMode == RoutesListViewModes.Source)
                mDataSource.SelectedSourceRoute = route;
            else
                mDataSource.SelectedDestinationRoute = route;
        }

        private void InitializeComponent()
        {
            this.listViewRoutes = new System.Windows.Forms.ListView();
            this.columnHeaderId = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listViewRoutes
            // 
            this.listViewRoutes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderId,
            this.columnHeaderType});
            this.listViewRoutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewRoutes.FullRowSelect = true;
            this.listViewRoutes.HideSelection = false;
            this.listViewRoutes.Location = new System.Drawing.Point(0, 0);
            this.listViewRoutes.MultiSelect = false;
            this.listViewRoutes.Name = "listViewRoutes";
            this.listViewRoutes.Size = new System.Drawing.Size(200, 200);
            this.listViewRoutes.TabIndex = 0;
            this.listViewRoutes.UseCompatibleStateImageBehavior = false;
            this.listViewRoutes.View = System.Windows.Forms.View.Details;
            this.listViewRoutes.SelectedIndexChanged += new System.EventHandler(this.listViewRoutes_SelectedIndexChanged);
            // 
            // columnHeaderId
            // 
            this.columnHeaderId.Text = "Id";
            this.columnHeaderId.Width = 50;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Type";
            this.columnHeaderType.Width = 140;
            // 
            // RoutesListView
            // 
            this.Controls.Add(this.listViewRoutes);
            this.Name = "RoutesListView";
            this.Size = new System.Drawing.Size(200, 200);
            this.ResumeLayout(false);
        }
    }
}
