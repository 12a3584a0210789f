// Stand-in for Melvitia.Reports.Objects: the pictures a chart or image report is given.
namespace Melvitia.Reports.Objects
{
    using System.Drawing;

    public class ReportChartDataObject
    {
        #region Props

        public string Name { get; private set; }

        public Image Image { get; private set; }

        #endregion

        #region Constructor

        public ReportChartDataObject(string aName, Image aImage)
        {
            this.Name = aName;
            this.Image = aImage;
        }

        #endregion
    }

    public class ReportImageDataObject
    {
        #region Props

        public Image Image { get; private set; }

        #endregion

        #region Constructor

        public ReportImageDataObject(Image aImage)
        {
            this.Image = aImage;
        }

        #endregion
    }
}
