/*
 * Holds an observable collection of graph items for binding. The constructor creates the
 * collection empty, so GraphItems is never null unless someone assigns null.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
    using Melvitia.GUICompoment.MVVMCommon;
    using ViewModels.GraphViewModels.Graphs;
    using System.Collections.ObjectModel;

    public class GraphBaseViewModel : ViewModelBase
    {
        #region FieldPrivate

        private ObservableCollection<GraphItemViewModel> graphItems;

        #endregion //[FieldPrivate]

        #region PropertyPublic

        public ObservableCollection<GraphItemViewModel> GraphItems
        {
            get { return this.graphItems; }
            set
            {
                // Assigning the same collection again raises no notice; items added to it are
                // reported by the collection itself.
                if (this.graphItems == value) return;

                this.graphItems = value;
                this.OnPropertyChanged("GraphItems");
            }
        }

        #endregion //[PropertyPublic]

        #region PublicMethodPublic

        public GraphBaseViewModel()
        {
            this.graphItems = new ObservableCollection<GraphItemViewModel>();
        }

        #endregion //[PublicMethodPublic]
    }
}
