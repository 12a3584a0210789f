// Stand-in for Melvitia.Turtle.ControlLibrary: turns a WPF image into a GDI+ image for the reports.
namespace Melvitia.Turtle.ControlLibrary
{
    using System.IO;
    using System.Windows.Media.Imaging;

    public static class GraphImageConverter
    {
        public static System.Drawing.Image ImageWpfToGDI(BitmapSource source)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                stream.Position = 0;
                using (var decoded = new System.Drawing.Bitmap(stream))
                {
                    return new System.Drawing.Bitmap(decoded);
                }
            }
        }
    }
}
