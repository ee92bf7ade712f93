using System.Runtime.CompilerServices;
using System.Windows.Controls;
using ValidationRules;
using ValidationRegistryStore;

namespace Validators
{
	public class ErrorMessageValidationRule : ValidationRuleBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ValidationResult Validate(object value)
		{
			string key = ErrorTag;
			string strToRet = null;
			// A null ErrorTag makes ContainsKey throw; a tag present in the map with a message makes
			// the field invalid, with that entry as the message (a null or empty one is cleared).
			bool isvalid = ValidationRegistry.GetMessages().ContainsKey(key) && !string.IsNullOrEmpty(ValidationRegistry.GetMessages()[key]);
			if (isvalid)
			{
				strToRet = ValidationRegistry.GetMessages()[key];
			}
			return new ValidationResult(!isvalid, strToRet);
		}
	}
}
