/*
 * Holds an empty helper class with no members or behavior.
 */
namespace Bootstrap
{
	public class BootstrapHelper
	{
	}
}
