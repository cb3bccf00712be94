namespace EduUtils.Sound
{
    /// <summary>
    /// A named volume for the clips added to it
    /// </summary>
    public class SoundLayer
    {
        public float Volume = 1;
    }
}
