/*
 * Holds the state of one pane of the all-in-one chart, either the analog pane or the binary pane.
 * That state is a GraphItemViewModel collecting the pane's series, a label provider for binary
 * states, a two-point series for the scroll bar and a viewport manager. The owner fills the pane
 * with one AddNewAnalogLine or AddNewBinaryLine call per series and may call
 * InitializeScrollBarSeriesData with the record's time bounds. CloseModelInitialization then hands
 * the item to the base GraphItems collection.
 */
using System;
using System.Linq;
using System.Windows;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Melvitia.Record.RecordGUI.Views.GraphViews.Graphs;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    public class AllInOneItemViewModel : GraphBaseViewModel
    {
        /// <summary>
        /// The owning view model passes one settings object to both panes, so axis settings reached
        /// through it are common to the analog and binary graphs.
        /// </summary>
        public Melvitia.Record.RecordGUI.Models.GraphModels.GraphSettingsModel GraphSettingsData { get; private set; }

        private GraphItemViewModel itemVM;
        public GraphItemViewModel ItemVM
        {
            get => itemVM;
            set
            {
                if (itemVM == value) return;
                itemVM = value;
                OnPropertyChanged("ItemVM");
            }
        }

        private double binarGraphHeight;
        public double BinarGraphHeight
        {
            get => binarGraphHeight;
            set
            {
                if (binarGraphHeight == value) return;
                binarGraphHeight = value;
                OnPropertyChanged("BinarGraphHeight");
            }
        }

        private AllInOneViewPortManager viewPortMngr;
        public AllInOneViewPortManager ViewPortMngr
        {
            get => viewPortMngr;
            set
            {
                if (viewPortMngr == value) return;
                viewPortMngr = value;
                OnPropertyChanged("ViewPortMngr");
            }
        }

        private Melvitia.Turtle.ControlLibrary.BinarLabelProvider binLabelProvider;
        public Melvitia.Turtle.ControlLibrary.BinarLabelProvider BinLabelProvider
        {
            get => binLabelProvider;
            set
            {
                if (binLabelProvider == value) return;
                binLabelProvider = value;
                OnPropertyChanged("BinLabelProvider");
            }
        }

        private IDataSeries scrollBarSeriesData;
        public IDataSeries ScrollBarSeriesData
        {
            get => scrollBarSeriesData;
            set
            {
                if (scrollBarSeriesData == value) return;
                scrollBarSeriesData = value;
                OnPropertyChanged("ScrollBarSeriesData");
            }
        }

        private Visibility printBinarScrollbarVisibility;
        public Visibility PrintBinarScrollbarVisibility
        {
            get => printBinarScrollbarVisibility;
            set
            {
                if (printBinarScrollbarVisibility == value) return;
                printBinarScrollbarVisibility = value;
                OnPropertyChanged("PrintBinarScrollbarVisibility");
            }
        }


        /// <summary>
        /// Starts with the scroll bar visible, zero binary height, an empty DateTime/double series
        /// and no label provider.
        /// </summary>
        public AllInOneItemViewModel(Melvitia.Record.RecordGUI.Models.GraphModels.GraphSettingsModel aGraphSettingsData)
            : base()
        {
            printBinarScrollbarVisibility = Visibility.Visible;

            GraphSettingsData = aGraphSettingsData;
            itemVM = new GraphItemViewModel(aGraphSettingsData);
            binarGraphHeight = 0;
            scrollBarSeriesData = new XyDataSeries<DateTime, double>();
            viewPortMngr = new AllInOneViewPortManager();
        }

        /// <summary>
        /// The label provider is created by the first binary line, so a pane that only ever gets
        /// analog lines never has one. Each call adds one true/false description pair, in the same
        /// order the lines join the series collection.
        /// </summary>
        public void AddNewBinaryLine(IChartSeriesViewModel lineVM, string binTrueStateDescription, string binFalseStateDescription)
        {
            if (binLabelProvider == null) binLabelProvider = new Melvitia.Turtle.ControlLibrary.BinarLabelProvider();
            binLabelProvider.AddBinarStates(binTrueStateDescription, binFalseStateDescription);
            itemVM.SeriesViewModels.Add(lineVM);
        }

        public void AddNewAnalogLine(IChartSeriesViewModel lineVM)
        {
            itemVM.SeriesViewModels.Add(lineVM);
        }

        /// <summary>
        /// Publishes itemVM into the base GraphItems collection after the lines have been added.
        /// </summary>
        public void CloseModelInitialization()
        {
            GraphItems.Add(itemVM);
        }

        /// <summary>
        /// Appends two zero-valued points at from and to, so the scroll bar's series spans the
        /// record. When from is later than to, nothing is appended. Each call appends to the series
        /// and does not replace earlier points.
        /// </summary>
        public void InitializeScrollBarSeriesData(DateTime from, DateTime to)
        {
            if (from <= to)
            {
                (scrollBarSeriesData as XyDataSeries<DateTime, double>).Append(from, 0);
                (scrollBarSeriesData as XyDataSeries<DateTime, double>).Append(to, 0);
            }
        }   
    }
}
