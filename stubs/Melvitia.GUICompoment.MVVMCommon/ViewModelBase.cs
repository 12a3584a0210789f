// Stand-in for Melvitia.GUICompoment.MVVMCommon: the base of the view models, which tells bindings of a changed property.
namespace Melvitia.GUICompoment.MVVMCommon
{
    using System.ComponentModel;

    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
