using Localization2;

namespace Display
{
    /// <summary>
    /// The name the panels show for a licence type: 0 is the trial, any other a registered user.
    /// </summary>
    public class UserHelper
    {
        public static string ConvertLicensedType(int type) => type == 0 ? UiStrings.versionTrial : UiStrings.regUser;
    }

    public class UserTypeNames
    {
        public static string getType(int type) => UserHelper.ConvertLicensedType(type);
    }
}
