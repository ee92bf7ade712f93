/*
 * Acts as a multi-binding converter used for its side effect. When the first bound value is a
 * RecordListViewModel whose checkState is zero, it calls bedpkUj2tE on it. Every call yields null,
 * and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Runtime.CompilerServices;

namespace Converters2
{
    public class ExecuteConverter : IMultiValueConverter
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance. The setter can replace it, and
        /// setting null makes the next read create a fresh one.
        /// </summary>
        private static ExecuteConverter instance;

        public static ExecuteConverter Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (instance == null)
                    instance = new ExecuteConverter();
                return instance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                instance = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            RecordViews.RecordListViewModel viewModel = (values[0] as RecordViews.RecordListViewModel);
            if (viewModel != null)
            {
                if (viewModel.checkState != 0)
                    return null;

                viewModel.bedpkUj2tE();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
