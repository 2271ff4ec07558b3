/*
 * Holds the crop of one image as four whole-pixel margins and exposes it to a WPF view through
 * bindable properties. The constructor turns the margins of the given CropData into two corners
 * and passes them through SetKeptArea, which is the only code that writes the margins. Each later
 * call from the view goes the same way and raises PropertyChanged for CropMask, so a bound mask is
 * redrawn. GetCropData reads the margins back, and OkCommand forwards to the callback given to the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using PriviBex.WPF.BitmapCropper.Model;

namespace PriviBex.WPF.BitmapCropper.ViewModel
{
    /// <summary>
    /// The cropper's state: the image, the area kept (the crop margins), the mask drawn over
    /// the cropped-off parts, and OK. The image is shown enlarged up to maxZoom times.
    /// </summary>
    public class BitmapCropperViewModel : INotifyPropertyChanged
    {
        private readonly ImageAdapter _image;
        private readonly Action _onOk;
        /// <summary>
        /// Distances in whole pixels from each image edge to the kept area, all zero when nothing
        /// is cut off; only SetKeptArea writes them.
        /// </summary>
        private int _cropLeft, _cropTop, _cropRight, _cropBottom;

        public event PropertyChangedEventHandler PropertyChanged;

        public BitmapCropperViewModel(ImageAdapter image, double maxZoom, CropData cropData, Action onOk)
        {
            _image = image;
            _onOk = onOk;
            MaxDisplayWidth = image.Width * maxZoom;
            MaxDisplayHeight = image.Height * maxZoom;
            OkCommand = new OkCommandType(this);

            SetKeptArea(new Point(cropData.CropLeft, cropData.CropTop), new Point(image.Width - cropData.CropRight, image.Height - cropData.CropBottom));
        }

        public ImageSource Image => _image.Image;
        public double ImageWidth => _image.Width;
        public double ImageHeight => _image.Height;
        public double MaxDisplayWidth { get; }
        public double MaxDisplayHeight { get; }
        public ICommand OkCommand { get; }

        /// <summary>
        /// The full image rectangle minus the kept rectangle leaves a frame over the parts cut off;
        /// a new geometry is built on every read.
        /// </summary>
        public Geometry CropMask => new CombinedGeometry(GeometryCombineMode.Exclude,
            new RectangleGeometry(new Rect(0, 0, ImageWidth, ImageHeight)),
            new RectangleGeometry(new Rect(_cropLeft, _cropTop, ImageWidth - _cropLeft - _cropRight, ImageHeight - _cropTop - _cropBottom)));

        /// <summary>
        /// Keeps the area between two corners (in image pixels), at least one pixel, inside the image.
        /// </summary>
        public void SetKeptArea(Point corner1, Point corner2)
        {
            // Example: for a 100 × 80 image with corners (120, -5) and (30, 50), left is 30, top
            // 0, right clamps to 100 and bottom stays 50, giving margins 30, 0, 0 and 30. Corners
            // may come in any order, since Min and Max pick the edges.
            int width = (int)ImageWidth, height = (int)ImageHeight;
            int left = Clamp(Math.Min(corner1.X, corner2.X), 0, width - 1);
            int top = Clamp(Math.Min(corner1.Y, corner2.Y), 0, height - 1);
            // The lower bound left + 1 keeps right past left, so a zero-width drag still keeps one
            // column.
            int right = Clamp(Math.Max(corner1.X, corner2.X), left + 1, width);
            int bottom = Clamp(Math.Max(corner1.Y, corner2.Y), top + 1, height);

            _cropLeft = left;
            _cropTop = top;
            _cropRight = width - right;
            _cropBottom = height - bottom;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CropMask)));
        }

        public CropData GetCropData()
        {
            return new CropData(_cropLeft, _cropTop, _cropRight, _cropBottom);
        }

        private static int Clamp(double value, int min, int max)
        {
            // Clamps before rounding, and since min and max are whole numbers the rounded result
            // stays within them; Math.Round rounds halves to the even neighbour.
            return (int)Math.Round(Math.Max(min, Math.Min(max, value)));
        }

        private class OkCommandType : ICommand
        {
            private readonly BitmapCropperViewModel _viewModel;

            public OkCommandType(BitmapCropperViewModel viewModel)
            {
                _viewModel = viewModel;
            }

            /// <summary>
            /// CanExecute never changes, so handlers are not stored.
            /// </summary>
            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => _viewModel._onOk();
        }
    }
}
