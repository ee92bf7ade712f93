/*
 * Serves as the base for WPF validation rules. Each instance registers itself in
 * ValidationRegistry's shared rule list when constructed. Validate unwraps a BindingExpression
 * into the bound source value and hands the result to the subclass's single-argument Validate.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Data;
using ResourceStrings;
using ValidationRegistryStore;

namespace ValidationRules
{
    public abstract class ValidationRuleBase : ValidationRule
    {
	    [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidationRuleBase()
	    {
		    // The rule does not run when the target updates. At the CommittedValue step, WPF
		    // passes the BindingExpression itself rather than the raw value, which is why
		    // ResolveBoundValue is needed.
		    ValidatesOnTargetUpdated = false;
		    ValidationStep = ValidationStep.CommittedValue;

            // The registry keeps a reference to every rule, so each instance stays reachable from
            // the static list.
            ValidationRegistry.GetRules().Add(this);
	    }

		#region Properties

		public string ErrorTag { get; set; }

        private bool isValidationEnabled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetIsValidationEnabled()
        {
	        return isValidationEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIsValidationEnabled(bool value)
        {
	        isValidationEnabled = value;
        }
        
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
		{
			object bindingValue = ResolveBoundValue(value);
			return Validate(bindingValue);
		}

		public abstract ValidationResult Validate(object value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual string GetErrorMessage()
		{
			if (string.IsNullOrEmpty(ErrorTag))
				return null;
			return App.Text.StringExtensions.ResolveText(ErrorTag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected object ResolveBoundValue(object value)
		{
			// Two public properties named by table strings are read from the expression by
			// reflection. The first's string value is used as a property name on the second's
			// object, whose value is returned. If any of these lookups finds nothing, a
			// NullReferenceException results.
			if (value is BindingExpression)
			{
				BindingExpression bindingExpression = (BindingExpression)value;
				string bindingExpressionPath = bindingExpression.GetType()
					.GetProperty(StringTable.Get(5342), BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance)
					.GetValue(bindingExpression, null).ToString();
				object bindingExpressionTarget = bindingExpression.GetType()
					.GetProperty(StringTable.Get(5398), BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance)
					.GetValue(bindingExpression, null);
				return bindingExpressionTarget.GetType().GetProperty(bindingExpressionPath).GetValue(bindingExpressionTarget, null);
			}
			else
				return value;
		}
    }
}
