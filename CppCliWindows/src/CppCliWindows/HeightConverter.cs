/*
 * Turns a window's height into the height left for one list by subtracting a fixed allowance for
 * the other rows, with a floor; conversion runs one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CppCliWindows
{
  // window's ActualHeight -> height left for the Applic Setup tab's file list
  class HeightConverter : IValueConverter
  {
    const double otherRows = 380;
    const double minHeight = 70;

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A 500 high window gives 500 - 380 = 120; a 400 high window gives 20, which is raised to
      // 70.
      return Math.Max(minHeight, (double)value - otherRows);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
