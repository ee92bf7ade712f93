using System.Reflection;
using EffectModel;
using VisualEffects;
using Xunit;

namespace Tests.Start
{
	public class ProgramTests
	{
		[Fact]
		public void MalformedArgumentLeavesThePreviousSettings()
		{
			EffectSettings previous = EffectState.GetEffectSettings();
			// As Main hands the decoded command-line tail to LoadEffectSettings.
			MethodInfo load = typeof(global::Launcher.Program).GetMethod("LoadEffectSettings", BindingFlags.NonPublic | BindingFlags.Static);
			load.Invoke(null, new object[] { "{ not json" });
			Assert.Same(previous, EffectState.GetEffectSettings());
		}
	}
}
