namespace PriviBex.WPF.BitmapCropper.Model
{
    /// <summary>
    /// How many pixels are cropped off each edge of the bitmap.
    /// </summary>
    public class CropData
    {
        public int CropLeft { get; }
        public int CropTop { get; }
        public int CropRight { get; }
        public int CropBottom { get; }

        public CropData(int cropLeft, int cropTop, int cropRight, int cropBottom)
        {
            CropLeft = cropLeft;
            CropTop = cropTop;
            CropRight = cropRight;
            CropBottom = cropBottom;
        }
    }
}
