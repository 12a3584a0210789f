/*
 * Backs the help panel. Its one command calls the OnCloseHelp handler so the owner can close the
 * panel, and it does nothing when no handler is set.
 */
namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
    using System;

    using GUICompoment.MVVMCommon;

    public class AllInOneHelpViewModel : ViewModelBase
    {
        #region FieldPrivate

        private EventHandler onCloseHelp;

        #endregion // [FieldPrivate]

        #region PropertyPublic

        /// <summary>
        /// Assigning replaces any earlier handler rather than adding to it, and a change notice is
        /// raised only for a different delegate.
        /// </summary>
        public EventHandler OnCloseHelp
        {
            get { return this.onCloseHelp; }
            set
            {
                if (this.onCloseHelp == value) return;
                this.onCloseHelp = value;
                this.OnPropertyChanged("OnCloseHelp");
            }
        }

        #endregion // [PropertyPublic]

        #region CommandsPublic

        public RelayCommand CloseHelpCommand { get; private set; }

        #endregion // [CommandsPublic]

        #region PublicMethodPublic

        public AllInOneHelpViewModel()
        {
            this.onCloseHelp = null;

            this.InitializeCommands();
        }

        #endregion // [PublicMethodPublic]

        #region PrivateMethodPrivate

        private void InitializeCommands()
        {
            this.CloseHelpCommand = new RelayCommand(o =>
                {
                    if (this.OnCloseHelp != null)
                    {
                        // Passes this view model as the sender, with empty event data.
                        this.OnCloseHelp(this, new EventArgs());
                    }
                });
        }

        #endregion // [PrivateMethodPrivate]
    }
}
