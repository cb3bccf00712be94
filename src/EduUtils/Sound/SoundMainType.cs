namespace EduUtils.Sound
{
    /// <summary>
    /// The standard sound layers
    /// </summary>
    public enum SoundMainType
    {
        SFX,
        VOICE,
        BACKGROUND
    }
}
