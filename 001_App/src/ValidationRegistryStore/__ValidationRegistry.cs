/*
 * Holds state shared through static members: a map from field key to error message that validation
 * rules read, the list every ValidationRuleBase instance adds itself to, and a PassWord string.
 * FieldKeys supplies the key constants.
 */
using System.Collections.Generic;
using ValidationRules;

namespace ValidationRegistryStore
{
    public class ValidationRegistry
    {
	    private static string password;
        private static Dictionary<string, string> messages;
        private static readonly List<ValidationRuleBase> rules = new List<ValidationRuleBase>();
        
	    static ValidationRegistry()
	    {
		    // Setting an empty map here means GetMessages is non-null before any rule validates.
		    SetMessages(new Dictionary<string, string>());
        }
	    
	    public static string PassWord {get => password; set => password = value; }
        public static Dictionary<string, string> GetMessages () => messages;
	    public static void SetMessages (Dictionary<string, string> val) => messages = val;
	    public static List<ValidationRuleBase> GetRules () => rules;
	}
}

namespace FieldNames
{
	public class FieldKeys
	{
		public const string UserName = "1";
		public const string Email = "2";
	}
}
