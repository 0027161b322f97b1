using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace FrameworkExtensions.MVVMCore
{
    /// <summary>
    /// Base class for view models: raises PropertyChanged and tells whether it runs in a designer.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Design mode

        /// <summary>
        /// True when the code runs inside a visual designer (checked without loading WPF).
        /// </summary>
        public static bool IsInDesignModeStatic => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        /// <summary>
        /// Instance form of <see cref="IsInDesignModeStatic"/>.
        /// </summary>
        public bool IsInDesignMode => IsInDesignModeStatic;

        #endregion

        #region Property change notification

        /// <summary>
        /// Raises PropertyChanged for the named property.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged for the property the expression reads, e.g. () => Name.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        #endregion
    }
}
