namespace VisualEffects;

public class EffectState
{
    /// <summary>
    /// Process-wide state shared by every caller; there is no locking around it.
    /// </summary>
    private static EffectSettings effectSettings;

    private static bool vipEffect;

    public static EffectSettings GetEffectSettings()
    {
        return effectSettings;
    }

    public static void SetEffectSettings(EffectSettings settings)
    {
        effectSettings = settings;
    }

    public static bool VipEffect
    {
        get
        {
            return vipEffect;
        }
        set
        {
            vipEffect = value;
        }
    }

    static EffectState()
    {
        // Default settings are created once at type initialisation, with SetShowWindow set to true
        // before any caller reads them.
        EffectSettings settings = new EffectSettings();
        settings.SetShowWindow(true);
        SetEffectSettings(settings);
    }
}
