/*
 * Maps MainViewModel.ViewTabNames to a tab index and back, so a tab control's selected index can
 * be bound to the enum: HexFileTab is 0, ParseViewTab 1 and MemoryMapViewTab 2.
 */
namespace Disassembler.AppComponent.ValueConverters
{
    using System;
    using System.Windows.Data;

    using Disassembler.AppComponent.ViewModels;

    [ValueConversion(typeof(MainViewModel.ViewTabNames), typeof(int))]
    public class SelectedTabEnumValueToIndexConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws if value is null or not this enum; every member other than
            // the two named here maps to index 0.
            var enumValue = (MainViewModel.ViewTabNames)value;
            switch (enumValue)
            {
                case MainViewModel.ViewTabNames.ParseViewTab:
                    return 1;
                case MainViewModel.ViewTabNames.MemoryMapViewTab:
                    return 2;
                default:
                    return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any index other than 1 or 2, including -1 when nothing is selected, maps back to
            // HexFileTab; a value that is not a boxed int makes the cast throw.
            int intValue = (int)value;
            switch (intValue)
            {
                case 1:
                    return MainViewModel.ViewTabNames.ParseViewTab;
                case 2:
                    return MainViewModel.ViewTabNames.MemoryMapViewTab;
                default:
                    return MainViewModel.ViewTabNames.HexFileTab;
            }
        }

        #endregion

    }
}
