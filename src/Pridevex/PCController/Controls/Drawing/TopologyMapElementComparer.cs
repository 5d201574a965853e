using System.Collections.Generic;

namespace Pridevex.PCController.Controls.Drawing
{
    /// <summary>
    /// Orders plain cells first, then the selected cell, then the hovered one, so the enlarged
    /// cells and the tooltip paint over their neighbours. Ties keep column, then row order.
    /// </summary>
    public class TopologyMapElementComparer : IComparer<TopologyMapElement>
    {
        public int Compare(TopologyMapElement x, TopologyMapElement y)
        {
            int result = Rank(x).CompareTo(Rank(y));
            if (result == 0)
                result = x.ColumnIndex.CompareTo(y.ColumnIndex);
            if (result == 0)
                result = x.RowIndex.CompareTo(y.RowIndex);
            return result;
        }

        private static int Rank(TopologyMapElement element)
        {
            if (element.Hovered)
                return 2;
            if (element.Selected)
                return 1;
            return 0;
        }
    }
}
