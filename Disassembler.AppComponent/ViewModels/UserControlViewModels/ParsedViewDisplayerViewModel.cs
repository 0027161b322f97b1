/*
 * Holds the bindable state of the parsed view, shaped like the memory-map model but over
 * ParsedSingleLineForParsedView lines. Its own step is in SelectedAddress: a new selection is
 * looked up in AllAddresses and, when found, its one-based position is sent through the default
 * Messenger so the view can scroll its browser to the matching hyperlink. AllAddresses therefore
 * has to be filled, in display order, before SelectedAddress is set; otherwise the lookup finds
 * nothing and no scroll message goes out.
 */
using Disassembler.AppComponent.ViewModelToViewMessages;
using Disassembler.AppComponent.ViewModels.DialogViewModels;
using Disassembler.AppComponent.Views.Dialogs;
using FrameworkExtensions.MVVMCore;
using FrameworkExtensions.MVVMCore.Command;
using FrameworkExtensions.MVVMCore.Messaging;
using System;
using System.Collections.ObjectModel;
using QuadeTia.Explorer8051.Domain.BOs.DTOs;

namespace Disassembler.AppComponent.ViewModels.UserControlViewModels
{
    public class ParsedViewDisplayerViewModel : ViewModelBase
    {
        private string[] _allAddresses = new string[0];

        private int _occupiedSizeInBytes;

        private int _coveredAreaInBytes;

        private string _selectedAddress;

        private ObservableCollection<ParsedSingleLineForParsedView> _recordViews;

        #region Commands

        private RelayCommand<string> _openReferenceWindowCommand;
        #endregion

        #region Properties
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

                    // The null check covers AllAddresses being set to null later; an empty array,
                    // the starting value, also skips the search.
                    if (AllAddresses != null && AllAddresses.Length > 0)
                    {
                        int lineNumberToScroll = -1;
                        // The linear search stops at the first match, so if an address appears
                        // more than once the earliest line is used.
                        for (int i = 0; i < AllAddresses.Length; i++)
                        {
                            if (AllAddresses[i] == value)
                            {
                                lineNumberToScroll = i;
                                break;
                            }
                        }

                        if (lineNumberToScroll != -1)
                        {
                            // The position is made one-based: an address at index 0 is sent as
                            // "1".
                            ++lineNumberToScroll;
                            // The number is sent as an invariant-culture string inside a
                            // NotificationMessage tagged with the
                            // "scrollTheBrowserByHyperlinkIndex" token, which a recipient must use
                            // to receive it.
                            Messenger.Default.Send(new NotificationMessage(lineNumberToScroll.ToString(System.Globalization.CultureInfo.InvariantCulture)), "scrollTheBrowserByHyperlinkIndex");
                        }
                    }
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
                // Compares array references, so a new array with equal contents still notifies,
                // and element changes inside the current array do not.
                if (!object.Equals(this._allAddresses, value))
                {
                    this._allAddresses = value;
                    this.OnPropertyChanged("AllAddresses");
                }
            }
        }

        public ObservableCollection<ParsedSingleLineForParsedView> RecordViews
        {
            get
            {
                return this._recordViews;
            }

            set
            {
                // Replacing the collection notifies; item changes rely on the
                // ObservableCollection's own events.
                if (!object.Equals(value, this._recordViews))
                {
                    this._recordViews = value;
                    this.OnPropertyChanged("RecordViews");
                }
            }
        }

        public RelayCommand<string> OpenReferenceWindowCommand
        {
            get
            {
                // Created on first read and then cached, so every binding shares one command.
                return this._openReferenceWindowCommand
                       ?? (this._openReferenceWindowCommand = new RelayCommand<string>(hexCode =>
                       {
                           // A blank parameter falls back to "00", so the dialog model is always
                           // given a hex code.
                           if (string.IsNullOrWhiteSpace(hexCode))
                           {
                               hexCode = "00";
                           }

                           Messenger.Default.Send(
                               new ShowWindowMessage(DialogFactory.DialogNames.AssemblyReference, new AssemblyReferenceViewModel { SelectedHexCode = hexCode }));
                       }));
            }
        }
        #endregion
    }
}
