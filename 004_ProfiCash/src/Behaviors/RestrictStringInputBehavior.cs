/*
 * Sets a text editor's MaxLength from the validation attributes on the view model property its
 * EditValue is bound to, rechecking when the editor loads and whenever its DataContext changes.
 */
using Microsoft.Xaml.Behaviors;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows;
using DevExpress.Xpf.Editors;
using ProfiCash.Common.Attributes;

namespace ProfiCash.Behaviors
{
    public class RestrictStringInputBehavior : Behavior<TextEditBase>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += (sender, args) =>
            {
                UpdateMaxLength();
            };
            AssociatedObject.DataContextChanged += (sender, args) =>
            {
                UpdateMaxLength();
            };
            base.OnAttached();
        }

        private void UpdateMaxLength()
        {
            object dataContext = AssociatedObject.DataContext;
            var bindingExpression = AssociatedObject.GetBindingExpression(BaseEdit.EditValueProperty);

            if (dataContext != null && bindingExpression != null)
            {

                // Looks up the binding path as a single public property name on the DataContext's
                // type, so a dotted path finds no property and MaxLength stays unchanged.
                PropertyInfo property = dataContext.GetType().GetProperty(bindingExpression.ParentBinding.Path.Path);

                if (property != null)
                {
                    // StringLength wins over the custom MaxLength attribute when both are present;
                    // with neither, the editor keeps its current limit.
                    if(property.GetCustomAttributes(typeof(StringLengthAttribute), true).FirstOrDefault() is StringLengthAttribute stringLengthAttribute)
                    {
                        AssociatedObject.MaxLength = stringLengthAttribute.MaximumLength;
                    }
                    else if (property.GetCustomAttributes(typeof(ProfiCash.Common.Attributes.MaxLengthAttribute), true).FirstOrDefault() is ProfiCash.Common.Attributes.MaxLengthAttribute maxLengthAttribute)
                    {
                        AssociatedObject.MaxLength = maxLengthAttribute.Length;
                    }
                }
            }
        }
    }
}
