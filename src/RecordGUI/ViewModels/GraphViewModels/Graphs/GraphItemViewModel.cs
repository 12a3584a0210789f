/*
 * Holds the bindable state of one graph pane: its title, series list, visibility, height limits
 * and Y-axis tick and label settings. Each setter ignores a value equal to the current one and
 * otherwise raises a property change. IsVisible also sets ItemHeightEdited to match. The
 * constructor sets the defaults, and ChanByChanViewModel.Load overrides height, minimum height,
 * auto ticks and label provider for each channel.
 */
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals.Axes;
using Melvitia.Record.RecordGUI.Models.GraphModels;
using Melvitia.GUICompoment.MVVMCommon;
using Abt.Controls.SciChart.Model.DataSeries;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    public class GraphItemViewModel : ViewModelBase, IChildPane
    {
       

        private string title;
        private ObservableCollection<IChartSeriesViewModel> seriesViewModels;

        private bool isVisible;
        private double itemHeight;
        private double itemHeightMin;
        private double itemHeightMax;

        private bool itemHeightEdited;

        private bool itemYAxisAutoTicks;
        private NumericLabelProvider itemYAxisLabelProvider;
        /// <summary>
        /// Not set by the constructor, so it stays null until a caller assigns it.
        /// </summary>
        public ICommand ClosePaneCommand { get; set; }        

        // ------------------------------------------------------------------------------------------------

        public GraphSettingsModel GraphSettingsData { get; private set; }

        // ------------------------------------------------------------------------------------------------

        public GraphItemViewModel(GraphSettingsModel aGraphSettingsData)
        {
            GraphSettingsData = aGraphSettingsData;

            // Defaults: visible, height 90 within the range 70 to 600, and height editing enabled
            // to match visibility.
            this.isVisible = true;
            this.itemHeight = 90;
            this.itemHeightMin = 70;
            this.itemHeightMax = 600;            
            this.itemHeightEdited = true;

            this.itemYAxisAutoTicks = true;
            // Each pane starts with its own numeric label provider. Binary panes have it replaced
            // by a shared provider.
            this.itemYAxisLabelProvider = new NumericLabelProvider();

            // Starts empty. ChanByChanViewModel.Load adds exactly one series view model per pane.
            this.seriesViewModels = new ObservableCollection<IChartSeriesViewModel>();
        }

        //=====================================================================

        public string Title
        {
            get { return title; }
            set
            {
                if (title == value)
                {
                    return;
                }

                title = value;
                OnPropertyChanged("Title");
            }
        }
        public void ZoomExtents()
        {

        }

        public ObservableCollection<IChartSeriesViewModel> SeriesViewModels
        {
            get { return seriesViewModels; }
            set
            {
                if (seriesViewModels == value) return;
                seriesViewModels = value;
                OnPropertyChanged("SeriesViewModels");
            }
        }
        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                if (isVisible == value)
                {
                    return;
                }

                isVisible = value;
                // ItemHeightEdited is updated, and raises its own notification, before the
                // IsVisible notification goes out.
                ItemHeightEdited = isVisible;
                OnPropertyChanged("IsVisible");
            }
        }
        public double ItemHeight
        {
            get { return itemHeight; }
            set
            {
                // Height values are compared exactly. None of the three height setters compares
                // with or adjusts the other two.
                if (itemHeight == value)
                {
                    return;
                }

                itemHeight = value;
                OnPropertyChanged("ItemHeight");
            }
        }
        public double ItemHeightMin
        {
            get { return itemHeightMin; }
            set
            {
                if (itemHeightMin == value)
                {
                    return;
                }

                itemHeightMin = value;
                OnPropertyChanged("ItemHeightMin");
            }
        }
        /// <summary>
        /// Stored exactly as given. Load never changes this value, so every pane keeps 600.
        /// </summary>
        public double ItemHeightMax
        {
            get { return itemHeightMax; }
            set
            {
                if (itemHeightMax == value)
                {
                    return;
                }

                itemHeightMax = value;
                OnPropertyChanged("ItemHeightMax");
            }
        }
        public bool ItemHeightEdited
        {
            get { return itemHeightEdited; }
            set
            {
                if (itemHeightEdited == value)
                {
                    return;
                }

                itemHeightEdited = value;
                OnPropertyChanged("ItemHeightEdited");
            }
        }

        //====================================================================================================

        public bool ItemYAxisAutoTicks
        {
            get { return itemYAxisAutoTicks; }
            set
            {
                if (itemYAxisAutoTicks == value)
                {
                    return;
                }

                itemYAxisAutoTicks = value;
                OnPropertyChanged("ItemYAxisAutoTicks");
            }
        }
        /// <summary>
        /// Compared by reference, so assigning the same shared binary provider again raises
        /// nothing.
        /// </summary>
        public NumericLabelProvider ItemYAxisLabelProvider
        {
            get { return itemYAxisLabelProvider; }
            set
            {
                if (itemYAxisLabelProvider == value) return;
                itemYAxisLabelProvider = value;
                OnPropertyChanged("ItemYAxisLabelProvider");
            }
        }

        #region Events

        #endregion
    }//GraphItemViewModel
}//namespace
