// Stand-in for the outside library Pridevex.Framework: DataGridViewBitImageColumn, a grid column bound to a
// bool that shows Images[TrueImageIndex] where the value is true and a blank cell otherwise.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pridevex.Framework.UI.Controls
{
    public class DataGridViewBitImageColumn : DataGridViewColumn
    {
        public DataGridViewBitImageColumn()
            : base(new DataGridViewBitImageCell())
        {
        }

        public ImageList Images { get; set; }

        public int TrueImageIndex { get; set; }

        public override object Clone()
        {
            DataGridViewBitImageColumn column = (DataGridViewBitImageColumn)base.Clone();
            column.Images = Images;
            column.TrueImageIndex = TrueImageIndex;
            return column;
        }
    }

    public class DataGridViewBitImageCell : DataGridViewImageCell
    {
        private static readonly Bitmap Blank = new Bitmap(1, 1);

        public DataGridViewBitImageCell()
        {
            ValueType = typeof(bool);
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            DataGridViewBitImageColumn column = OwningColumn as DataGridViewBitImageColumn;
            if (value is bool && (bool)value && column != null && column.Images != null && column.TrueImageIndex >= 0 && column.TrueImageIndex < column.Images.Images.Count)
            {
                return column.Images.Images[column.TrueImageIndex];
            }
            return Blank;
        }
    }
}
