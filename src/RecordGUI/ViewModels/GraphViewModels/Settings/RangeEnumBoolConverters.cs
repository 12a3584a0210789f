using Melvitia.Record.RecordGUI.Models.GraphModels;
using System;
using System.Linq;
using Melvitia.GUICompoment.MVVMCommon;
using Abt.Controls.SciChart.Visuals.Axes;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Settings
{
    /// <summary>
    /// Converts an axis range mode to bool and back, using the converter parameter
    /// </summary>
    public class RangeEnumBoolWithParamConverter : IValueConverter
    {
        /// <summary>
        /// Convers from enum to bool
        /// </summary>
        /// <param name="value">Property backing value</param>
        /// <param name="targetType">Not used for this conversion</param>
        /// <param name="parameter">Expecting enum corresponding to the converter side which is true</param>
        /// <param name="culture">Not used for this conversion</param>
        /// <returns>True when value is same as parameter</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With no string parameter the binding gets UnsetValue rather than a bool. The
            // parameter must name an AutoRange member, or Enum.Parse throws.
            string parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            // Numeric values with no named member are rejected before the casts below.
            if (Enum.IsDefined(value.GetType(), value) == false)
                return DependencyProperty.UnsetValue;

            object parameterValue = Enum.Parse(value.GetType(), parameterString);

            AutoRange trueValue = (AutoRange)parameterValue;
            AutoRange paramValue = (AutoRange)value;

            // A parameter of Always selects the "auto" side. Any other parameter selects the
            // "manual" side, which is true for both Never and Once. For example, value Once with
            // parameter "Never" gives true.
            if (trueValue == AutoRange.Always)
                return parameterValue.Equals(value);
            else
                return paramValue.Equals(AutoRange.Never) || paramValue.Equals(AutoRange.Once);
        }
        /// <summary>
        /// Convert back from bool to enum values
        /// </summary>
        /// <param name="value">Property backing value</param>
        /// <param name="targetType">Enum property type for conversion</param>
        /// <param name="parameter">Enum value corresponding to the converter side which is true</param>
        /// <param name="culture">Not used for this conversion</param>
        /// <returns>Enum being autoscaling or not</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unchecking one side of a radio pair writes nothing. Only the side that becomes true
            // sets the enum, which stops the two sides from overwriting each other.
            var useValue = (Boolean)value;
            if (!useValue)
                return Binding.DoNothing;

            string parameterString = parameter as string;
            if (parameterString == null)
            {
                try
                {
                    // Enum.Parse accepts a numeric string, so this yields the member whose value
                    // is zero. A target type it cannot parse to gives UnsetValue.
                    return Enum.Parse(targetType, "0");
                }
                catch (Exception)
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            return Enum.Parse(targetType, parameterString);
        }
    }
    /// <summary>
    /// Two-state version with no parameter. Once reads as false, and writing back only ever
    /// produces Always or Never.
    /// </summary>
    public class RangeEnumBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Enum.IsDefined(value.GetType(), value) == false)
                return DependencyProperty.UnsetValue;

            return (AutoRange)value == AutoRange.Always;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((Boolean)value == true)
            {
                return AutoRange.Always;
            }
            else
            {
                return AutoRange.Never;
            }
        }
    }
}
