/*
 * Holds the bindable state of the memory-map view: the lines to list, the address strings, the
 * selected address and two byte counts. Each setter raises PropertyChanged only when the new value
 * differs from the stored one. The command asks the view layer, through the default Messenger, to
 * open the assembly reference dialog for a hex code. Unlike the parsed-view model in this
 * namespace, setting SelectedAddress here only notifies and sends no scroll message.
 */
namespace Disassembler.AppComponent.ViewModels.UserControlViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using Disassembler.AppComponent.ViewModelToViewMessages;
    using Disassembler.AppComponent.ViewModels.DialogViewModels;
    using Disassembler.AppComponent.Views.Dialogs;
    using FrameworkExtensions.MVVMCore;
    using FrameworkExtensions.MVVMCore.Command;
    using FrameworkExtensions.MVVMCore.Messaging;
    using QuadeTia.Explorer8051.Domain.BOs.DTOs;

    public class MemoryMapViewDisplayerViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as an empty array rather than null, so readers can take Length before any data is
        /// assigned.
        /// </summary>
        private string[] _allAddresses = new string[0];

        private int _occupiedSizeInBytes;

        private int _coveredAreaInBytes;

        private string _selectedAddress;

        private ObservableCollection<ParsedSingleLineForMemoryView> _recordViews;

        #region Commands

        private RelayCommand<string> _openReferenceWindowCommand;

        #endregion

        public string SelectedAddress
        {
            get
            {
                return this._selectedAddress;
            }
            set
            {
                if (this._selectedAddress != value)
                {
                    this._selectedAddress = value;
                    this.OnPropertyChanged("SelectedAddress");
                }
            }
        }

        public int OccupiedSizeInBytes
        {
            get
            {
                return this._occupiedSizeInBytes;
            }
            set
            {
                if (this._occupiedSizeInBytes != value)
                {
                    this._occupiedSizeInBytes = value;
                    this.OnPropertyChanged("OccupiedSizeInBytes");
                }
            }
        }

        public int CoveredAreaInBytes
        {
            get
            {
                return this._coveredAreaInBytes;
            }
            set
            {
                if (this._coveredAreaInBytes != value)
                {
                    this._coveredAreaInBytes = value;
                    this.OnPropertyChanged("CoveredAreaInBytes");
                }
            }
        }

        public string[] AllAddresses
        {
            get
            {
                return this._allAddresses;
            }
            set
            {
                // object.Equals compares array references here, so assigning a new array with
                // equal contents still notifies, while changing elements of the current array
                // raises nothing.
                if (!object.Equals(this._allAddresses, value))
                {
                    this._allAddresses = value;
                    this.OnPropertyChanged("AllAddresses");
                }
            }
        }

        public RelayCommand<string> OpenReferenceWindowCommand
        {
            get
            {
                // Created on first read and then cached, so every binding shares one command
                // instance.
                return this._openReferenceWindowCommand
                       ?? (this._openReferenceWindowCommand = new RelayCommand<string>(hexCode =>
                       {
                           // A null, empty or whitespace parameter falls back to "00", so the
                           // dialog model is always given a hex code.
                           if (string.IsNullOrWhiteSpace(hexCode))
                           {
                               hexCode = "00";
                           }

                           // The message carries the dialog name and a new
                           // AssemblyReferenceViewModel; this model keeps no reference to the
                           // window or to whoever handles the message.
                           Messenger.Default.Send(
                               new ShowWindowMessage(DialogFactory.DialogNames.AssemblyReference, new AssemblyReferenceViewModel { SelectedHexCode = hexCode }));
                       }));
            }
        }

        public ObservableCollection<ParsedSingleLineForMemoryView> RecordViews
        {
            get
            {
                return this._recordViews;
            }
            set
            {
                // Reference comparison: replacing the collection notifies, while adding or
                // removing items relies on the ObservableCollection's own change events.
                if (!object.Equals(value, this._recordViews))
                {
                    this._recordViews = value;
                    this.OnPropertyChanged("RecordViews");
                }
            }
        }
    }
}
