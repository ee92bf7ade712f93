/*
 * Keeps a running count of validation errors raised on the attached element and its descendants,
 * and hands each new count to a DataContext that implements IValidationNotifier.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using App.Validation;

namespace ValidationBehaviors
{
    public class ValidationErrorBehavior : Behavior<FrameworkElement>
    {
        private int errorCount = 0;

        protected override void OnAttached()
        {
            GetAssociatedObject().AddHandler(System.Windows.Controls.Validation.ErrorEvent, new EventHandler<ValidationErrorEventArgs>(OnValidationError));
        }

        private void OnValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Errors with no exception are skipped, so only exception-based validation failures
            // change the count.
            if (e.Error.Exception == null)
                return;

            if (e.Action == ValidationErrorEventAction.Added)
            {
                this.errorCount++;
            }
            else
            {
                // Any action other than Added, that is Removed, lowers the count.
                this.errorCount--;
            }

            // 调用视图模型中的验证异常事件
            // 如果使用binding,那么通常此时的DataContext就是视图模型
            if (this.GetAssociatedObject().DataContext is IValidationNotifier)
            {
                ((IValidationNotifier)GetAssociatedObject().DataContext).ValidationExceptionsChanged(this.errorCount);
            }
        }
    }
}
