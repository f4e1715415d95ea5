/*
 * Picks a brush from application resources for a file drag-and-drop adorner. The choice rests on
 * two bindings, whether a drop is allowed and whether the mouse is over the adorner, and on the
 * converter parameter, which says whether a background or a foreground brush is wanted.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using ProfiCash.Helpers;

namespace ProfiCash.Converters
{
    public class FileDragAndDropAdornerColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding must supply exactly two bool values, in the order allowed then hovered,
            // and the parameter must be a FileDragAndDropAdornerColorType. Otherwise Convert
            // throws.
            if (values.Count() != 2 || !(values[0] is bool) || !(values[1] is bool) || !(parameter is FileDragAndDropAdornerColorType))
                throw new Exception("Invalid value and/or parameter for FileDragAndDropAdornerColorConverter.");

            bool isDragAllowed = (bool) values[0];
            bool isMouseOver = (bool) values[1];
            FileDragAndDropAdornerColorType converterType = (FileDragAndDropAdornerColorType) parameter;

            // The hovered background is used only when the drop is allowed and the mouse is over
            // the adorner. Otherwise the allowed or the "Permitted" brush is chosen by the allowed
            // flag. Any other parameter value takes the foreground path, where hover has no
            // effect.
            if (converterType == FileDragAndDropAdornerColorType.Background)
                return isDragAllowed && isMouseOver
                    ? ResourceHelper.GetResource<Brush>("FileDaDAllowedBackgroundHoveredBrush")
                    : ResourceHelper.GetResource<Brush>(isDragAllowed ? "FileDaDAllowedBackgroundBrush" : "FileDaDPermittedBackgroundBrush");

            return ResourceHelper.GetResource<Brush>(isDragAllowed ? "FileDaDAllowedForegroundBrush" : "FileDaDPermittedForegroundBrush");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("FileDragAndDropAdornerColorConverter is a one-way converter only!");
        }
    }
}
