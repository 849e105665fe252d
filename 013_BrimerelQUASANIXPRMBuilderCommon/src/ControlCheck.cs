using System.Windows;
using System.Windows.Data;

namespace Brimerel.QUASANIX.PRMBuilder.Common
{
    /// <summary>
    /// Walks the logical tree, forcing every bound property that has validation rules to push its
    /// value to the source, and reports whether any binding ended up in error.
    /// </summary>
    public static class ControlCheck
    {
        /// <summary>
        /// Checks the validity of each child control contained within the given control.  Returns true if all child controls pass validation.
        /// This will recurse into each control working through all child controls and control collections.
        /// 
        /// For example, a valid invocation would be to pass a tab control on a form in order to validate it's entire contents.
        /// 
        /// Control collections are also checked.
        /// For example, if the given control was a panel (i.e. StackPanel) the child controls within the panel are checked for validity.
        /// 
        /// Note that 'parent' is the innermost control containing all controls you wish to validate (i.e. if you had a single tabbed control on your form, you would pass the tab control as the 'parent',
        /// or if you wisht to check all controls on your form, you would pass the form itself).
        /// </summary>
        public static bool IsValid(DependencyObject parent)
        {
            bool has_no_errors = true;

            //
            //  First we'll validate the 'parent' itself
            //
            LocalValueEnumerator local_vals_enumerator = parent.GetLocalValueEnumerator();

            // Only locally set values are enumerated, so bindings coming from styles or templates
            // are never checked here.
            while ( local_vals_enumerator.MoveNext() )
            {
                LocalValueEntry entry = local_vals_enumerator.Current;

                if ( BindingOperations.IsDataBound(parent, entry.Property) )
                {
                    Binding binding = BindingOperations.GetBinding(parent, entry.Property);

                    if ( binding != null && binding.ValidationRules.Count > 0 )
                    {
                        BindingExpression expression = BindingOperations.GetBindingExpression(parent, entry.Property);
                        // UpdateSource runs the validation rules now, so fields the user never
                        // touched are still reported.
                        expression.UpdateSource();

                        if ( expression.HasError )
                            has_no_errors = false;
                    }
                }
            }

            //
            //  Validate all the child controls.
            //
            //  This will recurse through all sub control collections checking each
            //  control for errors.
            //
            foreach ( object child_obj in LogicalTreeHelper.GetChildren(parent) )
            {
                // Every child is visited even after a failure, so every invalid control shows its
                // error at once instead of only the first.
                if ( child_obj is DependencyObject && !IsValid((DependencyObject)child_obj) )
                    has_no_errors = false;
            }

            return has_no_errors;
        }
    }
}
