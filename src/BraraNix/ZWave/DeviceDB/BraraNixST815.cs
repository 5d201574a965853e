namespace BraraNix.ZWave.DeviceDB
{
    /// <summary>
    /// Step dialog for the ZE-ST8150: the ZE-ST8140 dialog with the ZE-ST8150 picture.
    /// </summary>
    public class BraraNixST815 : BraraNixST814
    {
        public BraraNixST815()
        {
            this.pictureBox1.Image = Pridevex.PCController.Properties.Resources.ZE_ST8150;
            this.Name = "BraraNixST815";
            this.Text = "ZE-ST8150";
        }
    }
}
