using System.Windows.Media;

namespace PriviBex.WPF.BitmapCropper.Model
{
    /// <summary>
    /// The image to crop and its size in pixels.
    /// </summary>
    public class ImageAdapter
    {
        public double Width { get; }
        public double Height { get; }
        public ImageSource Image { get; }

        public ImageAdapter(double width, double height, ImageSource image)
        {
            Width = width;
            Height = height;
            Image = image;
        }
    }
}
